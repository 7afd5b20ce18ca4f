// Stands in for the app's servers (agenda, security and geo-tracking web APIs, and the maps web API) on this machine.
// Seed loader: the entities held in memory and their first values, read at start from seed.json beside the program.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AgendaApi;

public class Distrito { public int DistritoId { get; set; } public string Nombre { get; set; } public string Zona { get; set; } public string Provincia { get; set; } public string Ciudad { get; set; } }

public class Establecimiento { public long EstablecimientoId { get; set; } public string Nombre { get; set; } public string RazonSocial { get; set; } public int DistritoId { get; set; } public double Latitud { get; set; } public double Longitud { get; set; } }

public class Servicio
{
    public short ServicioId { get; set; }
    public string Nombre { get; set; }
    /// <summary>2 = first level (offered when a doctor books for a patient).</summary>
    public int TipoServicioId { get; set; }
    public string Mensaje { get; set; }
    public string MensajeGuardadoCita { get; set; }
    /// <summary>Only for the parent group (ServicioId 0): its sub-services.</summary>
    public List<short> Secundarios { get; set; } = new();
}

public class Motivo { public short CitaMotivoId { get; set; } public short ServicioId { get; set; } public string Nombre { get; set; } public string Descripcion { get; set; } }

public class MotivoReferencia { public short CitaMotivoId { get; set; } public byte CitaPrioridadId { get; set; } public string Nombre { get; set; } }

public class Persona
{
    public long PersonaId { get; set; }
    public string Identificacion { get; set; }
    public string PrimerNombre { get; set; }
    public string SegundoNombre { get; set; }
    public string PrimerApellido { get; set; }
    public string SegundoApellido { get; set; }
    public DateTime FechaNacimiento { get; set; }
    public string Sexo { get; set; }
    public int SexoId { get; set; }
    public string EstadoCivil { get; set; }
    public string Nacionalidad { get; set; }
    public string Email { get; set; }
    public string Telefono { get; set; }
    public string Calle { get; set; }
    public string Interseccion { get; set; }
    public string Ciudad { get; set; }
    public double Latitud { get; set; }
    public double Longitud { get; set; }
    public long EstablecimientoId { get; set; }
    public bool GrupoVulnerable { get; set; }
    public string NombreCompleto => string.Join(" ", new[] { PrimerNombre, SegundoNombre, PrimerApellido, SegundoApellido }.Where(x => !string.IsNullOrEmpty(x)));
}

public class MiembroNucleo { public long PersonaId { get; set; } public string RelacionFamiliar { get; set; } }

public class Usuario
{
    public long UsuarioId { get; set; }
    public long PersonaId { get; set; }
    public string Contrasena { get; set; }
    /// <summary>0 = no role, 23 doctor, 63 referral scheduler, other = patient.</summary>
    public int RolId { get; set; }
    public long UsuarioEmpresaAplicacionRolId { get; set; }
    /// <summary>Doctors only: their consultorio.</summary>
    public int ConsultorioId { get; set; }
    /// <summary>Household members besides the user himself.</summary>
    public List<MiembroNucleo> Nucleo { get; set; } = new();
}

public class Consultorio { public int ConsultorioId { get; set; } public string Nombre { get; set; } public long EstablecimientoId { get; set; } public short ServicioId { get; set; } public string Medico { get; set; } }

public class Horario
{
    public int HorarioAtencionId { get; set; }
    public int ConsultorioId { get; set; }
    public int HorarioAtencionTipoId { get; set; }
    /// <summary>HABITUAL, OVERBOOKING, DOMICILIARIA or CASOS ESPECIALES.</summary>
    public string HorarioAtencionTipo { get; set; }
    /// <summary>LUNES .. DOMINGO, upper case without accents.</summary>
    public List<string> Dias { get; set; } = new();
    public TimeSpan Inicio { get; set; }
    public TimeSpan Fin { get; set; }
    public TimeSpan DescansoInicio { get; set; }
    public TimeSpan DescansoFin { get; set; }
    public short Duracion { get; set; }
    public int CitaTipoEntregaId { get; set; }
    public byte CitaPrioridadId { get; set; }
    /// <summary>Offered only on the doctors' channels (7, 8), not to patients (3).</summary>
    public bool SoloMedico { get; set; }
    /// <summary>Days from today when it became active (negative = past).</summary>
    public int ActivacionDias { get; set; }
    /// <summary>Days from today when it stops, null = open.</summary>
    public int? BloqueoDias { get; set; }
}

