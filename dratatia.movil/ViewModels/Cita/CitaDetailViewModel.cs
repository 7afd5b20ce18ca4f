/*
 * Shows one appointment received through navigation and lets the doctor mark it as attended or not
 * attended. InitializeAsync stores the appointment and derives EstadoMarcacion and
 * HabilitaSubsecuente from its Estado text. SelectMarcacionAsync parses the picked description
 * back to an EnumEstadosMarcacion and posts the marking. If the server refuses the marking or the
 * call fails, it re-derives the picker value from the unchanged Estado.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace dratatia.movil.ViewModels.Cita
{
    public class CitaDetailViewModel : ViewModelBase
    {
        
        protected readonly string urlMarcacion = AppSettings.BaseURL + "medico/marcarcita";

        private ConsultorioCitasDiariaModel _citaModel;
        private bool _habilitaSubsecuente;

        private string _estadoMarcacion = string.Empty;

        /// <summary>
        /// Picker choices are the enum descriptions built by EnumUtil; EstadoMarcacion holds one of
        /// them, or is empty when Estado matches neither known value.
        /// </summary>
        public List<string> ListadoMarcacion { get; } = EnumUtil.GetListaEnumeradosFromDescripcion(typeof(EnumEstadosMarcacion));

        public string EstadoMarcacion
        {
            get
            {
                return _estadoMarcacion;
            }
            set
            {
                _estadoMarcacion = value;
                OnPropertyChanged("EstadoMarcacion");
            }
        }

        public ConsultorioCitasDiariaModel Cita
        {
            get
            {
                return _citaModel;
            }
            set
            {
                _citaModel = value;
                OnPropertyChanged("Cita");
            }
        }

        public bool HabilitaSubsecuente
        {
            get { return _habilitaSubsecuente; }
            set
            {
                _habilitaSubsecuente = value;
                OnPropertyChanged("HabilitaSubsecuente");
            }
        }

        public CitaDetailViewModel()
        {
            
        }

        public async override Task InitializeAsync(object navigationData)
        {
            // Navigation data of any other type leaves Cita and the marking state untouched.
            await Task.Run(() =>
            {
                var modelo = navigationData as ConsultorioCitasDiariaModel;
                if (modelo != null)
                {
                    // Every appointment shown here gets the same fixed avatar image.
                    modelo.Avatar = "friend_06.png";
                    this.Cita = modelo;
                    SetEstadoMarcacion();
                }                
            });
        }

        private void SetEstadoMarcacion()
        {
            EstadoMarcacion = string.Empty;
            // Estado must not be null, since Equals is called on it. Only the exact texts
            // "ASISTIDA" and "NO ASISTIÓ" are recognised; any other value leaves EstadoMarcacion
            // empty and HabilitaSubsecuente as it was.
            if (this.Cita.Estado.Equals("ASISTIDA"))
            {
                EstadoMarcacion = EnumUtil.GetEnumDescripcion(EnumEstadosMarcacion.Asistida);
                HabilitaSubsecuente = true;
            }
            else if (this.Cita.Estado.Equals("NO ASISTIÓ"))
            {
                EstadoMarcacion = EnumUtil.GetEnumDescripcion(EnumEstadosMarcacion.NoAsistida);
                HabilitaSubsecuente = false;
            }
            
        }

        public System.Windows.Input.ICommand SelectMarcacionCommand
        {
            get
            {
                return new AsyncCommand(SelectMarcacionAsync);
            }
        }

        private async Task SelectMarcacionAsync()
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;
                // This fixed text is sent only for a not-attended marking; an attended marking
                // sends an empty comment.
                string comentario = "comentario";

                EnumEstadosMarcacion estadoMarcacion;

                // Spaces are removed so that a description with spaces can match a member name
                // written without them, and the match is case-sensitive. An empty or unmatched
                // value parses as false, and the method ends with no request and no alert.
                if (Enum.TryParse(EstadoMarcacion.Replace(" ", ""), out estadoMarcacion))
                {
                    var peticion = new MarcacionCitaModel
                    {
                        establecimientoSaludId = AppSettings.GetModelo<MedicoInfoModel>().EstablecimientoSaludId,
                        citaId = this.Cita.IdCitaPaciente,
                        estadoMarcacionId = (estadoMarcacion == EnumEstadosMarcacion.Asistida) ? (int)EnumEstadosMarcacion.Asistida : (int)EnumEstadosMarcacion.NoAsistida,
                        aplicacionRolId = 41,
                        rolId = 49,
                        horarioAtencionTipoId = this.Cita.HorarioAtencionTipoId,
                        comentario = (estadoMarcacion == EnumEstadosMarcacion.Asistida) ? string.Empty : comentario,
                        usuarioId = AppSettings.UsuarioId
                    };

                    // Request and response share the MarcacionCitaModel type, and esMarcada and
                    // mensaje are read from the reply.
                    var respuesta = await requestService.PostAsync<MarcacionCitaModel>(urlMarcacion, peticion, AppSettings.Token);


                    if (!respuesta.esMarcada)
                    {
                     
                        await dialogService.ShowAlertAsync(respuesta.mensaje, "Información", "Ok");
                        // This method never changes Cita.Estado, so re-deriving from it puts the
                        // picker back on the appointment's previous state.
                        SetEstadoMarcacion();
                    }

                    // The follow-up action is enabled once the server confirms attendance, and
                    // disabled again once it confirms non-attendance.
                    if (respuesta.esMarcada)
                        HabilitaSubsecuente = estadoMarcacion == EnumEstadosMarcacion.Asistida;
                }
            }
            catch (Exception ex)
            {
                // The same reset runs on any exception, before the alert, so a failed call does
                // not leave the new choice showing.
                SetEstadoMarcacion();
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");                              
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }
        }
    }
}
