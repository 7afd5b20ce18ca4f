/*
 * Loads the doctor's attendance schedule and the blocked periods of the current month for a
 * calendar page. InitializeAsync awaits the two loads in order, and each load catches its own
 * errors, so a failure in the first still lets the second run. Blocked periods are expanded so
 * that every day from start to end gets its own calendar entry. The resulting collection replaces
 * Events as a whole.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Plugin.Calendar.Models;

namespace dratatia.movil.ViewModels.Horario
{
    public class HorarioViewModel : ViewModelBase
    {
        /// <summary>
        /// Private auto-property that serves as the backing store for Events.
        /// </summary>
        private EventCollection _eventos
        {
            get;
            set;
        }

        private ObservableCollection<HorarioAtencionModel> _horarioAtencion;

        /// <summary>
        /// Schedule endpoint; the blocked-period endpoint below is the same one
        /// HorarioNoAtencionViewModel uses.
        /// </summary>
        protected readonly string urlHorario = AppSettings.BaseURL + "horario";
        protected readonly string urlHorarioNoAtencion = AppSettings.BaseURL + "horario/NoAtencion";

        public CultureInfo CultureApp { get; private set; }

        public ObservableCollection<HorarioAtencionModel> HorarioAtencion
        {
            get
            {
                return _horarioAtencion;
            }
            set
            {
                _horarioAtencion = value;
                OnPropertyChanged("HorarioAtencion");
            }
        }

        public EventCollection Events
        {
            get
            {
                return _eventos;
            }
            set
            {
                _eventos = value;
                OnPropertyChanged("Events");
            }
        }

        public HorarioViewModel()
        {
            CultureApp = CultureInfo.CurrentCulture;
            Events = new EventCollection();
        }

        public async override Task InitializeAsync(object navigationData)
        {
            await ObtenerHorarioAtencion();
            // Runs only after the schedule load has finished, since both loads toggle IsBusy; both
            // range bounds come from ClsUtil helpers applied to the current time.
            await ObtenerHorarioNoAtencion(ClsUtil.GetPrimerDiaMesActual(DateTime.Now), ClsUtil.GetUltimoDiaMesActual(DateTime.Now));
                
                    
        }

        private async Task ObtenerHorarioAtencion()
        {
            try
            {
                var peticionRequest = new HorarioRequest
                {
                    usuarioId = AppSettings.UsuarioId,
                };

                // IsBusy is set only after the request is built, and it is cleared on every path,
                // including both catch blocks.
                IsBusy = true;
                var horarioResponse = await requestService.PostAsync<HorarioRequest, List<HorarioResponse>>(urlHorario, peticionRequest, AppSettings.Token);
                // HorarioUtils.GetHorarioAtencion turns the raw list into the bound collection,
                // which is replaced in one assignment.
                HorarioAtencion = HorarioUtils.GetHorarioAtencion(horarioResponse);
                IsBusy = false;
            }
            catch (ServiceAuthenticationException)
            {
                IsBusy = false;
                await LogOut();
            }
            catch (Exception)
            {
                IsBusy = false;
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
            }
        }

        private async Task ObtenerHorarioNoAtencion(DateTime fechaInicio, DateTime fechaFin)
        {
            try
            {
                // Dates go out as year-month-day without zero padding, as in
                // HorarioNoAtencionViewModel.
                var peticionRequest = new HorarioNoAtencionRequest
                {
                    usuarioId = AppSettings.UsuarioId,
                    fechaInicio = $"{fechaInicio.Year}-{fechaInicio.Month}-{fechaInicio.Day}",
                    fechaFin = $"{fechaFin.Year}-{fechaFin.Month}-{fechaFin.Day}"
                };

                IsBusy = true;
                var horarioNoAtencionResponse = await requestService.PostAsync<HorarioNoAtencionRequest, List<HorarioNoAtencionModel>>(urlHorarioNoAtencion, peticionRequest, AppSettings.Token);

                var Evento = new EventCollection();

                
                foreach (var item in horarioNoAtencionResponse)
                {
                    // Walks day by day and includes the end day, so a period from day 10 to day 12
                    // adds entries under days 10, 11 and 12. FechaInicio itself is advanced, so
                    // after the loop each response item's start is one day past its end. A period
                    // whose end comes before its start adds nothing.
                    while (item.FechaInicio <= item.FechaFin)
                    {
                        // Keys keep whatever time of day FechaInicio carries, and a day shared by
                        // several periods collects one entry per period in the same list.
                        if (!Evento.ContainsKey(item.FechaInicio))
                        {
                            Evento.Add(item.FechaInicio, new List<HorarioNoAtencionModel>
                    {
                        new HorarioNoAtencionModel
                        {
                            Name = "Horario no Atención",
                            Description = item.GetDescripcion
                        }
                    });
                        }
                        else
                        {
                            (Evento[item.FechaInicio] as List<HorarioNoAtencionModel>).Add(new HorarioNoAtencionModel
                            {
                                Name = "Horario no Atención",
                                Description = item.GetDescripcion
                            });
                        }

                        item.FechaInicio = item.FechaInicio.AddDays(1);
                    }
                }

                // IsBusy clears before Events is assigned, so the busy state ends just before the
                // calendar updates.
                IsBusy = false;
                Events = Evento;

            }
            catch (ServiceAuthenticationException)
            {
                IsBusy = false;
                await LogOut();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Any other error keeps the previous Events and shows an alert that names this
                // load.
                await dialogService.ShowAlertAsync("Ha ocurrido un error en Horario No Atención, intente nuevamente", "Error", "Ok");
            }
        }

        public System.Windows.Input.ICommand NavigateToHorarioNoAtencionCommand
        {
            get
            {
                return new AsyncCommand(NavigateToHorarioNoAtencionAsync);
            }
        }

        private async Task NavigateToHorarioNoAtencionAsync()
        {
            try
            {
                // Opens the blocked-period form; navigation errors are swallowed.
                await navigationService.NavigateToAsync<NuevoHorarioNoAtencionViewModel>();

            }
            catch (Exception)
            {
            }
        }
    }
}