public class Bloqueo
{
    public long HorarioNoAtencionId { get; set; }
    public int ConsultorioId { get; set; }
    public long UsuarioId { get; set; }
    public DateTime FechaInicio { get; set; }
    public DateTime FechaFin { get; set; }
    public TimeSpan HoraInicio { get; set; }
    public TimeSpan HoraFin { get; set; }
    public string Descripcion { get; set; }
    /// <summary>Seed only: days from today (FechaInicio/FechaFin are computed from them).</summary>
    public int DesdeDias { get; set; }
    public int HastaDias { get; set; }
}

public class Cita
{
    public long CitaId { get; set; }
    public long PacienteId { get; set; }
    public int ConsultorioId { get; set; }
    public short ServicioId { get; set; }
    public short CitaMotivoId { get; set; }
    public DateTime FechaHora { get; set; }
    public DateTime FechaRegistro { get; set; }
    public short Duracion { get; set; }
    public int CitaTipoEntregaId { get; set; } = 1;
    public int HorarioAtencionId { get; set; }
    public string Estado { get; set; }
    public bool EsMotivoValido { get; set; } = true;
    public string MensajeMotivoNoValido { get; set; }
    public long CitaPadreId { get; set; }
    public int CanalId { get; set; }
    public string Comentario { get; set; }
    /// <summary>Seed only: days from today (moved to the nearest day its consultorio attends) and the hour.</summary>
    public int Dias { get; set; }
    public string Hora { get; set; }
}

public class Opcion { public int ValoracionId { get; set; } public string Nombre { get; set; } public string Descripcion { get; set; } public double Peso { get; set; } }

public class Pregunta
{
    public int PreguntaId { get; set; }
    public string Nombre { get; set; }
    public string Descripcion { get; set; }
    public string Imagen { get; set; }
    public int AgrupacionPreguntaId { get; set; }
    public string NombreAgrupacionPregunta { get; set; }
    public List<Opcion> Opciones { get; set; } = new();
}

public class Encuesta { public int EncuestaId { get; set; } public List<Pregunta> Preguntas { get; set; } = new(); }

public class RegistroCivil
{
    public string Identificacion { get; set; }
    public string PrimerNombre { get; set; }
    public string SegundoNombre { get; set; }
    public string PrimerApellido { get; set; }
    public string SegundoApellido { get; set; }
    public DateTime FechaNacimiento { get; set; }
    public string Sexo { get; set; }
    public int SexoId { get; set; }
    public string EstadoCivil { get; set; }
    public string Nacionalidad { get; set; }
    public bool GrupoVulnerable { get; set; }
    /// <summary>Vulnerable but refused for registration (Codigo 99).</summary>
    public bool Rechazado { get; set; }
}

public class Lugar { public string PlaceId { get; set; } public string Nombre { get; set; } public string Calle { get; set; } public string Ciudad { get; set; } public string Provincia { get; set; } public string Pais { get; set; } public double Latitud { get; set; } public double Longitud { get; set; } }

public class Semilla
{
    public int DiasDisponibilidad { get; set; } = 30;
    public List<Distrito> Distritos { get; set; } = new();
    public List<Establecimiento> Establecimientos { get; set; } = new();
    public List<Servicio> Servicios { get; set; } = new();
    public List<Motivo> Motivos { get; set; } = new();
    public List<MotivoReferencia> MotivosReferencia { get; set; } = new();
    public List<Persona> Personas { get; set; } = new();
    public List<Usuario> Usuarios { get; set; } = new();
    public List<Consultorio> Consultorios { get; set; } = new();
    public List<Horario> Horarios { get; set; } = new();
    public List<Bloqueo> Bloqueos { get; set; } = new();
    public List<Cita> Citas { get; set; } = new();
    public List<Encuesta> Encuestas { get; set; } = new();
    public List<RegistroCivil> RegistroCivil { get; set; } = new();
    public List<Lugar> Lugares { get; set; } = new();

