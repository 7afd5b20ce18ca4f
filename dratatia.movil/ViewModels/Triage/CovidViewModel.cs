/*
 * Runs a yes/no triage survey fetched from the server and then shows a verdict. Construction sets
 * the welcome text and starts loading the first survey, and its first question appears once the
 * reply arrives; IrASintomas swaps the welcome panel for the question panel. Each SI or NO answer
 * goes through AceptarPregunta, which records a PreguntaValoracion, advances IndicePregunta and
 * shows the next question. After the last question, ValidarFinEncuesta picks the positive or
 * negative panel and saves the answers. A SI to the first question instead saves at once and opens
 * the emergency call screen.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using dratatia.movil.ViewModels.Redes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http.Headers;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Triage
{
    public class CovidViewModel : ViewModelBase
    {
        /// <summary>
        /// Answers recorded so far, in the order given, with one PreguntaValoracion per accepted
        /// answer; IrPantallaContactanos is the only method that clears it.
        /// </summary>
        private ObservableCollection<PreguntaValoracion> _preguntaValoracionSeleccionada;
        private string _titulo;
        private string _pregunta;
        private string _nombrePregunta;
        private string _imagen;
        private string _mensajeBienvenida;
        private bool _panelInicialIsVisible;
        private bool _panelSintomasIsVisible;
        /// <summary>
        /// PanelPositivo and PanelNegativo are set as a pair in ValidarFinEncuesta, always to
        /// opposite values.
        /// </summary>
        private bool _panelPositivo;
        private bool _panelNegativo;
        private bool _panelResultado;
        private string _mensaje;

        private string _mensajeResultado;
        private string _mensajeResultadoDos;


        public int EncuestaId { get; set; }
        /// <summary>
        /// Zero-based index of the question on screen. A survey load resets it to 0,
        /// AceptarPregunta advances it, and it reaches MaxPreguntas after the last answer.
        /// </summary>
        public int IndicePregunta { get; set; }
        /// <summary>
        /// Question count of the loaded survey. It stays 0 until the reply arrives, which makes
        /// AceptarPregunta ignore any answer given before then.
        /// </summary>
        public int MaxPreguntas { get; set; }
        public int PreguntasPrimeraEncuesta { get; set; }
        public bool ResultadoPrimeraEncuesta { get; set; }
        public bool ResultadoPrimeraPregunta { get; set; }
        /// <summary>
        /// Last survey reply: Preguntas in display order, plus Valoraciones, the SI and NO options
        /// that AceptarPregunta matches by PreguntaId.
        /// </summary>
        public EncuestaResponse EncuestaResponse { get; set; }

        public ObservableCollection<PreguntaValoracion> PreguntasValoracionSeleccionadas
        {
            get { return _preguntaValoracionSeleccionada; }
            set
            {
                _preguntaValoracionSeleccionada = value;
                OnPropertyChanged(nameof(PreguntasValoracionSeleccionadas));
            }
        }

        public string Titulo
        {
            get { return _titulo; }
            set
            {
                _titulo = value;
                OnPropertyChanged(nameof(Titulo));
            }
        }

        public string Pregunta
        {
            get { return _pregunta; }
            set
            {
                _pregunta = value;
                OnPropertyChanged(nameof(Pregunta));
            }
        }

        public string NombrePregunta
        {
            get { return _nombrePregunta; }
            set
            {
                _nombrePregunta = value;
                OnPropertyChanged(nameof(NombrePregunta));
            }
        }

        public string Imagen
        {
            get { return _imagen; }
            set
            {
                _imagen = value;
                OnPropertyChanged(nameof(Imagen));
            }
        }

        public string MensajeBienvenida
        {
            get { return _mensajeBienvenida; }
            set
            {
                _mensajeBienvenida = value;
                OnPropertyChanged(nameof(MensajeBienvenida));
            }
        }

        public bool PanelInicialIsVisible
        {
            get { return _panelInicialIsVisible; }
            set
            {
                _panelInicialIsVisible = value;
                OnPropertyChanged(nameof(PanelInicialIsVisible));
            }
        }

        public bool PanelSintomasIsVisible
        {
            get { return _panelSintomasIsVisible; }
            set
            {
                _panelSintomasIsVisible = value;
                OnPropertyChanged(nameof(PanelSintomasIsVisible));
            }
        }

        public bool PanelPositivo
        {
            get { return _panelPositivo; }
            set
            {
                _panelPositivo = value;
                OnPropertyChanged(nameof(PanelPositivo));
            }
        }

        public bool PanelNegativo
        {
            get { return _panelNegativo; }
            set
            {
                _panelNegativo = value;
                OnPropertyChanged(nameof(PanelNegativo));
            }
        }

        public bool PanelResultado
        {
            get { return _panelResultado; }
            set
            {
                _panelResultado = value;
                OnPropertyChanged(nameof(PanelResultado));
            }
        }

        public string MensajeResultado
        {
            get { return _mensajeResultado; }
            set
            {
                _mensajeResultado = value;
                OnPropertyChanged(nameof(MensajeResultado));
            }
        }

        public string Mensaje
        {
            get { return _mensaje; }
            set
            {
                _mensaje = value;
                OnPropertyChanged(nameof(Mensaje));
            }
        }

        public string MensajeResultadoDos
        {
            get { return _mensajeResultadoDos; }
            set
            {
                _mensajeResultadoDos = value;
                OnPropertyChanged(nameof(MensajeResultadoDos));
            }
        }

        /// <summary>
        /// Each command property builds a new Command on every read.
        /// </summary>
        public ICommand IrASintomasCommand => new Command(IrASintomas);
        public ICommand SICommand => new Command(RespuestaSI);
        public ICommand NOCommand => new Command(RespuestaNO);
        public ICommand IrMenuPrincipalCommand => new Command(IrMenuPrincipal);
        public ICommand IrPantallaAgendaCommand => new Command(IrPantallaAgenda);
        public ICommand IrPaginaWebCommand => new Command<string>(IrPaginaWeb);
        public ICommand LlamarCommand => new Command(Llamar);





        /// <summary>
        /// Field initializers run before the constructor body, so both URLs are set by the time
        /// ConfiguracionInicial posts the first request.
        /// </summary>
        protected readonly string urlEncuesta = AppSettings.BaseURL + "encuesta";
        protected readonly string urlEncuestaGuardar = AppSettings.BaseURL + "encuesta/GuardarEncuesta";

        /// <summary>
        /// The answer collection is created after the survey request has started. This order holds
        /// because CargarEncuestaPorId never touches the collection, and answers are accepted only
        /// after MaxPreguntas is loaded.
        /// </summary>
        public CovidViewModel()
        {
            ConfiguracionInicial();
            PreguntasValoracionSeleccionadas = new ObservableCollection<PreguntaValoracion>();
        }

        private async void Llamar()
        {
            try
            {
                // The number here is a fixed literal; LlamarViewModel instead dials the number it
                // picked from AppSettings.
                PhoneDialer.Open("171");

            }
            catch (FeatureNotSupportedException)
            {
                await dialogService.ShowAlertAsync("La App de marcación no es compatible con este dispositivo", "Error", "Aceptar");
            }
            catch (Exception e)
            {

                await dialogService.ShowAlertAsync(e.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Opens the uri passed as the command parameter in the system-preferred browser; any
        /// failure is rethrown unchanged.
        /// </summary>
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

        private async void IrMenuPrincipal()
        {
            try
            {

                // MainViewModel then picks the home screen from AppSettings.RolId when it
                // initializes.
                await navigationService.NavigateToAsync<MainViewModel>();

            }
            catch (Exception e)
            {

                throw;
            }
        }

        private async void IrPantallaAgenda()
        {
            try
            {
                await navigationService.NavigateToAsync<RedesViewModel>();

            }
            catch (Exception e)
            {

                throw;
            }
        }

        /// <summary>
        /// Used after a SI to the first question. NumeroMarcado is set to the emergency number so
        /// the LlamarViewModel constructor shows its 911 variant, and that constructor then resets
        /// NumeroMarcado to BRILALINNumero.
        /// </summary>
        private async void IrPantallaContactanos()
        {
            try
            {
                AppSettings.NumeroMarcado = AppSettings.NumeroEmergencia;
                // The clear runs synchronously, before the navigation is awaited.
                PreguntasValoracionSeleccionadas.Clear();

                await navigationService.NavigateToAsync<LlamarViewModel>();

            }
            catch (Exception e)
            {

                throw;
            }
        }


        /// <summary>
        /// Called from the constructor. The survey load it starts returns at its first await, so
        /// the panel flags below are set before the first question arrives.
        /// </summary>
        private void ConfiguracionInicial()
        {

            try
            {
                MensajeBienvenida = $"Hola {AppSettings.PacientePrimerNombre}, soy SARA, " +
                    $"el Sistema de Asistencia Rápido y Ágil de la Autoridad Sanitaria Nacional.";
                EncuestaId =AppSettings.PrimeraEncuestaId;
                CargarEncuestaPorId(EncuestaId);


                PanelInicialIsVisible = true;
                PanelSintomasIsVisible = false;

            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }


        /// <summary>
        /// Fetches a survey by id and shows its first question. As async void, it lets the caller
        /// continue once the request is under way. Failures end here, either as an alert or, when
        /// the service reports an authentication error, as LogOut.
        /// </summary>
        private async void CargarEncuestaPorId(int encuestaId)
        {
            try
            {

                EncuestaRequest encuestaRequest = new EncuestaRequest()
                {
                    EncuestaId = encuestaId
                };

                // Without a connection only an alert is shown, and the previous question text and
                // MaxPreguntas stay as they were.
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }

                EncuestaResponse = await requestService.PostAsync<EncuestaRequest, EncuestaResponse>(urlEncuesta, encuestaRequest, AppSettings.Token);

                // A reply that is null or lacks Valoraciones changes nothing; otherwise the first
                // question is read from Preguntas.
                if (EncuestaResponse != null && EncuestaResponse.Valoraciones != null)
                {
                    IndicePregunta = 0;
                    // A symptoms panel opened before this answer keeps its title.
                    if (!PanelSintomasIsVisible)
                        Titulo = "";
                    var pregunta = EncuestaResponse.Preguntas[IndicePregunta];
                    NombrePregunta = pregunta.Nombre;
                    Imagen = pregunta.Imagen;
                    // Assigning MaxPreguntas lets AceptarPregunta accept answers; for example, 6
                    // questions give indices 0 to 5.
                    MaxPreguntas = EncuestaResponse.Preguntas.Count;
                }
            }
            catch (ServiceAuthenticationException)
            {
                await LogOut();
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }

        }

        /// <summary>
        /// Records one answer and moves the survey forward; valor true means SI and false means NO.
        /// Once IndicePregunta has reached MaxPreguntas, the guard below makes every further tap do
        /// nothing.
        /// </summary>
        private async void AceptarPregunta(bool valor)
        {

            try
            {
                if (IndicePregunta < MaxPreguntas)
                {
                    var pregunta = EncuestaResponse.Preguntas[IndicePregunta];

                    if (valor)
                    {
                        int preguntaId = EncuestaResponse.Preguntas[IndicePregunta].PreguntaId;
                        // Needs a Valoraciones entry with this PreguntaId and the name "SI"; its
                        // ValoracionId is what gets saved for this answer.
                        int valoracionId = EncuestaResponse.Valoraciones.Where(x => x.PreguntaId == preguntaId && x.Nombre == "SI").FirstOrDefault().ValoracionId;
                        string descripcion = EncuestaResponse.Preguntas[IndicePregunta].Descripcion;
                        PreguntaValoracion preguntaValoracion = new PreguntaValoracion()
                        {
                            PreguntaId = preguntaId,
                            ValoracionId = valoracionId,
                            Descripcion = descripcion,
                            Nombre = "SI"
                        };


                        PreguntasValoracionSeleccionadas.Add(preguntaValoracion);
                    }
                    else
                    {
                        int preguntaId = EncuestaResponse.Preguntas[IndicePregunta].PreguntaId;
                        // Same lookup for this question's "NO" option.
                        int valoracionId = EncuestaResponse.Valoraciones.Where(x => x.PreguntaId == preguntaId && x.Nombre == "NO").FirstOrDefault().ValoracionId;
                        string descripcion = EncuestaResponse.Preguntas[IndicePregunta].Descripcion;

                        PreguntaValoracion preguntaValoracion = new PreguntaValoracion()
                        {
                            PreguntaId = preguntaId,
                            ValoracionId = valoracionId,
                            Descripcion = descripcion,
                            Nombre = "NO"
                        };

                        PreguntasValoracionSeleccionadas.Add(preguntaValoracion);
                    }

                    // A SI to question 0 ends the survey early when it is the only recorded
                    // answer: the answers are saved and the emergency call screen opens. If other
                    // answers are still recorded, the index advances as it does for any other
                    // answer.
                    if (IndicePregunta == 0 & valor)
                    {
                        if (PreguntasValoracionSeleccionadas.Count == 1)
                        {

                            // GuardarEncuesta copies the answers into its own list before its
                            // first await. Because of that, the Clear inside IrPantallaContactanos
                            // on the next line does not empty what is sent.
                            GuardarEncuesta(AppSettings.PrimeraEncuestaId);
                            // IndicePregunta stays 0 on this path, so the code below sets question
                            // 0 again.
                            IrPantallaContactanos();
                        }
                        else
                        {
                            IndicePregunta += 1;
                        }



                    }
                    else
                    {
                        IndicePregunta += 1;
                    }


                    // With 6 questions, for example, answering index 5 moves the index to 6, which
                    // equals MaxPreguntas, so the verdict is computed instead of showing another
                    // question.
                    if (IndicePregunta != MaxPreguntas)
                    {
                        // From index 4, the fifth question, the title becomes DATOS GENERALES;
                        // earlier questions keep the current title, such as SÍNTOMAS.
                        if (IndicePregunta>3)
                        {
                            Titulo = "DATOS GENERALES";

                        }
                        pregunta = EncuestaResponse.Preguntas[IndicePregunta];
                        NombrePregunta = pregunta.Nombre;
                        Imagen = pregunta.Imagen;
                    }
                    else
                    {
                        ValidarFinEncuesta();
                    }
                }



            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// SI and NO differ only in the flag they pass to AceptarPregunta, which catches its own
        /// errors.
        /// </summary>
        private void RespuestaSI()
        {
            try
            {
                AceptarPregunta(true);
            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        private void RespuestaNO()
        {
            try
            {
                AceptarPregunta(false);
            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Posts the recorded answers for encuestaId together with the role, persona and user ids
        /// from AppSettings. With no answers nothing is sent, and the server's reply is not read.
        /// </summary>
        private async void GuardarEncuesta(int encuestaId)
        {
            try
            {
                // The copy is taken synchronously because callers may clear the shared collection
                // right after starting this method.
                var lista = new List<PreguntaValoracion>();

                if (PreguntasValoracionSeleccionadas.Count > 0)
                {
                    foreach (var item in PreguntasValoracionSeleccionadas)
                    {

                        lista.Add(item);
                    }

                    EncuestaRequest encuestaRequest = new EncuestaRequest()
                    {
                        EncuestaId = encuestaId,
                        UsuarioEmpresaAplicacionRolId = AppSettings.UsuarioEmpresaAplicacionRolId,
                        PersonaId = AppSettings.PersonaId,
                        UsuarioId = AppSettings.UsuarioId,
                        ListaPreguntaValoracion = lista
                    };

                    // The connection check comes after the copy. A missing connection drops this
                    // save with only an alert, and the answers are not kept for a later attempt.
                    if (!UtilCrossPlataform.VerificarConexion())
                    {
                        await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                        return;
                    }

                    await requestService.PostAsync<EncuestaRequest, EncuestaResponse>(urlEncuestaGuardar, encuestaRequest, AppSettings.Token);

                }
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }


        /// <summary>
        /// Shows the verdict once every question has been answered, then saves the answers.
        /// </summary>
        private async void ValidarFinEncuesta()
        {

            try
            {
                Titulo = "DIAGNÓSTICO";
                PanelResultado = true;
                PanelSintomasIsVisible = false;

                // Positive when any recorded SI answer has the Descripcion "viaje" or "contacto".
                // For example, NO to viaje and SI to contacto is positive, while NO to both is
                // negative whatever the other answers are.
                if (PreguntasValoracionSeleccionadas.Where(x => x.Descripcion == "viaje" && x.Nombre== "SI").Any() ||
                    PreguntasValoracionSeleccionadas.Where(x => x.Descripcion == "contacto" && x.Nombre == "SI").Any())
                {
                    PanelPositivo = true;
                    PanelNegativo = false;
                    MensajeResultado = AppSettings.PacientePrimerNombre + ", según la información proporcionada, al momento eres un Caso Sospechoso de Infección por Coronavirus." +
                        " En las próximas horas, un representante de la Autoridad Sanitaria Nacional se contactará contigo para continuar con la evaluación mediante Telemedicina, o a su vez, te puedes contactar directamente al 171.";


                }
                else
                {
                    PanelPositivo = false;
                    PanelNegativo = true;
                    MensajeResultado = AppSettings.PacientePrimerNombre + ", según la información proporcionada, al momento no eres un Caso Sospechoso de Infección por Coronavirus.";
                    // MensajeResultadoDos is set only on the negative branch; the positive branch
                    // leaves its earlier value.
                    MensajeResultadoDos = "Te recomendamos que revises las medidas preventivas publicadas en la página ";


                }

                // The save starts after the verdict is set, and a failed save only adds an alert.
                GuardarEncuesta(AppSettings.PrimeraEncuestaId);
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Moves from the welcome panel to the question panel under the SÍNTOMAS title, which stays
        /// until the fifth question or the verdict replaces it.
        /// </summary>
        private void IrASintomas()
        {

            try
            {
                Titulo = "SÍNTOMAS";
                PanelInicialIsVisible = false;
                PanelSintomasIsVisible = true;
            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }
    }
}
