/*
 * Loads the doctor's blocked periods from now to the end of the current month and shows them on a
 * calendar. InitializeAsync calls ObtenerHorarioNoAtencion once, and the result replaces Events as
 * a whole, keyed by each period's start date. The page also offers a command that opens the form
 * for a new blocked period.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Plugin.Calendar.Models;

namespace dratatia.movil.ViewModels.Horario
{
    public class HorarioNoAtencionViewModel : ViewModelBase
    {
        
        protected readonly string urlHorarioNoAtencion = AppSettings.BaseURL + "horario/NoAtencion";
        /// <summary>
        /// Captured from the current culture once, in the constructor.
        /// </summary>
        public CultureInfo CultureApp { get; private set; }


        private EventCollection _events;

        public EventCollection Events
        {
            get { return _events; }
            set
            {
                _events = value;
                OnPropertyChanged("Events");
            }
        }

        public HorarioNoAtencionViewModel()
        {
            CultureApp = CultureInfo.CurrentCulture;
            Events = new EventCollection();
        }

        public async override Task InitializeAsync(object navigationData)
        {
            // DateTime.Now keeps the time of day, and the end comes from
            // ClsUtil.GetUltimoDiaMesActual; only the year, month and day of both values reach the
            // request.
            await ObtenerHorarioNoAtencion(DateTime.Now, ClsUtil.GetUltimoDiaMesActual(DateTime.Now));                    
        }

        private async Task ObtenerHorarioNoAtencion(DateTime fechaInicio, DateTime fechaFin)
        {
            try
            {
                // Dates are sent as year-month-day without zero padding, so month 3 is written
                // "3", not "03".
                var peticionRequest = new HorarioNoAtencionRequest
                {
                    usuarioId = AppSettings.UsuarioId,
                    fechaInicio = $"{fechaInicio.Year}-{fechaInicio.Month}-{fechaInicio.Day}",
                    fechaFin = $"{fechaFin.Year}-{fechaFin.Month}-{fechaFin.Day}"
                };

                // A null reply would fail in the loop below and end in the generic error alert,
                // leaving Events as it was.
                var horarioNoAtencionResponse = await requestService.PostAsync<HorarioNoAtencionRequest, List<HorarioNoAtencionModel>>(urlHorarioNoAtencion, peticionRequest, AppSettings.Token);

                var Evento = new EventCollection();

                // Each blocked period is added only under its start date, so a period spanning
                // several days marks only its first day; two periods on one day share its list.
                foreach (var item in horarioNoAtencionResponse)
                {
                    if (!Evento.ContainsKey(item.FechaInicio))
                        Evento.Add(item.FechaInicio, new List<HorarioNoAtencionModel>());
                    (Evento[item.FechaInicio] as List<HorarioNoAtencionModel>).Add(new HorarioNoAtencionModel
                    {
                        Name = "Horario no Atención",
                        Description = item.GetDescripcion
                    });
                }

                // A new collection is assigned, so the setter notifies the calendar once.
                Events = Evento;

            }
            catch (ServiceAuthenticationException)
            {
                // Authentication failures log out, and other errors leave the previous Events in
                // place.
                await LogOut();
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
            }
        }

        public System.Windows.Input.ICommand NavigateToHorarioNoAtencionCommand
        {
            get
            {
                // A new command object is created on every read.
                return new AsyncCommand(NavigateToHorarioNoAtencionAsync);
            }
        }

        private async Task NavigateToHorarioNoAtencionAsync()
        {
            try
            {
                // Opens the blocked-period form with no navigation data; navigation errors are
                // swallowed.
                await navigationService.NavigateToAsync<NuevoHorarioNoAtencionViewModel>();
            }
            catch (Exception)
            {                
            }
        }
    }
}
