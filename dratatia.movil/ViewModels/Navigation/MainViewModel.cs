/*
 * Sends the user to a home screen chosen by role. The two doctor roles get TabHomeViewModel, any
 * other positive role id gets TabHomeUserViewModel, and a missing role shows an alert and then
 * logs out.
 */
using dratatia.movil.ViewModels.Base;
using System;
using System.Threading.Tasks;

namespace dratatia.movil.ViewModels.Navigation
{
    public class MainViewModel : ViewModelBase
    {
        public override async Task InitializeAsync(object navigationData)
        {
            try
            {
                // A RolId of zero or below counts as no role. Any exception, including one from
                // navigation, ends in an error alert instead of reaching the caller.
                if (AppSettings.RolId >0)
                {
                    if (AppSettings.RolId == AppSettings.RolMedico || AppSettings.RolId == AppSettings.RolMedicoAgendadorReferencia)
                    {
                        await navigationService.NavigateToAsync<TabHomeViewModel>();
                    }
                    else
                    {
                        await navigationService.NavigateToAsync<TabHomeUserViewModel>();
                    }
                }
                else
                {
                    await dialogService.ShowAlertAsync("No tiene asignado ningun rol", "Alerta", "Aceptar");
                    await LogOut();
                }
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Ok");
            }
        }
    }
}
