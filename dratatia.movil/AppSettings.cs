/*
 * Keeps the app's settings and session values in the platform preference store provided by
 * Xamarin.Essentials Preferences, so they survive app restarts. Each property uses its own name as
 * the storage key. Its getter returns the stored value, or a compiled-in default when nothing has
 * been stored. Its setter writes straight through, and there is no in-memory caching. A pair of
 * generic helpers stores whole objects as JSON, keyed by type name. RemoveData wipes the store, so
 * afterwards every property reads its default again.
 */
using Newtonsoft.Json;
using dratatia.movil.Models;
using Xamarin.Essentials;

namespace dratatia.movil
{
    /// <summary>
    /// Holds no per-instance state. Apart from the static fields in the defaults region, all values
    /// live in Preferences, so any code that reads a property sees whatever was last written by any
    /// caller.
    /// </summary>
    public static class AppSettings
    {
        #region Valores por Defecto
        /// <summary>
        /// These three URLs are mutable public static fields, not constants. A getter reads them
        /// only when no value is stored under its key, so assigning one of them changes results
        /// only for keys that have never been set or were cleared.
        /// </summary>
        public static string DefaultBaseURL = "https://www.agenda.example/movilagenda2/api/";
        public static string DefaultAuthenticationEndPoint = "https://seguridad.agenda.example/WebApiSeguridad/api/";
        public static string DefaultGeoSeguimiento = "https://geotracking.agenda.example:8091/WebApiGeo/api/";
        /// <summary>
        /// A single comma-separated string that is returned unparsed by FallbackMapsLocation.
        /// </summary>
        public const string DefaultFallbackMapsLocation = "-1.70, -78.71";
        /// <summary>
        /// The token [NombreServicio] is left as literal text. Nothing in this class replaces it.
        /// </summary>
        public const string DefaultMensajeServicioCalificacion = "El servicio de [NombreServicio] es para aquellas personas que solicitan acceder a calificación de discapacidad, para lo cual deberá contar con todos los documentos y certificaciones de los especialistas. Por favor selecciona Sí, si deseas continuar o No, si no deseas continuar";
        public const string DefaultMensajeMotivoCalificacion = "¿Posee documento de identificación (documento habilitante de PCD/pasaporte), formulario de solicitud de recalificación, informe médico calificador, exámenes complementarios otorgados por la Red Pública de Salud (con vigencia de hasta un año)?";
        public const string DefaultMensajeInfoCalificacion = "Recuerde: para avanzar con el proceso de Calificación o Re-Calificación, no olvide que debe tomar un turno tanto para Valoración Médica como para Valoración Psicológica. Para Ayudas Técnicas usted debe estar acreditado como persona con discapacidad, no olvide llevar su documento de identidad.";
        public const string DefaultMensajeError = "Disculpa nuestro sistema se está actualizando, por el momento no puedo ayudarte, por favor inténtalo más tarde.";
        /// <summary>
        /// Service identifiers joined with '|'. Splitting on '|' gives "30", "31", "32".
        /// </summary>
        public const string ServicioCalificacion = "30|31|32";
        public const int servicioDiscapacidad = 0;
        /// <summary>
        /// Entries are separated by '|', and each entry is an identifier and a label separated by
        /// ','. For example, "30, Valoración Médica" splits to "30" and " Valoración Médica", so
        /// callers must trim the label if the spacing matters.
        /// </summary>
        public const string MensajeServicioCalificacion = "30, Valoración Médica|31,Valoración Psicológica";
        public const string MensajeGuardadoCalificacion = "Recuerde: En caso de NO tener una cita ya agendada para [NombreServicio], es un requisito contar también con el agendamiento de una cita en este servicio y en este mismo Establecimiento de Salud";
        /// <summary>
        /// A single shared instance. It is exposed by reference through
        /// CitaMotivoIdRevDocsCalificacion, so a caller that mutates the returned object changes it
        /// for every later reader.
        /// </summary>
        static MotivosResponse DefaultCitaMotivoIdRevDocsCalificacion = new MotivosResponse
        {
            CitaMotivoId = 107,
            Nombre = "REVISIÓN DE DOCUMENTOS",
            Descripcion = string.Empty
        };
        /// <summary>
        /// These private constants are reachable only as the fallback values of the matching
        /// properties below.
        /// </summary>
        const long DefaultUserId = 0;
        const int DefaultCanal = 3;
        const int DefaultCanalMedico = 7;
        const int DefaultCanalMedicoAgendador = 8;
        const int DefaultEmpAppId = 29;
        const int DefaultRolMedico = 23;
        const int DefaultRolMedicoAgendadorReferencia = 63;
        const int DefaultUsuarioEmpresaAplicacionRolId = 17548;
        const int DefaultPrimeraEncuestaId = 6;
        const int DefaultUltimaEncuestaId = 6;
        const string DefaultMSPNumero = "171";
        const string DefaultBRILALINNumero = "171";
        public static string DefaultGoogleMapsURL = "https://maps.googleapis.com/maps/api/";
        const string DefaultNumeroEmergencia = "911";
        const int DefaultMinutosIntervaloTracking = 10;
        const int DefaultTipoDireccionId = 13;
        #endregion
        #region Props

