/*
 * Lists the networks available for booking and routes a tap to a scheduling screen. RedesViewModel
 * fills Redes with one RedItemViewModel when it is constructed. The list is typed as RedResponse,
 * and each item carries its own SeleccionarRedCommand alongside the one on the view model. Both
 * paths set AppSettings.EsReAgendamiento to false before navigating, and RedId 1 leads to
 * AgendaUserViewModel.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.Services.Navigation;
using dratatia.movil.ViewModels.Agenda;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Redes
{
    public class RedesViewModel : ViewModelBase
    {
        /// <summary>
        /// Embedded-resource prefix; CargarRedes appends an image file name to it to build the
        /// item's Imagen.
        /// </summary>
        private readonly string RUTA = "resource://dratatia.movil.Styles.Redes.";
        private ObservableCollection<RedResponse> _redes;

        public ObservableCollection<RedResponse> Redes
        {
            get { return _redes; }
            set
            {
                _redes = value;
                OnPropertyChanged(nameof(Redes));
            }
        }

        public ICommand SeleccionarRedCommand => new Command<RedResponse>(SeleccionarRed);

        /// <summary>
        /// Built once per instance from AppSettings.BaseURL when the object is created, so a later
        /// change to BaseURL is not picked up.
        /// </summary>
        protected readonly string urlValidacionIESS = AppSettings.BaseURL + "AgendaIess/validarIess";

        public RedesViewModel()
        {
            Redes = new ObservableCollection<RedResponse>();
            CargarRedes();

        }
        /// <summary>
        /// Adds only the BRILALIN network, with RedId 1. The finally block re-enables the view even
        /// if adding fails.
        /// </summary>
        private void CargarRedes()
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;

                Redes.Add(new RedItemViewModel
                {
                    Nombre = "BRILALIN",
                    RedId = 1,
                    Imagen = RUTA + "red_brilalin.svg"
                });

                IsBusy = false;
                IsEnabled = true;
            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }

        }

        /// <summary>
        /// Sends the cedula as a query parameter together with the stored token and discards the
        /// parsed ValidacionIESSResponse. A failure shows an error alert.
        /// </summary>
        private async void ValidarIess(string cedula)
        {
            try
            {
                Dictionary<string, string> queryParameters = new Dictionary<string, string>();
                queryParameters.Add("cedula", cedula);

                await requestService.GetAsync<ValidacionIESSResponse>(urlValidacionIESS, queryParameters, AppSettings.Token, false);
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// RedId 1 opens AgendaUserViewModel and any other id opens IESSWebViewModel;
        /// EsReAgendamiento is set to false first in both cases.
        /// </summary>
        private async void SeleccionarRed(RedResponse redResponse)
        {
            AppSettings.EsReAgendamiento = false;
            if (redResponse.RedId == 1)
            {
                await navigationService.NavigateToAsync<AgendaUserViewModel>();
            }
            else
            {
                await navigationService.NavigateToAsync<IESSWebViewModel>();
            }
        }
    }


    /// <summary>
    /// A network entry that handles its own tap. It resolves INavigationService from Locator when
    /// it is created, and its command always opens AgendaUserViewModel, whatever the RedId.
    /// </summary>
    public class RedItemViewModel : RedResponse
    {
        protected readonly INavigationService navigationService;

        public RedItemViewModel()
        {
            navigationService = Locator.Instance.Resolve<INavigationService>();
        }
        /// <summary>
        /// A new command object is built on each read of this property.
        /// </summary>
        public ICommand SeleccionarRedCommand => new AsyncCommand(SeleccionarRedAsync);

        private async Task SeleccionarRedAsync()
        {
            AppSettings.EsReAgendamiento = false;
            await navigationService.NavigateToAsync<AgendaUserViewModel>();
        }
    }
}
