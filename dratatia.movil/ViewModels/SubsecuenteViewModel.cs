/*
 * Drives booking of a new appointment derived from an existing one, for either the Subsecuente or
 * the Interconsulta delivery type. InitializeAsync receives the parent appointment; for
 * Interconsulta it also loads reason options and a service list from the backend and enlarges the
 * view. Choosing a service opens a reason picker, and both choices feed
 * ValidaConsultaDisponibilidad and the availability query, which fills Disponibilidad from the
 * chosen date and time. Confirming a slot builds a CitaRequest from the parent appointment, the
 * slot, the service and the reason, asks the user, posts it and navigates back. Cita, Motivos and
 * MotivoSeleccionado are shared state that the query and confirmation steps read after
 * InitializeAsync has set them.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels
{
    public class SubsecuenteViewModel : ViewModelBase
    {
        /// <summary>
        /// Endpoint URLs composed once per instance from the configured base URL; reasons are
        /// fetched with GET, while services, availability and appointments are posted.
        /// </summary>
        protected readonly string urlDisponibilidad = $"{AppSettings.BaseURL}disponibilidad";
        protected readonly string urlServicios = $"{AppSettings.BaseURL}servicio";
        protected readonly string urlCita = $"{AppSettings.BaseURL}cita";
        protected readonly string urlMotivos = $"{AppSettings.BaseURL}motivo";
        ObservableCollection<DisponibilidadResponse> _disponibilidad;
        ObservableCollection<Servicio> _servicios;
        ConsultorioCitasDiariaModel _cita;
        DisponibilidadResponse _disponibilidadSelect;
        string _tipoCita;
        bool _mostrarServicios;
        /// <summary>
        /// Static, so it is evaluated once when the type is first used and means the day after that
        /// moment, not after each screen opening; it seeds the default date and MinimumDate.
        /// </summary>
        static readonly DateTime MinDate = DateTime.Today.AddDays(1);
        DateTime _fecha;
        TimeSpan _hora;
        Servicio _servicio;
        /// <summary>
        /// Loaded only for Interconsulta; MotivoSeleccionado holds the Nombre the user picked and
        /// is matched back against this list by name.
        /// </summary>
        List<CitaMotivo> Motivos { get; set; }
        int _height;
        string MotivoSeleccionado;
        public int Height
        {
            get { return _height; }
            set { _height = value; OnPropertyChanged(nameof(Height)); }
        }
        public DisponibilidadResponse DisponibilidadSelect {
            get { return _disponibilidadSelect; }
            set { _disponibilidadSelect = value; OnPropertyChanged(nameof(DisponibilidadSelect)); }
        }
        public DateTime FechaSeleccionada {
            get { return _fecha; }
            set { _fecha = value; OnPropertyChanged(nameof(FechaSeleccionada)); }
        }
        public TimeSpan HoraSeleccionada {
            get { return _hora; }
            set { _hora = value; OnPropertyChanged(nameof(HoraSeleccionada)); }
        }

        public ConsultorioCitasDiariaModel Cita {
            get { return _cita; }
            set { _cita = value; OnPropertyChanged(nameof(Cita)); }
        }

        public ObservableCollection<DisponibilidadResponse> Disponibilidad
        {
            get { return _disponibilidad; }
            set { _disponibilidad = value; OnPropertyChanged(nameof(Disponibilidad)); }
        }

        public ObservableCollection<Servicio> Servicios
        {
            get { return _servicios; }
            set { _servicios = value; OnPropertyChanged(nameof(Servicios)); }
        }

        public Servicio ServicioSeleccionado {
            get { return _servicio; }
            set {
                // Only a different service launches the reason picker; assigning the same instance
                // just re-raises the notification.
                if (_servicio != value)
                {
                    _servicio = value;
                    // Fire-and-forget on the thread pool, so the setter returns before a reason is
                    // chosen.
                    _ = Task.Run(async () =>
                        {
                            await SeleccionaMotivo();
                        });
                }
                OnPropertyChanged(nameof(ServicioSeleccionado));
            }
        }

        public string TipoCita {
            // The getter prefixes the stored value, so "Interconsulta" reads back as "Cita
            // Interconsulta" and the empty default as "Cita ".
            get { return "Cita " + _tipoCita; }
            set { _tipoCita = value; OnPropertyChanged(nameof(TipoCita)); }
        }

        public bool MostrarServicio {
            get { return _mostrarServicios; }
            set { _mostrarServicios = value; OnPropertyChanged(nameof(MostrarServicio)); }
        }

        public DateTime MinimumDate
        {
            get { return MinDate; }
        }


        public SubsecuenteViewModel()
        {
            _disponibilidad = new ObservableCollection<DisponibilidadResponse>();
            _servicios = new ObservableCollection<Servicio>();
            _tipoCita = string.Empty;
            _fecha = SubsecuenteViewModel.MinDate;
            // DateTime.Today has a zero time part, so the default time is 00:00:00.
            _hora = SubsecuenteViewModel.MinDate.TimeOfDay;
            // Default layout height; InitializeAsync raises it to 305 for Interconsulta, where the
            // service picker is shown.
            _height = 240;
            // Empty until a reason is picked, which keeps Interconsulta validation failing.
            MotivoSeleccionado = string.Empty;
        }
        public override async Task InitializeAsync(object navigationData)
        {
            // Any other navigation data is ignored and Cita stays null.
            if (navigationData is ConsultorioCitasDiariaModel cita)
            {
                if(cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Interconsulta)
                {
                    Height = 305;
                    try
                    {
                        IsBusy = true;
                        // Reasons are requested with servicioId 0 and the Interconsulta delivery
                        // type id as query parameters, sent with the stored token.
                        Dictionary<string, string> parametros = new Dictionary<string, string> { { "servicioId", 0.ToString() }, { "citaTipoEntregaId", ((short)EnumCitatipoEntrega.Interconsulta).ToString() } };
                        Motivos = await requestService.GetAsync<List<CitaMotivo>>(urlMotivos, parametros, AppSettings.Token);

                        // Services are requested for this patient and parent appointment with the
                        // parent's ServicioId and establishment 0; a null reply leaves the empty
                        // collection created in the constructor.
                        ServicioRequest Request = new ServicioRequest { CitaId = cita.IdCitaPaciente, PacienteId = cita.IdPaciente, CitaTipoEntregaId = (int)cita.enumCitaTipoEntrega, EstablecimientoSaludId = 0, ServicioId = cita.ServicioId };
                        List<Servicio> servicios = await requestService.PostAsync<ServicioRequest, List<Servicio>>(urlServicios, Request, AppSettings.Token);
                        if (servicios != null)
                        {
                            Servicios = new ObservableCollection<Servicio>(servicios);
                        }
                        IsBusy = false;

                    }
                    catch (Exception ex)
                    {
                        // After the alert, execution continues to MostrarServicio below, so the
                        // picker is shown with whatever was loaded.
                        await dialogService.ShowAlertAsync("Error al obtener servicios", "Error", "OK");
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                    MostrarServicio = true;
                }
                // Set for every appointment type; for example Subsecuente reads back through
                // TipoCita as "Cita Subsecuente".
                TipoCita = cita.enumCitaTipoEntrega.ToString();
                // Stored in the field, not through Cita, so no change notification is raised for
                // it.
                _cita = cita;
            }
        }

        public async Task SeleccionaMotivo()
        {
            
            // Builds the options from the reason names; the returned choice replaces any earlier
            // MotivoSeleccionado and is later matched back by name.
            List<string> items = Motivos.Select(x => x.Nombre).ToList();
            MotivoSeleccionado = await dialogService.SelectActionAsync("Seleccione el motivo", "Motivos", items);
            
        }

        /// <summary>
        /// Each read creates a new command wrapping the availability query.
        /// </summary>
        public ICommand DisponbilidadCommand
        {
            get
            { 
                return new AsyncCommand(ConsultaDisponibilidadAsync);
            }
        }

        /// <summary>
        /// The command parameter is the availability entry the user tapped.
        /// </summary>
        public ICommand ConfirmarCitaCommand
        {
            get
            {
                return new Command<DisponibilidadResponse>(ConfirmarCitaAsync);
            }
        }

        /// <summary>
        /// async void because it is a Command handler; its body runs inside a try so failures end
        /// in an alert.
        /// </summary>
        private async void ConfirmarCitaAsync(DisponibilidadResponse disponibilidadSeleccionada)
        {
            try
            {
                
                string info = $"Desea confirmar la cita para: {disponibilidadSeleccionada.Consultorio} para el {disponibilidadSeleccionada.Fecha} a las {disponibilidadSeleccionada.Hora}?";

                // Subsecuente reuses the parent's service, Interconsulta uses the picked service,
                // and any other type sends 0; the reason id follows the same pattern, with 0 for
                // non-Interconsulta types.
                short servicioId = Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Subsecuente
                                ? Cita.ServicioId
                                : Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Interconsulta
                                    ? ServicioSeleccionado.ServicioId
                                    : Convert.ToInt16(0);
                //Motivo en caso de interconsulta
                int MotivoId = 
                    Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Subsecuente ? 0 
                    : Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Interconsulta
                    ? Motivos.FirstOrDefault(x => x.Nombre.Equals(MotivoSeleccionado)).CitaMotivoId : 0;

                // Built before the confirmation dialog from the parent appointment and the tapped
                // slot: the parent id becomes CitaPadreId, the patient id fills both PacienteId
                // and PersonaId, and FechaHora joins the slot's date and time with a space.
                CitaRequest citaRequest = new CitaRequest
                {
                    PersonaCitaId = 0,
                    CitaPadreId = Cita.IdCitaPaciente,
                    CitaTipoEntregaId = (short)Cita.enumCitaTipoEntrega,
                    PacienteId = Cita.IdPaciente,
                    FechaHora = $"{disponibilidadSeleccionada.Fecha} {disponibilidadSeleccionada.Hora}",
                    EstablecimientoSaludId = Cita.EstablecimientoSaludId,
                    ServicioId = servicioId,
                    ConsultorioId = disponibilidadSeleccionada.ConsultorioId,
                    Duracion = disponibilidadSeleccionada.Duracion,
                    PersonaId = Cita.IdPaciente,
                    HorarioAtencionCitaTipoEntregaServId = disponibilidadSeleccionada.HorarioAtencionCitaTipoEntregaServId,
                    CitaCondTipoEntrJrqServId = disponibilidadSeleccionada.CitaCondTipoEntrJrqServId,
                    CitaPrioridadId = disponibilidadSeleccionada.CitaPrioridadId,
                    EsReagenda = false,
                    CitaMotivoId = MotivoId,
                    CanalId = AppSettings.Canal,
                    HorarioAtencionTipoId = 1,
                    CitaFuturaId = 0
                };

                // Nothing is sent unless the user answers "Si".
                bool respuesta = await dialogService.ShowConfirmAsync(info, "Confirmación", "Si", "No");

                if (respuesta)
                {
                    // Marked busy and disabled while the post is in flight.
                    IsBusy = true;
                    IsEnabled = false;
                    CitaResponse respuestaCita = await requestService.PostAsync<CitaRequest, CitaResponse>(urlCita, citaRequest, AppSettings.Token);
                    IsBusy = false;
                    IsEnabled = true;

                    // Resultado 0 counts as success and its Mensaje is shown; a null reply or any
                    // other code shows a generic failure, and either way the screen then navigates
                    // back.
                    if (respuestaCita != null && respuestaCita.Resultado == 0)
                    {
                        await dialogService.ShowAlertAsync(respuestaCita.Mensaje, "Información", "Aceptar");
                    }
                    else
                    {
                        await dialogService.ShowAlertAsync("No se pudo agendar la cita", "Información", "Aceptar");
                    }
                    await navigationService.NavigateBackAsync();
                }
                

            }
            catch (Exception ex)
            {
                // Resets both flags because the failure may occur while the post has them set.
                IsBusy = false;
                IsEnabled = true;
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Aceptar");
            }

        }
        /// <summary>
        /// Validates first; on success builds a type-specific request and replaces Disponibilidad
        /// with the reply, otherwise prompts for a service; the finally clears IsBusy on every
        /// path.
        /// </summary>
        private async Task ConsultaDisponibilidadAsync()
        {
            try
            {
                IsBusy = true;
                if (ValidaConsultaDisponibilidad())
                {

                    DisponibilidadRequest Request = new DisponibilidadRequest();

                    // The request starts empty, so a type other than Subsecuente or Interconsulta
                    // is posted with default fields.
                    if (Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Subsecuente)
                    {
                        // Subsecuente keeps the parent's service and sends CitaPadreId; the date
                        // has no zero padding, so month 3 day 5 gives "Year-3-5", and Hora uses
                        // the TimeSpan default format such as "09:30:00".
                        Request = new DisponibilidadRequest
                        {
                            EstablecimientoSaludId = AppSettings.GetModelo<MedicoInfoModel>().EstablecimientoSaludId,
                            PacienteId = Cita.IdPaciente,
                            ServicioId = Cita.ServicioId,
                            Fecha = $"{FechaSeleccionada.Year}-{FechaSeleccionada.Month}-{FechaSeleccionada.Day}",
                            Hora = HoraSeleccionada.ToString(),
                            CitaTipoEntregaId = (short)Cita.enumCitaTipoEntrega,
                            CanalId = AppSettings.Canal,
                            CitaPadreId = Cita.IdCitaPaciente,
                            HorarioAtencionTipoId = 1
                        };
                    }
                    else if (Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Interconsulta)
                    {
                        // Interconsulta uses the picked service and takes both CitaMotivoId and
                        // CitaPrioridadId from the reason whose Nombre equals MotivoSeleccionado;
                        // no CitaPadreId is sent.
                        Request = new DisponibilidadRequest
                        {
                            EstablecimientoSaludId = AppSettings.GetModelo<MedicoInfoModel>().EstablecimientoSaludId,
                            PacienteId = Cita.IdPaciente,
                            ServicioId = ServicioSeleccionado.ServicioId,
                            Fecha = $"{FechaSeleccionada.Year}-{FechaSeleccionada.Month}-{FechaSeleccionada.Day}",
                            Hora = HoraSeleccionada.ToString(),
                            CitaTipoEntregaId = (short)Cita.enumCitaTipoEntrega,
                            CanalId = AppSettings.Canal,
                            CitaMotivoId = Motivos.FirstOrDefault(x => x.Nombre.Equals(MotivoSeleccionado)).CitaMotivoId,
                            CitaPrioridadId = Motivos.FirstOrDefault(x => x.Nombre.Equals(MotivoSeleccionado)).CitaPrioridadId,
                            HorarioAtencionTipoId = 1
                        };
                    }

                    List<DisponibilidadResponse> respuesta = await requestService.PostAsync<DisponibilidadRequest, List<DisponibilidadResponse>>(urlDisponibilidad, Request, AppSettings.Token);
                    // A null reply keeps the previous results on screen.
                    if (respuesta != null)
                    {
                        Disponibilidad = new ObservableCollection<DisponibilidadResponse>(respuesta);
                    }
                }
                else
                {
                    await dialogService.ShowAlertAsync("Seleccione un servicio", "Informacion", "Ok");
                }
                IsBusy = false;
            }
            catch (Exception ex)
            {
                // The busy flag is cleared by the finally below.
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
            }
        }

        /// <summary>
        /// Subsecuente and any other type pass; Interconsulta passes only when a service is
        /// selected and a non-empty reason has been picked.
        /// </summary>
        private bool ValidaConsultaDisponibilidad()
        {
            if (Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Subsecuente)
                return true;
            else if (Cita.enumCitaTipoEntrega == EnumCitatipoEntrega.Interconsulta)
            {
                if (ServicioSeleccionado != null && !string.IsNullOrEmpty(MotivoSeleccionado))
                {
                    return true;
                }
                else
                    return false;
                
            }

            return true;
        }
    }
}