        #region Configuraciones
        public static string BaseURL
        {
            // Getter pattern used throughout: nameof(BaseURL) yields the key "BaseURL". Renaming
            // the property therefore changes the key, and a value saved under the old name is no
            // longer found, so the default is returned.
            get => Preferences.Get(nameof(BaseURL), DefaultBaseURL);
            set => Preferences.Set(nameof(BaseURL), value);
        }

        public static string AuthenticationEndPoint
        {
            get => Preferences.Get(nameof(AuthenticationEndPoint), DefaultAuthenticationEndPoint);
            set => Preferences.Set(nameof(AuthenticationEndPoint), value);
        }

        public static string GeoSeguimiento
        {
            get => Preferences.Get(nameof(GeoSeguimiento), DefaultGeoSeguimiento);
            set => Preferences.Set(nameof(GeoSeguimiento), value);
        }

        public static string Token
        {
            get => Preferences.Get(nameof(Token), string.Empty);
            set => Preferences.Set(nameof(Token), value);
        }

        public static int Canal
        {
            get => Preferences.Get(nameof(Canal), DefaultCanal);
            set => Preferences.Set(nameof(Canal), value);
        }

        public static int CanalMedico
        {
            get => Preferences.Get(nameof(CanalMedico), DefaultCanalMedico);
            set => Preferences.Set(nameof(CanalMedico), value);
        }

        public static int CanalMedicoAgendador
        {
            get => Preferences.Get(nameof(CanalMedicoAgendador), DefaultCanalMedicoAgendador);
            set => Preferences.Set(nameof(CanalMedicoAgendador), value);
        }

        public static int EmpAppId
        {
            get => Preferences.Get(nameof(EmpAppId), DefaultEmpAppId);
            set => Preferences.Set(nameof(EmpAppId), value);
        }

        public static int UsuarioEmpresaAplicacionRolId
        {
            get => Preferences.Get(nameof(UsuarioEmpresaAplicacionRolId), DefaultUsuarioEmpresaAplicacionRolId);
            set => Preferences.Set(nameof(UsuarioEmpresaAplicacionRolId), value);
        }

        public static long UsuarioEmpresaAplicacionRolIdUnico
        {
            // Preferences.Get picks its overload from the type of the default. Convert.ToInt64(0)
            // forces the long overload, which matches the long written by the setter. A bare 0
            // would select the int overload instead.
            get => Preferences.Get(nameof(UsuarioEmpresaAplicacionRolIdUnico), System.Convert.ToInt64(0));
            set => Preferences.Set(nameof(UsuarioEmpresaAplicacionRolIdUnico), value);
        }


        public static int PrimeraEncuestaId
        {
            get => Preferences.Get(nameof(PrimeraEncuestaId), DefaultPrimeraEncuestaId);
            set => Preferences.Set(nameof(PrimeraEncuestaId), value);
        }

        public static int UltimaEncuestaId
        {
            get => Preferences.Get(nameof(UltimaEncuestaId), DefaultUltimaEncuestaId);
            set => Preferences.Set(nameof(UltimaEncuestaId), value);
        }

        public static string MSPNumero
        {
            get => Preferences.Get(nameof(MSPNumero), DefaultMSPNumero);
            set => Preferences.Set(nameof(MSPNumero), value);
        }

        public static string BRILALINNumero
        {
            get => Preferences.Get(nameof(BRILALINNumero), DefaultBRILALINNumero);
            set => Preferences.Set(nameof(BRILALINNumero), value);
        }

