/*
 * Form that creates a blocked period for the doctor. Dates and hours start at MinDate, three days
 * after today as computed when the type is initialized. The command checks that the start comes
 * before the end and that a description was typed, then posts the block with the stored doctor ids
 * and token. The server's message is shown in every case, and the page goes back only when the
 * block is registered.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.Validations;
using System;
using System.Threading.Tasks;

namespace dratatia.movil.ViewModels.Horario
{
    public class NuevoHorarioNoAtencionViewModel : ViewModelBase
    {        
        protected readonly string urlHorarioNoAtencion = AppSettings.BaseURL + "horario/MedicoBloqueo";

        private TimeSpan _horaInicio;
        private TimeSpan _horaFin;
        private DateTime _fechaInicio;
        private DateTime _fechaFin;

        /// <summary>
        /// Read-only exposure of MinDate for the view.
        /// </summary>
        public DateTime MinimumDate
        {
            get
            {
                return MinDate;
            }
        }

        private ValidatableObject<string> _descripcion { get; set; }
        public TimeSpan HoraInicio 
        {
            get { return _horaInicio; }
            set {
                _horaInicio = value;
                OnPropertyChanged("HoraInicio");
            }
        }
        public TimeSpan HoraFin
        {
            get { return _horaFin; }
            set {
                _horaFin = value;
                OnPropertyChanged("HoraFin");
            }
        }
        public DateTime FechaInicio {
            get { return _fechaInicio; }
            set
            {
                _fechaInicio = value;
                OnPropertyChanged("FechaInicio");
            }
        }
        public DateTime FechaFin
        {
            get { return _fechaFin; }
            set
            {
                _fechaFin = value;
                OnPropertyChanged("FechaFin");
            }
        }

        public ValidatableObject<string> Descripcion
        {
            get
            {
                return _descripcion;
            }
            set
            {
                _descripcion = value;
                OnPropertyChanged("Descripcion");
            }
        } 

        public NuevoHorarioNoAtencionViewModel()
        {
            // MinDate falls at midnight, so both hours start at 00:00:00; these fields are set
            // directly and raise no change notification.
            _horaInicio = MinDate.TimeOfDay;
            _horaFin = MinDate.TimeOfDay;
            _fechaInicio = MinDate;
            _fechaFin = MinDate;
            IsEnabled = true;
            // The only rule rejects null or empty text, and it runs only when Validacion reaches
            // the description check.
            _descripcion = new ValidatableObject<string>();
            _descripcion.Validations.Add(new IsNotNullOrEmptyRule<string> { ValidationMessage = "Campo requerido" });
            
        }

        public System.Windows.Input.ICommand NuevoHorarioNoAtencionCommand
        {
            get
            {
                return new AsyncCommand(NuevoHorarioNoAtencionAsync);
            }
        }

        /// <summary>
        /// Static readonly, so it is computed once, when the type initializes, as DateTime.Today
        /// plus three days at midnight; it is not refreshed if the app stays open past midnight.
        /// </summary>
        private static readonly DateTime MinDate = DateTime.Today.AddDays(3);

        private async Task NuevoHorarioNoAtencionAsync()
        {
            try
            {
                IsBusy = true;
                // The button stays disabled for the whole request, and finally re-enables it on
                // every path.
                IsEnabled = false;

                if (Validacion())
                {
                    MedicoInfoModel infoMedico = AppSettings.GetModelo<MedicoInfoModel>();
                    
                    // TimeSpan.ToString uses the constant format, so 8 hours 30 minutes is sent as
                    // "08:30:00".
                    var bloqueoRequest = new ReqHorarioNoAtencionRequest
                    {
                        EmpresaAplicacionId = AppSettings.EmpAppId,
                        EstablecimientoSaludId = infoMedico.EstablecimientoSaludId,
                        ConsultorioId = infoMedico.ConsultorioId,
                        UsuarioId = AppSettings.UsuarioId,
                        JerarquiaId = 0,
                        FechaInicio = FechaInicio,
                        FechaFin = FechaFin,
                        HoraInicio = HoraInicio.ToString(),
                        Horafin = HoraFin.ToString(),
                        Descripcion = Descripcion.Value
                    };


                    var response = await requestService.PostAsync<ReqHorarioNoAtencionRequest, ReqHorarioNoAtencionResponse>(urlHorarioNoAtencion, bloqueoRequest, AppSettings.Token);
                    // The server's message is shown whether or not the block was registered, so a
                    // rejection is explained by the server's own text.
                    await dialogService.ShowAlertAsync(response.Mensaje, "Información", "Aceptar");

                    if(response.EsRegistrada)
                    {                        
                        // Only a registered block leaves the page; otherwise the form keeps its
                        // values for another try.
                        await navigationService.NavigateBackAsync();                        
                    }
                }
                else
                    await dialogService.ShowAlertAsync("Verifique que la informacion este completa", "Advertencia", "Aceptar");
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (Exception)
            {
                await dialogService.ShowAlertAsync("Ocurrió un error, intente nueavamente", "Error", "Aceptar");
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }

        private Boolean Validacion()
        {
            bool esValido = false;
            bool esValidoFecha = false;
            // && binds tighter than ||, so the period is valid when the start date is before the
            // end date, or when the dates are equal and the start hour is earlier. For example, on
            // the same date 08:00 to 10:00 passes and 10:00 to 10:00 fails. Because the
            // description is validated only inside this branch, invalid dates skip its validation
            // message.
            if (FechaInicio < FechaFin || FechaInicio == FechaFin && HoraInicio < HoraFin) {
                esValidoFecha = true;
                esValido = Descripcion.Validate();
            }
                
            return esValido && esValidoFecha;
        
        }
    }
}