    public static Semilla Cargar(string ruta = null)
    {
        ruta ??= Path.Combine(AppContext.BaseDirectory, "seed.json");
        return JsonSerializer.Deserialize<Semilla>(File.ReadAllText(ruta), Json.Opciones);
    }
}

/// <summary>JSON as both sides expect it: keys read case-insensitively, numbers also from strings,
/// reply keys as named here, DateTime written without offset.</summary>
public static class Json
{
    public static readonly JsonSerializerOptions Opciones = Configurar(new JsonSerializerOptions());

    public static JsonSerializerOptions Configurar(JsonSerializerOptions o)
    {
        o.PropertyNameCaseInsensitive = true;
        o.PropertyNamingPolicy = null;
        o.NumberHandling = JsonNumberHandling.AllowReadingFromString | JsonNumberHandling.AllowNamedFloatingPointLiterals;
        o.ReadCommentHandling = JsonCommentHandling.Skip;
        o.AllowTrailingCommas = true;
        o.Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
        o.Converters.Add(new FechaConverter());
        o.Converters.Add(new HoraConverter());
        return o;
    }

    /// <summary>Reads any ISO-like date (an offset is dropped, the clock time kept); writes yyyy-MM-ddTHH:mm:ss.</summary>
    private class FechaConverter : JsonConverter<DateTime>
    {
        public override DateTime Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o)
        {
            var s = r.GetString();
            if (string.IsNullOrWhiteSpace(s)) return default;
            if (DateTimeOffset.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out var dto) && HasOffset(s)) return dto.DateTime;
            return Fechas.Leer(s) ?? throw new JsonException("Fecha no válida: " + s);
        }

        private static bool HasOffset(string s) => s.EndsWith("Z") || System.Text.RegularExpressions.Regex.IsMatch(s, @"T.*[+-]\d\d:?\d\d$");

        public override void Write(Utf8JsonWriter w, DateTime v, JsonSerializerOptions o) => w.WriteStringValue(v.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
    }

    private class HoraConverter : JsonConverter<TimeSpan>
    {
        public override TimeSpan Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o) => Fechas.LeerHora(r.GetString()) ?? default;
        public override void Write(Utf8JsonWriter w, TimeSpan v, JsonSerializerOptions o) => w.WriteStringValue(v.ToString(@"hh\:mm"));
    }
}

public static class Fechas
{
    private static readonly string[] Formatos =
    {
        "yyyy-M-d", "yyyy-M-d H:mm", "yyyy-M-d H:mm:ss", "yyyy-M-d'T'H:mm:ss", "yyyy-M-d'T'H:mm:ss.FFFFFFF",
        "yyyy/M/d", "yyyy/M/d H:mm", "yyyy/M/d H:mm:ss", "d/M/yyyy", "d/M/yyyy H:mm", "d/M/yyyy H:mm:ss"
    };

    public static DateTime? Leer(string s)
    {
        if (string.IsNullOrWhiteSpace(s)) return null;
        s = s.Trim();
        if (DateTime.TryParseExact(s, Formatos, CultureInfo.InvariantCulture, DateTimeStyles.AllowWhiteSpaces, out var d)) return d;
        if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
        return null;
    }

    public static TimeSpan? LeerHora(string s)
    {
        if (string.IsNullOrWhiteSpace(s)) return null;
        if (TimeSpan.TryParse(s.Trim(), CultureInfo.InvariantCulture, out var t)) return t;
        var d = Leer("2000-01-01 " + s.Trim());
        return d?.TimeOfDay;
    }

    private static readonly string[] NombresDias = { "DOMINGO", "LUNES", "MARTES", "MIERCOLES", "JUEVES", "VIERNES", "SABADO" };

    public static string Dia(DateTime d) => NombresDias[(int)d.DayOfWeek];
}