        /// <summary>
        /// Dirección base de la API web de Google Maps, terminada en "maps/api/".
        /// </summary>
        public static string GoogleMapsURL
        {
            get => Preferences.Get(nameof(GoogleMapsURL), DefaultGoogleMapsURL);
            set => Preferences.Set(nameof(GoogleMapsURL), value);
        }

        /// <summary>
        /// Clave de la API web de Google Maps; vacía hasta que se configure.
        /// </summary>
        public static string GoogleMapsApiKey
        {
            get => Preferences.Get(nameof(GoogleMapsApiKey), string.Empty);
            set => Preferences.Set(nameof(GoogleMapsApiKey), value);
        }

        public static string NumeroEmergencia
        {
            get => Preferences.Get(nameof(NumeroEmergencia), DefaultNumeroEmergencia);
            set => Preferences.Set(nameof(NumeroEmergencia), value);
        }

        public static string NumeroMarcado
        {
            // Empty until some caller stores a number, and empty again after RemoveData.
            get => Preferences.Get(nameof(NumeroMarcado), string.Empty);
            set => Preferences.Set(nameof(NumeroMarcado), value);
        }
		#endregion

        #region Configuraciones Usuario
        public static long UsuarioId
        {
            // DefaultUserId is a long constant, so the long overload is chosen here without a
            // conversion.
            get => Preferences.Get(nameof(UsuarioId), DefaultUserId);
            set => Preferences.Set(nameof(UsuarioId), value);
        }

        public static long UsuarioEmpresaAplicacionId
        {
            get => Preferences.Get(nameof(UsuarioEmpresaAplicacionId), System.Convert.ToInt64(0));
            set => Preferences.Set(nameof(UsuarioEmpresaAplicacionId), value);
        }

        public static int RolId
        {
            // RolId is an int, so a plain 0 default selects the int overload, consistent with the
            // int setter.
            get => Preferences.Get(nameof(RolId), 0);
            set => Preferences.Set(nameof(RolId), value);
        }

        public static long PersonaId
        {
            get => Preferences.Get(nameof(PersonaId), System.Convert.ToInt64(0));
            set => Preferences.Set(nameof(PersonaId), value);
        }

        public static string Persona
        {
            get => Preferences.Get(nameof(Persona), string.Empty);
            set => Preferences.Set(nameof(Persona), value);
        }

        public static long PacienteId
        {
            get => Preferences.Get(nameof(PacienteId), System.Convert.ToInt64(0));
            set => Preferences.Set(nameof(PacienteId), value);
        }

        public static string Paciente
        {
            get => Preferences.Get(nameof(Paciente), string.Empty);
            set => Preferences.Set(nameof(Paciente), value);
        }

        public static string PacientePrimerNombre
        {
            get => Preferences.Get(nameof(PacientePrimerNombre), string.Empty);
            set => Preferences.Set(nameof(PacientePrimerNombre), value);
        }

        public static long EstablecimientoId
        {
            get => Preferences.Get(nameof(EstablecimientoId), System.Convert.ToInt64(0));
            set => Preferences.Set(nameof(EstablecimientoId), value);
        }

        public static string Establecimiento
        {
            get => Preferences.Get(nameof(Establecimiento), string.Empty);
            set => Preferences.Set(nameof(Establecimiento), value);
        }

        public static bool EsReAgendamiento
        {
            // Like the other flags in this region, this reads false when unset or after
            // RemoveData.
            get => Preferences.Get(nameof(EsReAgendamiento), false);
            set => Preferences.Set(nameof(EsReAgendamiento), value);
        }

        public static bool EsRegistroUsuario
        {
            get => Preferences.Get(nameof(EsRegistroUsuario), false);
            set => Preferences.Set(nameof(EsRegistroUsuario), value);
        }

        public static bool EsLogin
        {
            get => Preferences.Get(nameof(EsLogin), false);
            set => Preferences.Set(nameof(EsLogin), value);
        }

        public static int RolMedico
        {
            get => Preferences.Get(nameof(RolMedico), DefaultRolMedico);
            set => Preferences.Set(nameof(RolMedico), value);
        }

        public static int RolMedicoAgendadorReferencia
        {
            get => Preferences.Get(nameof(RolMedicoAgendadorReferencia), DefaultRolMedicoAgendadorReferencia);
            set => Preferences.Set(nameof(RolMedicoAgendadorReferencia), value);
        }

        public static bool IsFingerPrint
        {
            get => Preferences.Get(nameof(IsFingerPrint), false);
            set => Preferences.Set(nameof(IsFingerPrint), value);
        }

