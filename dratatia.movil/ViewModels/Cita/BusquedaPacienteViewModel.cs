/*
 * Looks up a patient by identification number or by appointment code, and fills the bound patient,
 * map pins and appointment list from one search response. Both search commands check their text
 * and then call ConsultaCitas. ConsultaCitas builds the request from the stored doctor info, posts
 * it with the session token, and then replaces Paciente, Locations, SelectedLocation and Citas in
 * turn. IsBusy and IsEnabled are raised for the whole call and reset in finally. An authentication
 * failure logs the user out instead of showing an alert.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace dratatia.movil.ViewModels.Cita
{
    public class BusquedaPacienteViewModel : ViewModelBase
    {
        
        /// <summary>
        /// Search endpoint, built once per instance from AppSettings.BaseURL.
        /// </summary>
        protected readonly string urlBusqueda = AppSettings.BaseURL + "busqueda";

        private PersonaModel _paciente;
        private ObservableCollection<Location> _locations;
        private Location _selectedLocation;
        private ObservableCollection<ConsultorioCitasDiariaModel> _citas = new ObservableCollection<ConsultorioCitasDiariaModel>();
        private string _searchIdentificacionText = string.Empty;
        private string _searchCodigoText = string.Empty;
        public ConsultorioCitasDiariaModel CitaAnterior;

        public PersonaModel Paciente
        {
            get
            {

                // Reading Paciente never yields null: after a "not found" search sets it to null,
                // the next read builds a blank model with empty strings and an empty phone list,
                // so bound labels show nothing.
                if (_paciente == null)
                {
                    _paciente = new PersonaModel
                    {
                        PrimerApellido = string.Empty,
                        PrimerNombre = string.Empty,
                        EstadoCivil = string.Empty,
                        Nacionalidad = string.Empty,
                        FechaNacimiento = string.Empty,
                        Edad = string.Empty,
                        Telefono = new System.Collections.Generic.List<TelefonoModel>(),
                        Correos = string.Empty,
                    };
                }
                return _paciente;
            }
            set
            {
                _paciente = value;
                OnPropertyChanged("Paciente");
            }
        }

        public ObservableCollection<Location> Locations
        {
            get
            {
                return this._locations;
            }
            set
            {
                _locations = value;
                OnPropertyChanged("Locations");
            }
        }

        public Location SelectedLocation
        {
            get
            {
                return _selectedLocation;
            }
            set
            {
                // Null and unchanged values are ignored, so a selection can be replaced but never
                // cleared through this setter, and a repeated selection raises no notification.
                if (_selectedLocation != value && value != null)
                {
                    _selectedLocation = value;
                    OnPropertyChanged("SelectedLocation");
                }              
            }
        }

        public String SearchIdentificacionText
        {
            get
            {
                return this._searchIdentificacionText;

            }

            set
            {
                this._searchIdentificacionText = value;
                OnPropertyChanged("SearchIdentificacionText");
                             
                
            }

           
        }

        public String SearchCodigoText
        {
            get
            {
                return this._searchCodigoText;

            }

            set
            {
                this._searchCodigoText = value;
                OnPropertyChanged("SearchCodigoText");


            }
        }

        public ObservableCollection<ConsultorioCitasDiariaModel> Citas
        {
            get
            {
                return this._citas;
            }
            set
            {
                this._citas = value;
                OnPropertyChanged("Citas");
            }
        }

        public BusquedaPacienteViewModel()
        {
            // Until the first search, the map holds a single country-level pin.
            Locations = new ObservableCollection<Location>
            {
                new Location(1, "Ecuador", "Ecuador", new Xamarin.Forms.Maps.Position(-1.7,-78.71)),
            };


        }


        /// <summary>
        /// Only one of the two keys is filled: a Cedula search sends the text as Identificacion
        /// with PersonaCitaId 0, and a Cita search sends an empty Identificacion with the text
        /// converted to a long. A non-numeric code such as "A12" makes Convert.ToInt64 throw before
        /// any request is sent, which ends in the generic error alert.
        /// </summary>
        private async Task ConsultaCitas(EnumCriteriosBusqueda filtro = EnumCriteriosBusqueda.Cedula, string valorFiltro = null)
        {
            try
            {
                IsBusy = true;
                IsEnabled = false;
                // Establishment, service and consulting-room ids come from the doctor info stored
                // in AppSettings and are sent with every search.
                MedicoInfoModel infoMedico = AppSettings.GetModelo<MedicoInfoModel>();
                var peticionRequest = new BusquedaRequest
                {
                    Identificacion = (filtro == EnumCriteriosBusqueda.Cedula) ? valorFiltro : string.Empty,
                    PersonaCitaId = (filtro == EnumCriteriosBusqueda.Cita) ? Convert.ToInt64(valorFiltro) : 0,
                    EstablecimientoSaludId = infoMedico.EstablecimientoSaludId,
                    ServicioId = infoMedico.ServicioId,
                    ConsultorioId = infoMedico.ConsultorioId,
                    IncluirDirecciones = true,
                    EmpresaAplicacionId = AppSettings.EmpAppId,
                    IncluirCitas = true,
                    EstadoCitaId = 0
                };


                var busquedaResponse = await requestService.PostAsync<BusquedaRequest, BusquedaResponse>(urlBusqueda, peticionRequest, AppSettings.Token);

                // A missing patient or PersonaId 0 counts as not found and clears the previous
                // patient; the addresses and appointments in the response are still processed below.
                if (busquedaResponse.Paciente == null || busquedaResponse.Paciente.PersonaId == 0)
                {
                    await dialogService.ShowAlertAsync("Paciente no encontrado", "Info", "Ok");
                    this.Paciente = null;
                }
                else
                {
                    var _tempPaciente = busquedaResponse.Paciente;
                    // Second names are appended after a space, so "Ana" and "María" become "Ana
                    // María"; a null second name leaves a trailing space, because concatenation
                    // treats null as empty.
                    _tempPaciente.PrimerNombre = _tempPaciente.PrimerNombre + " " + _tempPaciente.SegundoNombre;
                    _tempPaciente.PrimerApellido = _tempPaciente.PrimerApellido + " " + _tempPaciente.SegundoApellido;
                    this.Paciente = _tempPaciente;
                }
                    
                

                // When the response has no addresses, the map is left with no pins.
                if (busquedaResponse.Direcciones != null && busquedaResponse.Direcciones.Count > 0)
                {
                    try
                    {
                        int count = 1;
                        ObservableCollection<Location> _listLocations = new ObservableCollection<Location>();
                        
                        // Addresses are sorted by DireccionTipo and numbered 1, 2, 3 in that
                        // order, so the first address of the lowest type becomes the selected pin.
                        foreach (var _direccion in busquedaResponse.Direcciones.OrderBy(x => x.DireccionTipo))
                        {

                            // The pin label joins street and intersection, for example "Calle A -
                            // Calle B", while DireccionTipo is passed as the third Location
                            // argument.
                            var DireccionActual = _direccion.Calle + " - " + _direccion.Interseccion;
                            _listLocations.Add(new Location(count, DireccionActual, _direccion.DireccionTipo, new Xamarin.Forms.Maps.Position(_direccion.Latitud, _direccion.Longitud)));
                            count++;

                        }

                        // Assigning a new collection, rather than filling the existing one, raises
                        // a single Locations change for the view.
                        Locations = _listLocations;
                        if (_listLocations.Count>0)
                            SelectedLocation = _listLocations.FirstOrDefault();
                        else
                            SelectedLocation = null;

                    }
                    catch
                    {
                    }
                }
                else
                    Locations = new ObservableCollection<Location>();

                // With no appointments, the list is emptied.
                if(busquedaResponse.Citas!=null && busquedaResponse.Citas.Count > 0)
                {
                    // MostrarFecha is set on every returned appointment before the list is
                    // wrapped, so each bound item carries the flag.
                    busquedaResponse.Citas.ForEach(x => x.MostrarFecha = true);
                    Citas = new ObservableCollection<ConsultorioCitasDiariaModel>(busquedaResponse.Citas);

                }
                else
                    Citas = new ObservableCollection<ConsultorioCitasDiariaModel>();

            }
            catch (ServiceAuthenticationException ex)
            {
                // An authentication failure skips the error alert and logs out; finally still
                // re-enables the page.
                await LogOut();
                return;
            }
            catch (Exception ex)
            {
                // Any other failure shows a generic alert, and values already assigned earlier in
                // the try stay as they are.
                await dialogService.ShowAlertAsync("Ha ocurrido un error, intente nuevamente", "Error", "Ok");
                return;
            }
            finally
            {
                IsBusy = false;
                IsEnabled = true;
            }


        }

        

        public System.Windows.Input.ICommand SearchIdentificacionCommand
        {
            get
            {
                // Each read of the property builds a new AsyncCommand around the same method.
                return new AsyncCommand(SearchIdentificacionAsync);
            }
        }

        public System.Windows.Input.ICommand SearchCodigoCommand
        {
            get
            {
                return new AsyncCommand(SearchCodigoAsync);
            }
        }

        public System.Windows.Input.ICommand SubsecuenteCommand
        {
            get
            {
                // The command parameter is passed unchanged as navigation data to
                // SubsecuenteViewModel, and any navigation error is swallowed.
                return new Xamarin.Forms.Command<object>(NavigateToSubsecuenteAsync);
            }
        }

        private async void NavigateToSubsecuenteAsync(object navigationObj)
        {
            try
            {
                await navigationService.NavigateToAsync<SubsecuenteViewModel>(navigationObj);
            }
            catch (Exception)
            {
            }
        }

        private async Task SearchIdentificacionAsync()
        {
            // Empty or null text is ignored with no alert or request; whitespace-only text is
            // still sent.
            if (!string.IsNullOrEmpty(SearchIdentificacionText))
                await ConsultaCitas(EnumCriteriosBusqueda.Cedula, SearchIdentificacionText);

        }

        private async Task SearchCodigoAsync()
        {
            // Same guard for the appointment code, which ConsultaCitas then converts to a long.
            if (!string.IsNullOrEmpty(SearchCodigoText))
                await ConsultaCitas(EnumCriteriosBusqueda.Cita, SearchCodigoText);
        }
    }
}
