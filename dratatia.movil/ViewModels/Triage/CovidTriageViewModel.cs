/*
 * Runs a questionnaire screen. It loads a survey's questions and answer options from the server,
 * steps through the questions one at a time, builds up the chosen answers, posts them and shows a
 * result panel picked by the returned score. The constructor starts the load through
 * ConfiguracionInicial and CargarEncuestaPorId, which fills EncuestaResponse and the first
 * question. After that, each answer command goes through RespuestaSiguiente, which calls
 * AgregarSeleccionadas to record the answer and move IndicePregunta forward, then loads the next
 * question's options into Valoraciones. When the next index would reach MaxPreguntas,
 * ValidarFinEncuesta calls GuardarEncuesta to submit PreguntasValoracionSeleccionadas and switch
 * to the result panels.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Agenda;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using dratatia.movil.ViewModels.Redes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Triage
{
    /// <summary>
    /// The settable properties raise OnPropertyChanged with their own name so bound labels and
    /// panels refresh. The screen's state is shown by toggling the Panel* flags rather than by
    /// navigating.
    /// </summary>
    public class CovidTriageViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing store for the answers collected so far. GuardarEncuesta sends its contents, and
        /// IrPantallaContactanos clears it.
        /// </summary>
        private ObservableCollection<PreguntaValoracion> _preguntaValoracionSeleccionada;
        private Valoracion valoracionSeleccionado;
        /// <summary>
        /// Options shown for the current step. For a question in the symptom group, it holds one
        /// built option per question of that group instead of the question's real options.
        /// </summary>
        public List<Valoracion> Valoraciones
        {
            get => _valoraciones;
            set
            {
                _valoraciones = value;
                OnPropertyChanged(nameof(Valoraciones));
            }
        }

        public Valoracion ValoracionSeleccionado
        {
            get => valoracionSeleccionado;
            set
            {
                valoracionSeleccionado = value;
                OnPropertyChanged(nameof(ValoracionSeleccionado));
            }
        }

        private string _titulo;
        private string _pregunta;
        private string _nombrePregunta;
        private List<Valoracion> _valoraciones;
        private string _imagen;
        private string _mensajeBienvenida;
        private bool _panelInicialIsVisible;
        private bool _panelPregunta1IsVisible;
        private bool _panelPregunta2IsVisible;
        private bool _panelPositivoPotencial;
        private bool _panelPositivoCorona;
        private bool _panelNegativo;
        private bool _panelResultado;
        private string _mensajeResultado;
        private string _mensajeResultadoDos;

        /// <summary>
        /// Set to true only after a successful save, together with one of the three outcome panels.
        /// </summary>
        public bool PanelResultado
        {
            get => _panelResultado;
            set
            {
                _panelResultado = value;
                OnPropertyChanged(nameof(PanelResultado));
            }
        }

        public int EncuestaId { get; set; }
        /// <summary>
        /// Zero-based index into EncuestaResponse.Preguntas of the question currently shown.
        /// AgregarSeleccionadas increments it after recording an answer.
        /// </summary>
        public int IndicePregunta { get; set; }
        /// <summary>
        /// Number of distinct AgrupacionPreguntaId values, not the number of questions. For
        /// example, question groups [1,1,2,3,3,3] give 3, yet it is still compared against indexes
        /// into the question list.
        /// </summary>
        public int MaxPreguntas { get; set; }
        public int PreguntasPrimeraEncuesta { get; set; }
        public bool ResultadoPrimeraEncuesta { get; set; }
        public bool ResultadoPrimeraPregunta { get; set; }

        /// <summary>
        /// Survey loaded by CargarEncuestaPorId. All later steps read questions and options from
        /// it, so answering before the load finishes has nothing to work on.
        /// </summary>
        public EncuestaResponse EncuestaResponse { get; set; }

        public string MensajeResultado
        {
            get => _mensajeResultado;
            set
            {
                _mensajeResultado = value;
                OnPropertyChanged(nameof(MensajeResultado));
            }
        }

        public string MensajeResultadoDos
        {
            get => _mensajeResultadoDos;
            set
            {
                _mensajeResultadoDos = value;
                OnPropertyChanged(nameof(MensajeResultadoDos));
            }
        }

        public ObservableCollection<PreguntaValoracion> PreguntasValoracionSeleccionadas
        {
            get => _preguntaValoracionSeleccionada;
            set
            {
                _preguntaValoracionSeleccionada = value;
                OnPropertyChanged(nameof(PreguntasValoracionSeleccionadas));
            }
        }

        public string Titulo
        {
            get => _titulo;
            set
            {
                _titulo = value;
                OnPropertyChanged(nameof(Titulo));
            }
        }

        public string Pregunta
        {
            get => _pregunta;
            set
            {
                _pregunta = value;
                OnPropertyChanged(nameof(Pregunta));
            }
        }

        public string NombrePregunta
        {
            get => _nombrePregunta;
            set
            {
                _nombrePregunta = value;
                OnPropertyChanged(nameof(NombrePregunta));
            }
        }

        public string Imagen
        {
            get => _imagen;
            set
            {
                _imagen = value;
                OnPropertyChanged(nameof(Imagen));
            }
        }

        public string MensajeBienvenida
        {
            get => _mensajeBienvenida;
            set
            {
                _mensajeBienvenida = value;
                OnPropertyChanged(nameof(MensajeBienvenida));
            }
        }

        public bool PanelInicialIsVisible
        {
            get => _panelInicialIsVisible;
            set
            {
                _panelInicialIsVisible = value;
                OnPropertyChanged(nameof(PanelInicialIsVisible));
            }
        }

        public bool PanelPregunta1IsVisible
        {
            get => _panelPregunta1IsVisible;
            set
            {
                _panelPregunta1IsVisible = value;
                OnPropertyChanged(nameof(PanelPregunta1IsVisible));
            }
        }

        public bool PanelPregunta2IsVisible
        {
            get => _panelPregunta2IsVisible;
            set
            {
                _panelPregunta2IsVisible = value;
                OnPropertyChanged(nameof(PanelPregunta2IsVisible));
            }
        }

        public bool PanelPositivoPotencial
        {
            get => _panelPositivoPotencial;
            set
            {
                _panelPositivoPotencial = value;
                OnPropertyChanged(nameof(PanelPositivoPotencial));
            }
        }

        public bool PanelPositivoCorona
        {
            get => _panelPositivoCorona;
            set
            {
                _panelPositivoCorona = value;
                OnPropertyChanged(nameof(PanelPositivoCorona));
            }
        }

        public bool PanelNegativo
        {
            get => _panelNegativo;
            set
            {
                _panelNegativo = value;
                OnPropertyChanged(nameof(PanelNegativo));
            }
        }

        /// <summary>
        /// Each property getter builds a new Command instance every time the binding reads it.
        /// </summary>
        public ICommand IrAPreguntasCommand => new Command(IrAPreguntas);
        /// <summary>
        /// Siguiente, SI and NO all go through RespuestaSiguiente. The command parameter becomes
        /// the answer code: "1" for a multi-select list, or "SI"/"NO" for a yes/no pair.
        /// </summary>
        public ICommand SiguienteCommand => new Command<string>(x => RespuestaSiguiente(x));
        public ICommand SICommand => new Command<string>(x => RespuestaSiguiente(x));
        public ICommand NOCommand => new Command<string>(x => RespuestaSiguiente(x));
        public ICommand IrMenuPrincipalCommand => new Command(IrMenuPrincipal);
        public ICommand IrPantallaAgendaCommand => new Command(IrPantallaAgenda);
        public ICommand IrPaginaWebCommand => new Command<string>(IrPaginaWeb);
        public ICommand LlamarCommand => new Command(Llamar);

        #region Properties
        /// <summary>
        /// Endpoint that returns a survey's questions and options. The one below stores the filled
        /// answers.
        /// </summary>
        protected readonly string urlEncuesta = AppSettings.BaseURL + "encuesta";
        protected readonly string urlEncuestaGuardar = AppSettings.BaseURL + "encuesta/GuardarEncuesta";
        #endregion
        public string Mensaje { get => _mensaje; set { _mensaje = value; OnPropertyChanged(nameof(Mensaje)); } }
        private string _mensaje;

        /// <summary>
        /// The selections collection is created after the load is started. This is enough because
        /// answers are only added later, from command handlers.
        /// </summary>
        public CovidTriageViewModel()
        {
            ConfiguracionInicial();

            PreguntasValoracionSeleccionadas = new ObservableCollection<PreguntaValoracion>();
        }

        /// <summary>
        /// Opens the system dialer with a fixed number. The method is async only so its catch
        /// blocks can await the alert.
        /// </summary>
        private async void Llamar()
        {
            try
            {
                // Errors from the dialer are shown in an alert. Devices without phone support
                // throw from here.
                PhoneDialer.Open("171");
            }
            catch (FeatureNotSupportedException)
            {
                await dialogService.ShowAlertAsync("La App de marcación no es compatible con este dispositivo", "Error", "Aceptar");
            }
            catch (Exception ex)
            {

                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }

        }

        /// <summary>
        /// The URI comes straight from the command parameter and opens in the platform's preferred
        /// browser mode.
        /// </summary>
        async private void IrPaginaWeb(string uri)
        {
            try
            {
                await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        async private void IrMenuPrincipal()
        {
            try
            {
                await navigationService.NavigateToAsync<MainViewModel>();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        async private void IrPantallaAgenda()
        {
            try
            {
                await navigationService.NavigateToAsync<RedesViewModel>();
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// The number to dial is copied into AppSettings before navigating, and the collected
        /// answers are discarded first.
        /// </summary>
        async private void IrPantallaContactanos()
        {
            try
            {
                AppSettings.NumeroMarcado = AppSettings.NumeroEmergencia;
                PreguntasValoracionSeleccionadas.Clear();
                await navigationService.NavigateToAsync<LlamarViewModel>();
            }
            catch (Exception ex)
            {

                throw;
            }
        }

        /// <summary>
        /// The survey id comes from AppSettings. CargarEncuestaPorId is not awaited, so it runs up
        /// to its first await and returns. The panel flags after it are therefore set before the
        /// server's response is processed.
        /// </summary>
        private void ConfiguracionInicial()
        {
            try
            {
                MensajeBienvenida = string.Format("Hola {0}, soy SARA, el Sistema de Asistencia Rápido y Ágil del Ministerio de Salud Pública del Ecuador.", AppSettings.PacientePrimerNombre);
                EncuestaId = AppSettings.PrimeraEncuestaId;
                CargarEncuestaPorId(EncuestaId);
                PanelInicialIsVisible = true;
                PanelPregunta1IsVisible = false;
                PanelPregunta2IsVisible = false;
            }
            catch (Exception ex)
            {
                // The alert is started without being awaited because this method is synchronous.
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }

        }
        async private void CargarEncuestaPorId(int encuestaId)
        {
            try
            {
                EncuestaRequest encuestaRequest = new EncuestaRequest()
                {
                    EncuestaId = encuestaId
                };
                // With no connection, the method shows a message and stops, leaving
                // EncuestaResponse null.
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                // A ServiceAuthenticationException from this post is handled by logging the user
                // out instead of showing an alert.
                EncuestaResponse = await requestService.PostAsync<EncuestaRequest, EncuestaResponse>(urlEncuesta, encuestaRequest, AppSettings.Token);
                if (EncuestaResponse != null)
                {
                    if (EncuestaResponse.Valoraciones != null)
                    {
                        IndicePregunta = 0;
                        // Questions opened before this answer keep their title.
                        if (PanelInicialIsVisible)
                            Titulo = "";
                        // The first question (index 0) must exist whenever Valoraciones is
                        // present, otherwise the index throws and the generic catch shows its
                        // message.
                        Pregunta preg = EncuestaResponse.Preguntas[IndicePregunta];
                        NombrePregunta = preg.Nombre;
                        // Options named "NINGUNO" (case-insensitive) are hidden from the first
                        // list. Case "1" of AgregarSeleccionadas still records that hidden option
                        // when nothing is ticked.
                        Valoraciones = EncuestaResponse.Valoraciones.Where(a => a.PreguntaId == preg.PreguntaId && a.Nombre.ToUpper() != "NINGUNO").ToList();
                        Imagen = preg.Imagen;
                        MaxPreguntas = EncuestaResponse.Preguntas.GroupBy(x => x.AgrupacionPreguntaId).Count();
                    }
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
        /// Turns the user's answer for the question at IndicePregunta into PreguntaValoracion
        /// records and then advances the index. Nothing is recorded once IndicePregunta has reached
        /// MaxPreguntas. The only await is in the catch, so on success the whole method completes
        /// before its caller continues. This lets RespuestaSiguiente read the incremented index
        /// right after the call.
        /// </summary>
        async private void AgregarSeleccionadas(string resultadoSiNO)
        {
            try
            {
                if (IndicePregunta < MaxPreguntas)
                {
                    int preguntaId = EncuestaResponse.Preguntas[IndicePregunta].PreguntaId;
                    List<Valoracion> valoraciones = new List<Valoracion>();
                    switch (resultadoSiNO)
                    {
                        // Multi-select answer: every ticked option of the current question. If
                        // none is ticked and the question has a "NINGUNO" option, that option is
                        // recorded instead. So an empty selection still produces an answer when
                        // such an option exists.
                        case "1":
                            valoraciones = EncuestaResponse.Valoraciones.Where(a => a.PreguntaId == preguntaId && a.Selected).ToList();
                            if (!(valoraciones.Count > 0) && EncuestaResponse.Valoraciones.Where(a => a.PreguntaId == preguntaId && a.Nombre.ToUpper() == "NINGUNO").FirstOrDefault() != null)
                            {
                                valoraciones = EncuestaResponse.Valoraciones.Where(a => a.PreguntaId == preguntaId && a.Nombre.ToUpper() == "NINGUNO").ToList();
                            }
                            break;
                        // Yes/no answer: the option of the current question whose upper-cased name
                        // equals the code, e.g. "SI" picks the option named "Si".
                        case "SI":
                        case "NO":
                            valoraciones = EncuestaResponse.Valoraciones.Where(a => a.PreguntaId == preguntaId && a.Nombre.ToUpper() == resultadoSiNO).ToList();
                            break;
                        // Symptom-group answer. Valoraciones here holds one entry per question of
                        // the group, each carrying that question's PreguntaId.
                        case "3":
                            {
                                List<Valoracion> valorPreg = Valoraciones.Where(sel => sel.Selected).ToList();
                                if (valorPreg.Count > 0)
                                {
                                    // The group is taken from the first ticked entry's question,
                                    // and res gathers every real option of every question in that
                                    // group.
                                    int agrupacionId = (from a in EncuestaResponse.Preguntas
                                                        where a.PreguntaId == valorPreg.FirstOrDefault().PreguntaId
                                                        select a.AgrupacionPreguntaId).FirstOrDefault();
                                    var res = (from x in EncuestaResponse.Valoraciones
                                               join y in EncuestaResponse.Preguntas on x.PreguntaId equals y.PreguntaId
                                               where y.AgrupacionPreguntaId == agrupacionId
                                               select x).ToList();
                                    // For each ticked question, its real "SI" option and its real
                                    // "NO" option.
                                    var valorSiReales = (from a in valorPreg
                                                         join b in EncuestaResponse.Valoraciones on a.PreguntaId equals b.PreguntaId
                                                         where b.Nombre.ToUpper() == "SI"
                                                         select b);
                                    var valorNoReales = (from a in valorPreg
                                                         join b in EncuestaResponse.Valoraciones on a.PreguntaId equals b.PreguntaId
                                                         where b.Nombre.ToUpper() == "NO"
                                                         select b);
                                    // Keeps the "NO" options of the group's questions that were
                                    // not ticked, by dropping any "NO" option already tied to a
                                    // ticked question. Example: group questions 10, 11 and 12,
                                    // with 10 ticked, yields SI of 10 plus NO of 11 and NO of 12.
                                    var resFiltrado = from p in res
                                                      where !valorSiReales.Any(p2 => p2.ValoracionId == p.ValoracionId) && p.Nombre.ToUpper() == "NO"
                                                      select p;
                                    resFiltrado = resFiltrado.Where(p => !valorNoReales.Any(p2 => p2.ValoracionId == p.ValoracionId));
                                    valoraciones = valorSiReales.Union(resFiltrado).ToList();
                                }
                                else
                                {
                                    // Nothing ticked: every question listed in Valoraciones is
                                    // answered with its real "NO" option. If Valoraciones is
                                    // empty, FirstOrDefault yields null and the property access
                                    // throws, which ends in the generic retry alert.
                                    valorPreg = (from v in Valoraciones
                                                 select v).ToList();
                                    int agrupacionId = (from a in EncuestaResponse.Preguntas
                                                        where a.PreguntaId == valorPreg.FirstOrDefault().PreguntaId
                                                        select a.AgrupacionPreguntaId).FirstOrDefault();
                                    var val = (from x in EncuestaResponse.Valoraciones
                                               join y in EncuestaResponse.Preguntas on x.PreguntaId equals y.PreguntaId
                                               where y.AgrupacionPreguntaId == agrupacionId
                                               select x).ToList();

                                    valoraciones = (from a in valorPreg
                                                    join b in EncuestaResponse.Valoraciones on a.PreguntaId equals b.PreguntaId
                                                    where b.Nombre.ToUpper() == "NO"
                                                    select b).ToList();
                                }

                                break;
                            }
                    }

                    // Only ids, name and description are copied into new records, so later changes
                    // to the options' Selected flags do not alter what was stored.
                    foreach (Valoracion item in valoraciones)
                    {
                        PreguntasValoracionSeleccionadas.Add(new PreguntaValoracion()
                        {
                            PreguntaId = item.PreguntaId,
                            ValoracionId = item.ValoracionId,
                            Descripcion = item.Descripcion,
                            Nombre = item.Nombre
                        });
                    }
                    IndicePregunta++;
                }
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync("Ocurrió un error por favor intente nuevamente", "Error", "Aceptar");
            }
        }
        /// <summary>
        /// Records the current answer and prepares the next screen by looking ahead at question
        /// IndicePregunta + 1. If that index is still below MaxPreguntas, the next question is
        /// shown. Otherwise, the answer is recorded as a symptom-group answer and the survey is
        /// submitted.
        /// </summary>
        private void RespuestaSiguiente(string resultadoSiNO)
        {
            try
            {
                int numPreg = IndicePregunta + 1;
                int numValoraciones = 0;
                if (numPreg < MaxPreguntas)
                {
                    int pregSig = EncuestaResponse.Preguntas[numPreg].PreguntaId;
                    List<Valoracion> regis = EncuestaResponse.Valoraciones.Where(a => a.PreguntaId == pregSig).ToList();
                    // The group name decides the path: questions in "PREGUNTAS DE SINTOMAS" are
                    // shown together as one checklist instead of one at a time.
                    bool bandIncluirNo = EncuestaResponse.Preguntas[numPreg].NombreAgrupacionPregunta == "PREGUNTAS DE SINTOMAS";
                    numValoraciones = regis.Count();
                    // If the next question has no options and is outside the symptom group,
                    // neither branch runs, so nothing is recorded and the screen stays as it is.
                    if (numValoraciones > 0 && !bandIncluirNo)
                    {
                        // More than two options shows the list panel. One or two options shows the
                        // yes/no panel. For example, 3 options selects PanelPregunta1, and 2
                        // options selects PanelPregunta2.
                        if (numValoraciones > 2)
                        {
                            PanelPregunta1IsVisible = true;
                            PanelPregunta2IsVisible = false;
                        }
                        else
                        {
                            PanelPregunta1IsVisible = false;
                            PanelPregunta2IsVisible = true;
                        }
                        AgregarSeleccionadas(resultadoSiNO);
                        // IndicePregunta has already been incremented by AgregarSeleccionadas at
                        // this point, so it now equals numPreg and these lines load the next
                        // question. Unlike the first load, "NINGUNO" options are not filtered out
                        // here.
                        NombrePregunta = EncuestaResponse.Preguntas[IndicePregunta].Nombre;
                        Imagen = EncuestaResponse.Preguntas[IndicePregunta].Imagen;
                        Pregunta preg = EncuestaResponse.Preguntas[IndicePregunta];
                        int pregId = preg.PreguntaId;
                        Valoraciones = EncuestaResponse.Valoraciones.Where(a => a.PreguntaId == pregId).ToList();
                    }
                    if (bandIncluirNo)
                    {
                        AgregarSeleccionadas(resultadoSiNO);
                        PanelPregunta1IsVisible = true;
                        PanelPregunta2IsVisible = false;
                        // The heading shows the group's name instead of a single question's name.
                        NombrePregunta = EncuestaResponse.Preguntas[numPreg].NombreAgrupacionPregunta;
                        Imagen = EncuestaResponse.Preguntas[numPreg].Imagen;
                        int agrupacionId = EncuestaResponse.Preguntas[numPreg].AgrupacionPreguntaId;
                        var preguntas = EncuestaResponse.Preguntas.Where(p => p.AgrupacionPreguntaId == agrupacionId).ToList();
                        List<Valoracion> valores = new List<Valoracion>();
                        // Builds one checkbox entry per question of the group, reusing the
                        // PreguntaId as ValoracionId. Case "3" of AgregarSeleccionadas maps these
                        // entries back to real SI/NO options through PreguntaId.
                        foreach (Pregunta pregunta in preguntas)
                        {
                            valores.Add(new Valoracion()
                            {
                                ValoracionId = pregunta.PreguntaId,
                                PreguntaId = pregunta.PreguntaId,
                                Nombre = pregunta.Nombre,
                                Selected = false
                            });
                        }
                        Valoraciones = valores;
                    }
                }
                else
                {
                    // At the end, the incoming code is replaced by "3" so the last step is always
                    // recorded as a symptom-group answer, whatever button was pressed.
                    resultadoSiNO = "3";
                    AgregarSeleccionadas(resultadoSiNO);
                    ValidarFinEncuesta();
                }
            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        private void RespuestaSI()
        {

        }

        private void RespuestaNO()
        {

        }

        /// <summary>
        /// Copies the collected answers into a request with the user's ids from AppSettings, posts
        /// it and picks the result panel from the returned Peso. With no collected answers, nothing
        /// is sent and the panels stay unchanged.
        /// </summary>
        async private void GuardarEncuesta(int encuestaId)
        {
            try
            {
                List<PreguntaValoracion> preguntasValoracionEnviar = new List<PreguntaValoracion>();
                if (PreguntasValoracionSeleccionadas.Count > 0)
                {
                    foreach (PreguntaValoracion pv in PreguntasValoracionSeleccionadas)
                    {
                        preguntasValoracionEnviar.Add(pv);
                    }
                    EncuestaRequest encuestaRequest = new EncuestaRequest()
                    {
                        EncuestaId = encuestaId,
                        UsuarioEmpresaAplicacionRolId = AppSettings.UsuarioEmpresaAplicacionRolId,
                        PersonaId = AppSettings.PersonaId,
                        UsuarioId = AppSettings.UsuarioId,
                        ListaPreguntaValoracion = preguntasValoracionEnviar
                    };
                    if (!UtilCrossPlataform.VerificarConexion())
                    {
                        await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                        return;
                    }
                    // If the response is null, the Peso read below throws and the catch shows the
                    // exception message.
                    EncuestaResponse encuestaResponse = await requestService.PostAsync<EncuestaRequest, EncuestaResponse>(urlEncuestaGuardar, encuestaRequest, AppSettings.Token);
                    Titulo = "DIAGNÓSTICO";
                    PanelResultado = true;
                    PanelPregunta1IsVisible = false;
                    PanelPregunta2IsVisible = false;
                    // The three ranges do not overlap, so exactly one panel is set for any finite
                    // Peso. For example, 1.5 shows PanelNegativo, 2.0 shows PanelPositivoPotencial
                    // and 3.5 shows PanelPositivoCorona.
                    if (encuestaResponse.Peso <= 1.5)
                    {
                        PanelPositivoPotencial = false;
                        PanelPositivoCorona = false;
                        PanelNegativo = true;
                        MensajeResultado = AppSettings.PacientePrimerNombre + ", según la información proporcionada, al momento no eres un Caso Sospechoso de Infección por Coronavirus.";
                        // Only the negative outcome sets the second message. The other outcomes
                        // leave it as it was.
                        MensajeResultadoDos = "Te recomendamos que revises las medidas preventivas publicadas en la página ";
                    }
                    if (encuestaResponse.Peso > 1.5 && encuestaResponse.Peso <= 3)
                    {
                        PanelPositivoPotencial = true;
                        PanelPositivoCorona = false;
                        PanelNegativo = false;
                        MensajeResultado = AppSettings.PacientePrimerNombre + ", según la información proporcionada, al momento eres un Caso Sospechoso de Infección por Coronavirus. En las próximas horas, un representante del Ministerio de Salud Pública se contactará contigo para continuar con la evaluación mediante Telemedicina, o a su vez, te puedes contactar directamente al 171.";
                    }

                    if (encuestaResponse.Peso > 3)
                    {
                        PanelPositivoPotencial = false;
                        PanelPositivoCorona = true;
                        PanelNegativo = false;
                        MensajeResultado = AppSettings.PacientePrimerNombre + ", según la información proporcionada, al momento eres un Caso Sospechoso de Infección por Coronavirus. En las próximas horas, un representante del Ministerio de Salud Pública se contactará contigo para continuar con la evaluación mediante Telemedicina, o a su vez, te puedes contactar directamente al 171.";
                    }

                }


            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// Leaves the welcome panel for the list panel. The first question's data must already have
        /// been loaded by CargarEncuestaPorId.
        /// </summary>
        private void IrAPreguntas()
        {
            try
            {
                Titulo = "SÍNTOMAS";
                PanelInicialIsVisible = false;
                PanelPregunta1IsVisible = true;
            }
            catch (Exception ex)
            {
                dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }

        /// <summary>
        /// GuardarEncuesta is async void, so this catch only covers the call's synchronous start.
        /// Errors after its first await are reported by GuardarEncuesta's own catch.
        /// </summary>
        async private void ValidarFinEncuesta()
        {
            try
            {
                GuardarEncuesta(AppSettings.PrimeraEncuestaId);
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }
    }
}