        public static string CoordenadasUsuarioEdicion
        {
            get => Preferences.Get(nameof(CoordenadasUsuarioEdicion), string.Empty);
            set => Preferences.Set(nameof(CoordenadasUsuarioEdicion), value);
        }

        public static int TipoDireccionId
        {
            get => Preferences.Get(nameof(TipoDireccionId), DefaultTipoDireccionId);
            set => Preferences.Set(nameof(TipoDireccionId), value);
        }
        #endregion

        #region Configuraciones Calificacion
        /// <summary>
        /// Read-only and never persisted. It always returns the static instance above, is
        /// unaffected by RemoveData, and has no setter to override it at runtime.
        /// </summary>
        public static MotivosResponse CitaMotivoIdRevDocsCalificacion => DefaultCitaMotivoIdRevDocsCalificacion;

        #endregion

        #region Configuraciones Geolocalizacion
        public static bool EsServicioIniciado
        {
            get => Preferences.Get(nameof(EsServicioIniciado), false);
            set => Preferences.Set(nameof(EsServicioIniciado), value);
        }

        public static int MinutosIntervaloTracking
        {
            // Interval in minutes, 10 unless overridden. Nothing in this class checks that it is
            // positive.
            get => Preferences.Get(nameof(MinutosIntervaloTracking), DefaultMinutosIntervaloTracking);
            set => Preferences.Set(nameof(MinutosIntervaloTracking), value);
        }
        #endregion
        #endregion

        #region Obtencion de modelos

        /// <summary>
        /// Reads a JSON object saved by SetModelo. The key is typeof(T).ToString(), the full type
        /// name such as "dratatia.movil.Models.MotivosResponse".
        /// </summary>
        public static T GetModelo<T>()
        {
            var json = Preferences.Get(typeof(T).ToString(), null);

            // A missing key returns default(T) without touching the deserializer: null for
            // reference types, zero or false for value types.
            return json == null ? default : JsonConvert.DeserializeObject<T>(json);
        }

        /// <summary>
        /// The key comes from value.ToString(). When the type does not override ToString, that is
        /// its full runtime type name, which matches what GetModelo&lt;T&gt; looks up when T is
        /// that exact type.
        /// </summary>
        public static void SetModelo(object value)
        {
            // Example: saving a MotivosResponse here and reading it back with
            // GetModelo<MotivosResponse>() uses the same key. If the runtime type differs from T,
            // or ToString is overridden, the keys differ and GetModelo returns default. A null
            // value throws on the ToString call.
            Preferences.Set(value.ToString(), JsonConvert.SerializeObject(value));
        }
        #endregion

        #region PlacesAutoCompleteEntry

        public static string FallbackMapsLocation
        {
            get => Preferences.Get(nameof(FallbackMapsLocation), DefaultFallbackMapsLocation);
            set => Preferences.Set(nameof(FallbackMapsLocation), value);
        }
        #endregion

        #region Mensajes

        public static string MensajeServicioProceso
        {
            // Falls back to DefaultMensajeInfoCalificacion, the reminder about booking both
            // medical and psychological assessments.
            get => Preferences.Get(nameof(MensajeServicioProceso), DefaultMensajeInfoCalificacion);
            set => Preferences.Set(nameof(MensajeServicioProceso), value);
        }

        public static string MensajeMotivoCalificacion
        {
            get => Preferences.Get(nameof(MensajeMotivoCalificacion), DefaultMensajeMotivoCalificacion);
            set => Preferences.Set(nameof(MensajeMotivoCalificacion), value);
        }

        public static string MensajeErrorGenerico
        {
            get => Preferences.Get(nameof(MensajeErrorGenerico), DefaultMensajeError);
            set => Preferences.Set(nameof(MensajeErrorGenerico), value);
        }
		#endregion

		#region Limpiar Configuraciones

        /// <summary>
        /// Logs out everything at once: the token, user, patient and establishment ids, the flags,
        /// any overridden endpoints or messages, and every model saved by SetModelo.
        /// </summary>
        public static void RemoveData()
        {
            // Clears the whole preference store, not just keys defined here, so anything else in
            // the app that writes to the same store is erased too. The static fields in the
            // defaults region keep their current in-memory values, so getters fall back to those,
            // including any URL reassigned at runtime.
            Preferences.Clear();
        }
		#endregion
	}
}
