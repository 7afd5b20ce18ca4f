/*
 * Opens a web page, given as the command parameter, in the system-preferred browser; any failure
 * from Browser.OpenAsync is rethrown unchanged.
 */
using dratatia.movil.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Triage
{
    public class InfoViewModel : ViewModelBase
    {
        public ICommand IrPaginaWebCommand => new Command<string>(IrPaginaWeb);


        public InfoViewModel()
        {

        }

        private async void IrPaginaWeb(string uri)
        {
            try
            {
                await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception e)
            {

                throw;
            }
        }
    }
}
