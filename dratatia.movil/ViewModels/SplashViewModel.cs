/*
 * Start-up view model that marks itself busy, awaits the navigation service's own initialization,
 * then clears the busy flag.
 */
using dratatia.movil.ViewModels.Base;
using System;
using System.Threading.Tasks;

namespace dratatia.movil.ViewModels
{
    public class SplashViewModel : ViewModelBase
    {
        public override async Task InitializeAsync(object navigationData)
        {
            IsBusy = true;

            await navigationService.InitializeAsync();

            IsBusy = false;
        }

        public SplashViewModel()
        {
        }
    }
}
