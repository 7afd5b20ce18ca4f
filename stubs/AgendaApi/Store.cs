// Stands in for the app's servers (agenda, security and geo-tracking web APIs, and the maps web API) on this machine.
// The data store: everything in memory, seeded from seed.json, and the rules the calls keep
// (sign-in, free slots, booking, rescheduling, cancelling, marking, blocks, survey, registration).
using System.Globalization;
using System.Text;

namespace AgendaApi;

#region Request bodies (keys read case-insensitively; camelCase and PascalCase both map)
/// <summary>
/// Holds the agenda's data in memory and answers each call from it: the request classes take the
/// bound JSON bodies, the records keep what calls add (survey answers, home-visit requests,
/// isolation addresses, sent mails), and Store reads and changes the seeded lists. The constructor
/// turns each seeded day offset into a real date on a day the consultorio attends, and starts the
/// cita, person, user and block counters from the largest seeded ids. Free slots are never stored:
/// they are built per day from each active schedule, stepping from its start by its duration and
/// skipping the rest period. A slot counts as free only when it lies in the future, no live cita
/// holds it and no block covers it, so booking, rescheduling, cancelling and marking change what
/// the slot queries return next. The security, person, cita, schedule and survey calls run under
/// one shared lock; the maps lookups and the public id lookups read without it.
/// </summary>
public class TokenRequest { public string UserName { get; set; } public string Password { get; set; } public int EmpAppId { get; set; } public string PlayerId { get; set; } }
public class NotificacionRequest { public string Documento { get; set; } public string TipoNotificacion { get; set; } public string EmpresaAplicacionId { get; set; } }
public class RegistroUsuarioRequest
{
    public string PrimerNombre { get; set; } public string SegundoNombre { get; set; } public string PrimerApellido { get; set; } public string SegundoApellido { get; set; }
    public DateTime FechaNacimientoDate { get; set; } public string EstadoCivil { get; set; } public string Contrasena { get; set; } public string Identificacion { get; set; }
    public string Telefono { get; set; } public string Email { get; set; } public string Latitud { get; set; } public string Longitud { get; set; }
    public string Ciudad { get; set; } public string Calle { get; set; } public string Nacionalidad { get; set; } public string Sexo { get; set; } public int SexoId { get; set; }
    public int EmpresaAplicacionId { get; set; } public bool AceptaCondEnvio { get; set; } public string Referencia { get; set; }
}
public class CambioContrasenaRequest { public long UsuarioId { get; set; } public string Usuario { get; set; } public string ContrasenaActual { get; set; } public string ContrasenaNueva { get; set; } }
public class RegistroCivilRequest { public string Cedula { get; set; } }
public class DatosBasicosRequest { public long PersonaId { get; set; } public string Telefono { get; set; } public string Email { get; set; } public string Direccion { get; set; } public double Latitud { get; set; } public double Longitud { get; set; } }
public class BusquedaRequest { public string Identificacion { get; set; } public long PersonaCitaId { get; set; } public int EstablecimientoSaludId { get; set; } public short ServicioId { get; set; } public int ConsultorioId { get; set; } public bool IncluirDirecciones { get; set; } public bool IncluirCitas { get; set; } public int EstadoCitaId { get; set; } }
public class ServicioRequest { public long PacienteId { get; set; } public long EstablecimientoSaludId { get; set; } public int TipoServicioId { get; set; } public long CitaId { get; set; } public int CitaTipoEntregaId { get; set; } public short ServicioId { get; set; } }
public class ServicioMotivoRequest { public short ServicioId { get; set; } public long PersonaId { get; set; } public int EstablecimientoSaludId { get; set; } }
public class EstablecimientoSaludRequest { public long PacienteId { get; set; } public int DistritoId { get; set; } public int ServicioId { get; set; } }
/// <summary>Both shapes of E21: HorarioDisponibleRequest and DisponibilidadRequest.</summary>
public class DisponibilidadRequest
{
    public long EstablecimientoSaludId { get; set; } public int ServicioId { get; set; } public long PacienteId { get; set; } public string Fecha { get; set; } public string Hora { get; set; }
    public int CanalId { get; set; } public short CitaMotivoId { get; set; } public byte CitaPrioridadId { get; set; } public short CitaTipoEntregaId { get; set; } public short HorarioAtencionTipoId { get; set; }
    public long CitaPadreId { get; set; } public int ConsultorioId { get; set; }
}
public class AgendaRequest { public int EstablecimientoSaludId { get; set; } public int ServicioId { get; set; } public int ConsultorioId { get; set; } public string FechaInicio { get; set; } public string FechaFin { get; set; } public int CanalId { get; set; } public int FiltroId { get; set; } public string ValorFiltro { get; set; } }
public class CitaRequest
{
    public int ConsultorioId { get; set; } public long PersonaId { get; set; } public long PacienteId { get; set; } public string FechaHora { get; set; } public short Duracion { get; set; }
    public byte CitaPrioridadId { get; set; } public short CitaTipoEntregaId { get; set; } public long HactesId { get; set; } public long CctejsId { get; set; } public short ServicioId { get; set; }
    public int EstablecimientoSaludId { get; set; } public long CitaId { get; set; } public int CitaMotivoId { get; set; } public long CitaPadreId { get; set; } public bool EsReagenda { get; set; }
    public int CanalId { get; set; } public int HorarioAtencionTipoId { get; set; } public long CitaFuturaId { get; set; } public bool EsMedico { get; set; } public bool MarcarCita { get; set; } public long UsuarioMedicoId { get; set; }
}
public class CancelarCitaRequest { public long CitaId { get; set; } }
public class CitaDomiciliariaRequest { public long PersonaId { get; set; } public int EstablecimientoSaludId { get; set; } public short ServicioId { get; set; } public int ConsultorioId { get; set; } public long PersonaCitaExistenteId { get; set; } public int CanalId { get; set; } }
public class CitaHistorialRequest { public long PacienteId { get; set; } public long PersonaId { get; set; } public long PersonaPacienteId { get; set; } public long UsuarioId { get; set; } public string FechaDesde { get; set; } public string FechaHasta { get; set; } public int CitaEstadoId { get; set; } public int ServicioId { get; set; } }
public class MarcacionCitaModel
{
    public int establecimientoSaludId { get; set; } public long citaId { get; set; } public int estadoMarcacionId { get; set; } public int aplicacionRolId { get; set; } public int rolId { get; set; }
    public int horarioAtencionTipoId { get; set; } public string comentario { get; set; } public long usuarioId { get; set; } public string mensaje { get; set; } public bool esMarcada { get; set; }
}
public class HorarioRequest { public long UsuarioId { get; set; } }
public class HorarioNoAtencionRequest { public long UsuarioId { get; set; } public string FechaInicio { get; set; } public string FechaFin { get; set; } }
public class BloqueoRequest
{
    public int EmpresaAplicacionId { get; set; } public int EstablecimientoSaludId { get; set; } public int ConsultorioId { get; set; } public long UsuarioId { get; set; } public int JerarquiaId { get; set; }
    public DateTime FechaInicio { get; set; } public DateTime FechaFin { get; set; } public string HoraInicio { get; set; } public string Horafin { get; set; } public string Descripcion { get; set; }
}
public class PreguntaValoracion { public int PreguntaId { get; set; } public int ValoracionId { get; set; } public string Nombre { get; set; } public string Descripcion { get; set; } }
public class EncuestaRequest { public int EncuestaId { get; set; } public List<PreguntaValoracion> ListadoPreguntaValoracion { get; set; } public long UsuarioEmpresaAplicacionRolId { get; set; } public long PersonaId { get; set; } public long UsuarioId { get; set; } }
public class UbicacionRequest { public long PersonaId { get; set; } public string Ciudad { get; set; } public string Calle { get; set; } public double Latitud { get; set; } public double Longitud { get; set; } public string Observacion { get; set; } }
public class DashboardRequest { public DateTime FechaInicio { get; set; } public DateTime FechaFin { get; set; } public int ConsultorioId { get; set; } }
#endregion

public record Turno(Consultorio Consultorio, Horario Horario, DateTime FechaHora);
public record RespuestaEncuesta(long PersonaId, long UsuarioId, int EncuestaId, List<PreguntaValoracion> Respuestas, double Peso, DateTime Fecha);
public record SolicitudEspecial(long Id, long PersonaId, int EstablecimientoSaludId, short ServicioId, int ConsultorioId, long PersonaCitaExistenteId, DateTime Fecha);
public record Aislamiento(long PersonaId, string Ciudad, string Calle, double Latitud, double Longitud, string Observacion, DateTime Fecha);
public record Correo(string Documento, string Email, string Tipo, DateTime Fecha);

public class Store
{
    public const string Asignada = "ASIGNADA", Cancelada = "CANCELADA", Reagendada = "REAGENDADA", Asistida = "ASISTIDA", NoAsistio = "NO ASISTIÓ";
    private static readonly Dictionary<string, int> EstadoIds = new() { [Asignada] = 1, [Cancelada] = 2, [Reagendada] = 3, [Asistida] = 4, [NoAsistio] = 5 };
    private static readonly string[] TiposEntrega = { "", "PRESENCIAL", "VIDEOLLAMADA", "DOMICILIARIA" };
    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    private readonly object _lock = new();
    private readonly Semilla _s;
    private long _seqCita, _seqPersona, _seqUsuario, _seqUear, _seqBloqueo, _seqSolicitud = 5000;

    public List<Persona> Personas => _s.Personas;
    public List<Usuario> Usuarios => _s.Usuarios;
    public List<Cita> Citas => _s.Citas;
    public List<Bloqueo> Bloqueos => _s.Bloqueos;
    public List<RespuestaEncuesta> Encuestas { get; } = new();
    public List<SolicitudEspecial> Solicitudes { get; } = new();
    public List<Aislamiento> Aislamientos { get; } = new();
    public List<Correo> Correos { get; } = new();

    public Store(Semilla s)
    {
        _s = s;
        var hoy = DateTime.Today;
        // Seed dates are relative to today, moved (away from today) to the nearest day the consultorio attends.
        foreach (var b in s.Bloqueos)
        {
            b.FechaInicio = DiaDeAtencion(b.ConsultorioId, 0, b.DesdeDias);
            b.FechaFin = b.FechaInicio.AddDays(b.HastaDias - b.DesdeDias);
        }
        foreach (var c in s.Citas)
        {
            c.FechaHora = DiaDeAtencion(c.ConsultorioId, c.HorarioAtencionId, c.Dias) + (Fechas.LeerHora(c.Hora) ?? TimeSpan.FromHours(8));
            var h = HorarioEn(c.ConsultorioId, c.FechaHora);
            c.HorarioAtencionId = h?.HorarioAtencionId ?? 0;
            if (c.Duracion == 0) c.Duracion = h?.Duracion ?? 20;
            if (h != null) c.CitaTipoEntregaId = h.CitaTipoEntregaId;
            if (c.ServicioId == 0) c.ServicioId = C(c.ConsultorioId).ServicioId;
            var registro = c.FechaHora.Date.AddDays(-7).AddHours(10);
            c.FechaRegistro = registro < DateTime.Now ? registro : DateTime.Now.AddHours(-1);
        }
        _seqCita = s.Citas.Select(c => c.CitaId).DefaultIfEmpty(1000).Max();
        _seqPersona = s.Personas.Select(p => p.PersonaId).DefaultIfEmpty(0).Max();
        _seqUsuario = s.Usuarios.Select(u => u.UsuarioId).DefaultIfEmpty(0).Max();
        _seqUear = s.Usuarios.Select(u => u.UsuarioEmpresaAplicacionRolId).DefaultIfEmpty(17548).Max();
        _seqBloqueo = s.Bloqueos.Select(b => b.HorarioNoAtencionId).DefaultIfEmpty(0).Max();
    }

    /// <summary>Today + dias, moved away from today to a day of the given schedule (or of a HABITUAL one).</summary>
    private DateTime DiaDeAtencion(int consultorioId, int horarioId, int dias)
    {
        var dia = DateTime.Today.AddDays(dias);
        var horarios = HorariosDe(consultorioId).Where(h => horarioId != 0 ? h.HorarioAtencionId == horarioId : h.HorarioAtencionTipo == "HABITUAL").ToList();
        for (int i = 0; i < 7 && horarios.Count > 0 && !horarios.Any(h => h.Dias.Contains(Fechas.Dia(dia))); i++) dia = dia.AddDays(dias < 0 ? -1 : 1);
        return dia;
    }

    #region Lookups
    public Persona P(long id) => _s.Personas.FirstOrDefault(p => p.PersonaId == id);
    public Persona PorCedula(string ced) => _s.Personas.FirstOrDefault(p => p.Identificacion == ced?.Trim());
    public Usuario U(long id) => _s.Usuarios.FirstOrDefault(u => u.UsuarioId == id);
    private Consultorio C(int id) => _s.Consultorios.FirstOrDefault(c => c.ConsultorioId == id);
    private Establecimiento E(long id) => _s.Establecimientos.FirstOrDefault(e => e.EstablecimientoId == id);
    private Servicio S(int id) => _s.Servicios.FirstOrDefault(x => x.ServicioId == id);
    private Distrito D(int id) => _s.Distritos.FirstOrDefault(d => d.DistritoId == id);
    private Motivo M(int id) => _s.Motivos.FirstOrDefault(m => m.CitaMotivoId == id);
    private Cita Ci(long id) => _s.Citas.FirstOrDefault(c => c.CitaId == id);
    private IEnumerable<Horario> HorariosDe(int consultorioId) => _s.Horarios.Where(h => h.ConsultorioId == consultorioId);
    private static bool Vigente(Cita c) => c.Estado != Cancelada && c.Estado != Reagendada;
    private static string Hm(DateTime d) => d.ToString("HH:mm", Inv);
    #endregion

    #region Slots
    private bool HorarioActivo(Horario h, DateTime dia) =>
        h.Dias.Contains(Fechas.Dia(dia)) && dia.Date >= DateTime.Today.AddDays(h.ActivacionDias) && (h.BloqueoDias == null || dia.Date < DateTime.Today.AddDays(h.BloqueoDias.Value));

    private IEnumerable<Turno> Turnos(Consultorio c, DateTime dia, Func<Horario, bool> filtro = null)
    {
        foreach (var h in HorariosDe(c.ConsultorioId).Where(h => HorarioActivo(h, dia) && (filtro == null || filtro(h))))
            for (var t = h.Inicio; t + TimeSpan.FromMinutes(h.Duracion) <= h.Fin; t += TimeSpan.FromMinutes(h.Duracion))
                if (!(t + TimeSpan.FromMinutes(h.Duracion) > h.DescansoInicio && t < h.DescansoFin))
                    yield return new Turno(c, h, dia.Date + t);
    }

    private Horario HorarioEn(int consultorioId, DateTime fh)
    {
        var c = C(consultorioId);
        return c == null ? null : Turnos(c, fh.Date).FirstOrDefault(t => t.FechaHora == fh)?.Horario;
    }

    private bool Ocupado(int consultorioId, DateTime fh) => _s.Citas.Any(c => c.ConsultorioId == consultorioId && c.FechaHora == fh && Vigente(c));

    private bool Bloqueado(int consultorioId, DateTime fh) => _s.Bloqueos.Any(b => b.ConsultorioId == consultorioId
        && fh.Date >= b.FechaInicio.Date && fh.Date <= b.FechaFin.Date && fh.TimeOfDay >= b.HoraInicio && fh.TimeOfDay < b.HoraFin);

    private bool Libre(Turno t) => t.FechaHora > DateTime.Now && !Ocupado(t.Consultorio.ConsultorioId, t.FechaHora) && !Bloqueado(t.Consultorio.ConsultorioId, t.FechaHora);

    /// <summary>Channel 3 (patients) sees only the schedules open to patients; 7 and 8 (doctors) see all.</summary>
    private static Func<Horario, bool> PorCanal(int canal, int tipoHorario = 0) => h => (canal == 3 || canal == 0 ? !h.SoloMedico : true) && (tipoHorario == 0 || h.HorarioAtencionTipoId == tipoHorario);

    private IEnumerable<Turno> Libres(long est, int svc, DateTime dia, Func<Horario, bool> filtro, int consultorioId = 0) =>
        _s.Consultorios.Where(c => c.EstablecimientoId == est && c.ServicioId == svc && (consultorioId == 0 || c.ConsultorioId == consultorioId))
            .SelectMany(c => Turnos(c, dia, filtro)).Where(Libre).OrderBy(t => t.FechaHora);

    private IEnumerable<DateTime> Horizonte() => Enumerable.Range(0, _s.DiasDisponibilidad + 1).Select(i => DateTime.Today.AddDays(i));
    #endregion

    #region Security API
    public Usuario Login(string usuario, string contrasena)
    {
        lock (_lock)
        {
            var u = BuscarUsuario(usuario);
            return u != null && u.Contrasena == contrasena ? u : null;
        }
    }

    private Usuario BuscarUsuario(string usuario)
    {
        usuario = usuario?.Trim() ?? "";
        return _s.Usuarios.FirstOrDefault(u => { var p = P(u.PersonaId); return p != null && (p.Identificacion == usuario || string.Equals(p.Email, usuario, StringComparison.OrdinalIgnoreCase)); });
    }

    public object UsuarioInfo(long usuarioId)
    {
        lock (_lock)
        {
            var u = U(usuarioId);
            var p = P(u.PersonaId);
            var est = E(p.EstablecimientoId);
            var nucleos = new[] { new MiembroNucleo { PersonaId = p.PersonaId, RelacionFamiliar = "TITULAR" } }.Concat(u.Nucleo)
                .Select(m => (m, q: P(m.PersonaId))).Where(x => x.q != null)
                .Select(x => new { PersonaId = p.PersonaId, PacienteId = x.q.PersonaId, EstablecimientoId = x.q.EstablecimientoId, NombreEstablecimiento = E(x.q.EstablecimientoId)?.Nombre, NombreCompleto = x.q.NombreCompleto, RelacionFamiliar = x.m.RelacionFamiliar, ImagenRelacionFamiliar = "" }).ToList();
            return new
            {
                UsuarioId = u.UsuarioId, PersonaId = p.PersonaId, Identificacion = p.Identificacion,
                PrimerNombre = p.PrimerNombre, SegundoNombre = p.SegundoNombre, PrimerApellido = p.PrimerApellido, SegundoApellido = p.SegundoApellido,
                Direccion = p.Calle, Telefono = p.Telefono, Correo = p.Email, Latitud = p.Latitud, Longitud = p.Longitud,
                EstablecimientoId = p.EstablecimientoId, NombreEstablecimiento = est?.Nombre, Nucleos = nucleos, Medico = MedicoInfo(u)
            };
        }
    }

    private object MedicoInfo(Usuario u)
    {
        var c = C(u.ConsultorioId);
        if (c == null || (u.RolId != 23 && u.RolId != 63)) return null;
        var e = E(c.EstablecimientoId);
        var d = D(e.DistritoId);
        return new
        {
            EstablecimientoSaludId = (int)e.EstablecimientoId, ServicioId = c.ServicioId, ConsultorioId = c.ConsultorioId, DistritoId = d.DistritoId,
            NombreZona = d.Zona, NombreDistrito = d.Nombre, Servicio = S(c.ServicioId)?.Nombre, RazonSocial = e.RazonSocial, EstablecimientoSalud = e.Nombre, Avatar = ""
        };
    }

    /// <summary>"Sends" the mail (kept in Correos). Null = unknown cédula.</summary>
    public string Notificar(NotificacionRequest r)
    {
        lock (_lock)
        {
            var u = BuscarUsuario(r.Documento);
            if (u == null) return null;
            var p = P(u.PersonaId);
            Correos.Add(new Correo(p.Identificacion, p.Email, r.TipoNotificacion, DateTime.Now));
            return r.TipoNotificacion == "bienvenida"
                ? $"Se envió el correo de bienvenida a {Ocultar(p.Email)}"
                : $"Se envió un correo a {Ocultar(p.Email)} con las instrucciones para recuperar su contraseña";
        }
    }

    private static string Ocultar(string email)
    {
        if (string.IsNullOrEmpty(email) || !email.Contains('@')) return "su correo registrado";
        var i = email.IndexOf('@');
        return email[0] + new string('*', Math.Max(i - 1, 1)) + email[i..];
    }

    /// <summary>Creates the person (if new), the patient user and his household. Returns an error message or the three ids.</summary>
    public (string error, long personaId, long usuarioId, long uear) Registrar(RegistroUsuarioRequest r)
    {
        lock (_lock)
        {
            var ced = r.Identificacion?.Trim();
            if (!CedulaValida(ced)) return ("La cédula ingresada no es válida", 0, 0, 0);
            if (string.IsNullOrWhiteSpace(r.Contrasena)) return ("La contraseña es obligatoria", 0, 0, 0);
            if (string.IsNullOrWhiteSpace(r.PrimerNombre) || string.IsNullOrWhiteSpace(r.PrimerApellido)) return ("Los nombres y apellidos son obligatorios", 0, 0, 0);
            var p = PorCedula(ced);
            if (p != null && _s.Usuarios.Any(u => u.PersonaId == p.PersonaId)) return ("El usuario con la cédula " + ced + " ya se encuentra registrado", 0, 0, 0);
            if (!string.IsNullOrWhiteSpace(r.Email) && BuscarUsuario(r.Email) != null) return ("El correo electrónico ya está registrado con otro usuario", 0, 0, 0);
            p ??= NuevaPersona(r);
            if (!string.IsNullOrWhiteSpace(r.Email)) p.Email = r.Email.Trim();
            if (!string.IsNullOrWhiteSpace(r.Telefono)) p.Telefono = r.Telefono.Trim();
            var u2 = new Usuario { UsuarioId = ++_seqUsuario, PersonaId = p.PersonaId, Contrasena = r.Contrasena, RolId = 22, UsuarioEmpresaAplicacionRolId = ++_seqUear };
            _s.Usuarios.Add(u2);
            return (null, p.PersonaId, u2.UsuarioId, u2.UsuarioEmpresaAplicacionRolId);
        }
    }

    private Persona NuevaPersona(RegistroUsuarioRequest r)
    {
        var rc = _s.RegistroCivil.FirstOrDefault(x => x.Identificacion == r.Identificacion?.Trim());
        double lat = Num(r.Latitud), lng = Num(r.Longitud);
        var p = new Persona
        {
            PersonaId = ++_seqPersona, Identificacion = r.Identificacion.Trim(), PrimerNombre = r.PrimerNombre, SegundoNombre = r.SegundoNombre, PrimerApellido = r.PrimerApellido,
            SegundoApellido = r.SegundoApellido, FechaNacimiento = r.FechaNacimientoDate.Date, Sexo = r.Sexo, SexoId = r.SexoId != 0 ? r.SexoId : rc?.SexoId ?? 0, EstadoCivil = r.EstadoCivil,
            Nacionalidad = r.Nacionalidad, Email = r.Email, Telefono = r.Telefono, Calle = r.Calle, Ciudad = r.Ciudad, Latitud = lat, Longitud = lng,
            EstablecimientoId = MasCercano(lat, lng).EstablecimientoId, GrupoVulnerable = rc?.GrupoVulnerable ?? false
        };
        _s.Personas.Add(p);
        return p;
    }

    private Establecimiento MasCercano(double lat, double lng) =>
        lat == 0 && lng == 0 ? _s.Establecimientos[0] : _s.Establecimientos.OrderBy(e => Math.Pow(e.Latitud - lat, 2) + Math.Pow(e.Longitud - lng, 2)).First();

    private static double Num(string s) => double.TryParse(s?.Replace(',', '.'), NumberStyles.Float, Inv, out var d) ? d : 0;

    public static bool CedulaValida(string c)
    {
        if (c == null || c.Length != 10 || !c.All(char.IsDigit)) return false;
        int prov = int.Parse(c[..2]);
        if (prov < 1 || prov > 24 || c[2] - '0' >= 6) return false;
        int suma = 0;
        for (int i = 0; i < 9; i++) { int v = (c[i] - '0') * (i % 2 == 0 ? 2 : 1); suma += v > 9 ? v - 9 : v; }
        return (10 - suma % 10) % 10 == c[9] - '0';
    }

    public (bool esCambiada, string mensaje) CambiarContrasena(CambioContrasenaRequest r, long usuarioToken)
    {
        lock (_lock)
        {
            var u = U(r.UsuarioId != 0 ? r.UsuarioId : usuarioToken) ?? BuscarUsuario(r.Usuario);
            if (u == null) return (false, "Usuario no encontrado");
            if (u.Contrasena != r.ContrasenaActual) return (false, "La contraseña actual es incorrecta");
            if (string.IsNullOrWhiteSpace(r.ContrasenaNueva)) return (false, "La nueva contraseña no puede estar vacía");
            u.Contrasena = r.ContrasenaNueva;
            return (true, "La contraseña se cambió correctamente");
        }
    }
    #endregion

    #region Persons
    public object RegistroCivilBuscar(string cedula)
    {
        lock (_lock)
        {
            cedula = cedula?.Trim();
            var rc = _s.RegistroCivil.FirstOrDefault(x => x.Identificacion == cedula);
            var p = PorCedula(cedula);
            if (rc != null)
                return new { CodError = "1", rc.Identificacion, rc.PrimerNombre, rc.SegundoNombre, rc.PrimerApellido, rc.SegundoApellido, rc.EstadoCivil, rc.Nacionalidad, rc.Sexo, FechaNacimiento = rc.FechaNacimiento.Date };
            if (p != null)
                return new { CodError = "1", p.Identificacion, p.PrimerNombre, p.SegundoNombre, p.PrimerApellido, p.SegundoApellido, p.EstadoCivil, p.Nacionalidad, p.Sexo, FechaNacimiento = p.FechaNacimiento.Date };
            return new { CodError = "0", Identificacion = cedula, Mensaje = "No se encontraron datos en el Registro Civil" };
        }
    }

    public string ActualizarDatos(DatosBasicosRequest r)
    {
        lock (_lock)
        {
            var p = P(r.PersonaId);
            if (p == null) return "Persona no encontrada";
            var tel = r.Telefono?.Trim();
            if (!string.IsNullOrEmpty(tel) && !(tel.Length == 10 && tel.StartsWith("09") && tel.All(char.IsDigit))) return "El teléfono debe tener 10 dígitos y empezar con 09";
            var mail = r.Email?.Trim();
            if (!string.IsNullOrEmpty(mail) && !System.Text.RegularExpressions.Regex.IsMatch(mail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) return "El correo electrónico no es válido";
            if (!string.IsNullOrEmpty(mail) && _s.Personas.Any(x => x != p && string.Equals(x.Email, mail, StringComparison.OrdinalIgnoreCase) && _s.Usuarios.Any(u => u.PersonaId == x.PersonaId)))
                return "El correo electrónico ya está registrado con otro usuario";
            if (!string.IsNullOrEmpty(tel)) p.Telefono = tel;
            if (!string.IsNullOrEmpty(mail)) p.Email = mail;
            if (!string.IsNullOrWhiteSpace(r.Direccion)) p.Calle = r.Direccion.Trim();
            if (r.Latitud != 0 || r.Longitud != 0) { p.Latitud = r.Latitud; p.Longitud = r.Longitud; }
            return "Datos actualizados";
        }
    }

    public object Direccion(long pacienteId)
    {
        lock (_lock)
        {
            var p = P(pacienteId);
            if (p == null) return null;
            var d = D(E(p.EstablecimientoId).DistritoId);
            return new { NombreZona = d.Zona, NombreDistrito = d.Nombre, NombreProvincia = d.Provincia, NombreCiudad = d.Ciudad, JerarquiaDistritoId = d.DistritoId };
        }
    }

    private object PersonaModel(Persona p, int codigo) => new
    {
        p.PersonaId, p.PrimerNombre, p.SegundoNombre, p.PrimerApellido, p.SegundoApellido, p.NombreCompleto, Documento = p.Identificacion,
        p.EstadoCivil, p.Nacionalidad, SexoNombre = p.Sexo, p.SexoId, FechaNacimiento = p.FechaNacimiento.ToString("dd/MM/yyyy", Inv), FechaNacimientoDate = p.FechaNacimiento,
        Edad = Edad(p.FechaNacimiento) + " años", Email = p.Email, Correos = p.Email, Telefono = new[] { new { Tipo = "CELULAR", Numero = p.Telefono } }, Codigo = codigo
    };

    private static int Edad(DateTime n) { var hoy = DateTime.Today; int e = hoy.Year - n.Year; return n.Date > hoy.AddYears(-e) ? e - 1 : e; }

    /// <summary>E10: a patient by cédula or by cita number, with his addresses and his citas at the doctor's establishment/service.</summary>
    public object Busqueda(BusquedaRequest r)
    {
        lock (_lock)
        {
            Persona p = null;
            Cita porCita = null;
            if (r.PersonaCitaId > 0)
            {
                porCita = Ci(r.PersonaCitaId);
                if (porCita != null && EnAmbito(porCita, r)) p = P(porCita.PacienteId);
            }
            else if (!string.IsNullOrWhiteSpace(r.Identificacion)) p = PorCedula(r.Identificacion);
            if (p == null) return new { Paciente = (object)null, Direcciones = new List<object>(), Citas = new List<object>(), CitaFuturaId = 0L };
            var citas = porCita != null ? new List<Cita> { porCita }
                : _s.Citas.Where(c => c.PacienteId == p.PersonaId && EnAmbito(c, r) && (r.EstadoCitaId == 0 || EstadoIds.GetValueOrDefault(c.Estado) == r.EstadoCitaId)).OrderByDescending(c => c.FechaHora).ToList();
            var futura = _s.Citas.Where(c => c.PacienteId == p.PersonaId && c.Estado == Asignada && c.FechaHora > DateTime.Now && EnAmbito(c, r)).OrderBy(c => c.FechaHora).FirstOrDefault();
            return new
            {
                Paciente = PersonaModel(p, 0),
                Direcciones = r.IncluirDirecciones ? Direcciones(p) : new List<object>(),
                Citas = r.IncluirCitas ? citas.Select(CitaDiaria).ToList() : new List<object>(),
                CitaFuturaId = futura?.CitaId ?? 0
            };
        }
    }

    private bool EnAmbito(Cita c, BusquedaRequest r)
    {
        var con = C(c.ConsultorioId);
        return (r.EstablecimientoSaludId == 0 || con.EstablecimientoId == r.EstablecimientoSaludId) && (r.ServicioId == 0 || c.ServicioId == r.ServicioId);
    }

    private List<object> Direcciones(Persona p)
    {
        var l = new List<object> { new { Calle = p.Calle, Interseccion = p.Interseccion, DireccionTipo = "DOMICILIO", Latitud = p.Latitud, Longitud = p.Longitud } };
        foreach (var a in Aislamientos.Where(a => a.PersonaId == p.PersonaId))
            l.Add(new { Calle = a.Calle, Interseccion = a.Ciudad, DireccionTipo = "AISLAMIENTO", Latitud = a.Latitud, Longitud = a.Longitud });
        return l;
    }

    /// <summary>E11: vulnerable-group lookup. Codigo 0 registered, 1 vulnerable not registered, 99 refused, null = not vulnerable.</summary>
    public object BusquedaEspecial(BusquedaRequest r)
    {
        lock (_lock)
        {
            var ced = r.Identificacion?.Trim();
            var p = PorCedula(ced);
            var rc = _s.RegistroCivil.FirstOrDefault(x => x.Identificacion == ced);
            if (p != null && p.GrupoVulnerable)
            {
                var citas = _s.Citas.Where(c => c.PacienteId == p.PersonaId && c.Estado == Asignada && c.FechaHora > DateTime.Now).OrderBy(c => c.FechaHora).Select(CitaDiaria).ToList();
                return new { Paciente = PersonaModel(p, 0), Direcciones = Direcciones(p), Citas = citas, CitaFuturaId = 0L };
            }
            if (p == null && rc != null && (rc.GrupoVulnerable || rc.Rechazado))
            {
                var paciente = new
                {
                    PersonaId = 0L, rc.PrimerNombre, rc.SegundoNombre, rc.PrimerApellido, rc.SegundoApellido,
                    NombreCompleto = string.Join(" ", new[] { rc.PrimerNombre, rc.SegundoNombre, rc.PrimerApellido, rc.SegundoApellido }.Where(x => !string.IsNullOrEmpty(x))),
                    Documento = rc.Identificacion, FechaNacimientoDate = rc.FechaNacimiento.Date, FechaNacimiento = rc.FechaNacimiento.ToString("dd/MM/yyyy", Inv), Edad = Edad(rc.FechaNacimiento) + " años",
                    rc.EstadoCivil, rc.Nacionalidad, SexoNombre = rc.Sexo, rc.SexoId, Codigo = rc.Rechazado ? 99 : 1
                };
                return new { Paciente = paciente, Direcciones = new List<object>(), Citas = new List<object>(), CitaFuturaId = 0L };
            }
            return new { Paciente = (object)null, Direcciones = new List<object>(), Citas = new List<object>(), CitaFuturaId = 0L };
        }
    }

    /// <summary>E12: a doctor registers a vulnerable person found in the civil registry.</summary>
    public (bool ok, object result) RegistrarPersonaPorMedico(RegistroUsuarioRequest r)
    {
        lock (_lock)
        {
            var ced = r.Identificacion?.Trim();
            if (!CedulaValida(ced)) return (false, "La cédula no es válida");
            if (PorCedula(ced) != null) return (false, "La persona ya se encuentra registrada");
            var rc = _s.RegistroCivil.FirstOrDefault(x => x.Identificacion == ced);
            if (rc != null && rc.Rechazado) return (false, "No se puede registrar a la persona");
            if (string.IsNullOrWhiteSpace(r.PrimerNombre) && rc != null)
            {
                r.PrimerNombre = rc.PrimerNombre; r.SegundoNombre = rc.SegundoNombre; r.PrimerApellido = rc.PrimerApellido; r.SegundoApellido = rc.SegundoApellido;
                r.FechaNacimientoDate = rc.FechaNacimiento; r.Sexo = rc.Sexo; r.EstadoCivil = rc.EstadoCivil; r.Nacionalidad = rc.Nacionalidad;
            }
            var p = NuevaPersona(r);
            return (true, p.PersonaId);
        }
    }

    public string Aislamiento(UbicacionRequest r)
    {
        lock (_lock)
        {
            if (P(r.PersonaId) == null) return "Persona no encontrada";
            Aislamientos.RemoveAll(a => a.PersonaId == r.PersonaId);
            Aislamientos.Add(new Aislamiento(r.PersonaId, r.Ciudad, r.Calle, r.Latitud, r.Longitud, r.Observacion, DateTime.Now));
            return "Ubicación registrada correctamente";
        }
    }
    #endregion

    #region Services, motives, availability
    public List<object> Servicios(ServicioRequest r)
    {
        lock (_lock)
        {
            IEnumerable<Servicio> l = _s.Servicios.Where(x => !EsSecundario(x.ServicioId));
            if (r.TipoServicioId != 0) l = l.Where(x => x.TipoServicioId == r.TipoServicioId);
            return l.Select(x => (object)new
            {
                x.ServicioId, x.Nombre, x.Mensaje,
                LstServicioSecundario = x.ServicioId == 0 ? x.Secundarios.Select(id => S(id)).Where(y => y != null).Select(y => new { y.ServicioId, y.Nombre, y.Mensaje, y.MensajeGuardadoCita }).ToList() : null
            }).ToList();
        }
    }

    private bool EsSecundario(short id) => _s.Servicios.Any(x => x.ServicioId == 0 && x.Secundarios.Contains(id));

    /// <summary>E14 (referral): the other services attended at the cita's establishment.</summary>
    public List<object> ServiciosReferencia(ServicioRequest r)
    {
        lock (_lock)
        {
            var cita = Ci(r.CitaId);
            var est = cita != null ? C(cita.ConsultorioId).EstablecimientoId : r.EstablecimientoSaludId;
            var actual = cita?.ServicioId ?? r.ServicioId;
            return _s.Consultorios.Where(c => (est == 0 || c.EstablecimientoId == est) && c.ServicioId != actual).Select(c => c.ServicioId).Distinct()
                .Select(id => S(id)).Where(x => x != null).Select(x => (object)new { x.ServicioId, x.Nombre }).ToList();
        }
    }

    public List<object> Motivos(short servicioId)
    {
        lock (_lock) return _s.Motivos.Where(m => m.ServicioId == servicioId && servicioId != 0).Select(m => (object)new { m.CitaMotivoId, m.Nombre, m.Descripcion }).ToList();
    }

    public List<object> MotivosReferencia(short servicioId)
    {
        lock (_lock)
            return servicioId == 0
                ? _s.MotivosReferencia.Select(m => (object)new { m.CitaMotivoId, m.CitaPrioridadId, m.Nombre }).ToList()
                : _s.Motivos.Where(m => m.ServicioId == servicioId).Select(m => (object)new { m.CitaMotivoId, CitaPrioridadId = (byte)1, m.Nombre }).ToList();
    }

    /// <summary>E17: the district's establishments with at least one free slot for the service.</summary>
    public List<object> Establecimientos(EstablecimientoSaludRequest r)
    {
        lock (_lock)
        {
            var distrito = r.DistritoId;
            if (distrito == 0 && P(r.PacienteId) is Persona p) distrito = E(p.EstablecimientoId).DistritoId;
            var res = new List<object>();
            foreach (var e in _s.Establecimientos.Where(e => e.DistritoId == distrito))
            {
                int libres = Horizonte().Sum(d => Libres(e.EstablecimientoId, r.ServicioId, d, PorCanal(3)).Count());
                if (libres > 0) res.Add(new { EstablecimientoId = e.EstablecimientoId, NombreEstablecimiento = e.Nombre, Disponibilidad = (double)libres, Codigo = 0, Mensaje = "" });
            }
            return res;
        }
    }

    /// <summary>E18-E20: dates (yyyy-MM-dd) with at least one free slot.</summary>
    public List<string> FechasDisponibles(long est, int svc, int canal, bool soloCalificacion)
    {
        lock (_lock)
        {
            if (soloCalificacion && !EsSecundario((short)svc)) return new List<string>();
            return Horizonte().Where(d => Libres(est, svc, d, PorCanal(canal)).Any()).Select(d => d.ToString("yyyy-MM-dd", Inv)).ToList();
        }
    }

    /// <summary>E21: free slots of the date (from the given hour on).</summary>
    public List<object> Disponibilidad(DisponibilidadRequest r)
    {
        lock (_lock)
        {
            var dia = Fechas.Leer(r.Fecha);
            if (dia == null) return new List<object>();
            var desde = Fechas.LeerHora(r.Hora) ?? TimeSpan.Zero;
            var svc = r.ServicioId;
            if (svc == 0 && Ci(r.CitaPadreId) is Cita padre) svc = padre.ServicioId;
            return Libres(r.EstablecimientoSaludId, svc, dia.Value.Date, PorCanal(r.CanalId, r.HorarioAtencionTipoId), r.ConsultorioId)
                .Where(t => t.FechaHora.TimeOfDay >= desde).Select(Slot).ToList();
        }
    }

    private object Slot(Turno t) => new
    {
        ConsultorioId = t.Consultorio.ConsultorioId, Consultorio = t.Consultorio.Nombre, HorarioAtencionId = t.Horario.HorarioAtencionId,
        TipoHorario = t.FechaHora.Hour < 12 ? "Mañana" : "Tarde", Fecha = t.FechaHora.ToString("yyyy-MM-dd", Inv), Hora = Hm(t.FechaHora), HoraFormato = Hm(t.FechaHora),
        Dia = Fechas.Dia(t.FechaHora), HorarioAtencionCitaTipoEntregaServId = (long)t.Horario.HorarioAtencionId, CitaCondTipoEntrJrqServId = t.Consultorio.ConsultorioId * 100L + t.Horario.CitaTipoEntregaId,
        CitaPrioridadId = t.Horario.CitaPrioridadId, CitaTipoEntregaId = (short)t.Horario.CitaTipoEntregaId, Duracion = t.Horario.Duracion
    };
    #endregion

    #region Citas
    private object CitaDiaria(Cita c)
    {
        var con = C(c.ConsultorioId);
        var e = E(con.EstablecimientoId);
        var p = P(c.PacienteId);
        var h = _s.Horarios.FirstOrDefault(x => x.HorarioAtencionId == c.HorarioAtencionId);
        return new
        {
            IdCitaPaciente = c.CitaId, PersonaCitaPadreId = (int)c.CitaPadreId, IdPaciente = c.PacienteId, FechaCita = c.FechaHora.Date, HoraCita = Hm(c.FechaHora), Estado = c.Estado,
            ServicioId = c.ServicioId, Especialidad = S(c.ServicioId)?.Nombre, EstablecimientoSaludId = (int)e.EstablecimientoId, EstablecimientoSalud = e.Nombre, Medico = con.Medico,
            Paciente = p?.NombreCompleto, NumeroDocumento = p?.Identificacion, NumeroHC = p?.Identificacion, Adscrito = E(p?.EstablecimientoId ?? 0)?.Nombre, Agente = 0,
            TipoEntregaCitaId = c.CitaTipoEntregaId, TipoEntregaCita = TiposEntrega[Math.Clamp(c.CitaTipoEntregaId, 0, 3)], Cancelada = !Vigente(c),
            HorarioAtencionTipo = h?.HorarioAtencionTipo ?? "HABITUAL", HorarioAtencionTipoId = h?.HorarioAtencionTipoId ?? 1
        };
    }

    /// <summary>E22: the consultorio's availability per day and its citas in the range.</summary>
    public object Agenda(AgendaRequest r)
    {
        lock (_lock)
        {
            var ini = (Fechas.Leer(r.FechaInicio) ?? DateTime.Today).Date;
            var fin = (Fechas.Leer(r.FechaFin) ?? ini).Date;
            var cons = _s.Consultorios.Where(c => r.ConsultorioId != 0 ? c.ConsultorioId == r.ConsultorioId
                : (r.EstablecimientoSaludId == 0 || c.EstablecimientoId == r.EstablecimientoSaludId) && (r.ServicioId == 0 || c.ServicioId == r.ServicioId)).ToList();
            var dias = new List<object>();
            for (var d = ini; d <= fin && (d - ini).TotalDays <= 370; d = d.AddDays(1))
                foreach (var c in cons)
                {
                    var turnos = Turnos(c, d, h => h.HorarioAtencionTipo != "OVERBOOKING").ToList();
                    var over = Turnos(c, d, h => h.HorarioAtencionTipo == "OVERBOOKING").ToList();
                    if (turnos.Count + over.Count == 0) continue;
                    int libres = turnos.Count(t => !Ocupado(c.ConsultorioId, t.FechaHora) && !Bloqueado(c.ConsultorioId, t.FechaHora));
                    int libresOver = over.Count(t => !Ocupado(c.ConsultorioId, t.FechaHora) && !Bloqueado(c.ConsultorioId, t.FechaHora));
                    double pct = turnos.Count == 0 ? 0 : Math.Round(100.0 * libres / turnos.Count, 2);
                    dias.Add(new
                    {
                        Fecha = d, Disponible = libres > 0, PorcentajeDisponible = pct, PorcentajeDisponibilidadOverbooking = over.Count == 0 ? 0 : Math.Round(100.0 * libresOver / over.Count, 2),
                        ColorOcupacion = pct > 50 ? "#008000" : pct > 25 ? "#FFFF00" : pct > 0 ? "#FFA500" : "#FF0000",
                        DuracionCita = (int)(turnos.Concat(over).FirstOrDefault()?.Horario.Duracion ?? 0), ConsultorioId = c.ConsultorioId, DisponibilidadOverbooking = libresOver > 0
                    });
                }
            var ids = cons.Select(c => c.ConsultorioId).ToHashSet();
            var valor = r.ValorFiltro?.Trim();
            var citas = _s.Citas.Where(c => ids.Contains(c.ConsultorioId) && c.FechaHora.Date >= ini && c.FechaHora.Date <= fin && c.Estado != Reagendada)
                .Where(c => r.FiltroId == 0 || string.IsNullOrEmpty(valor) || c.CitaId.ToString() == valor || P(c.PacienteId)?.Identificacion == valor)
                .OrderBy(c => c.FechaHora).Select(CitaDiaria).ToList();
            return new { FechaInicio = ini, FechaFin = fin, DisponibilidadDiaria = dias, ConsultorioCitasDiaria = citas };
        }
    }

    /// <summary>E23: books (citaId 0), reschedules (citaId > 0) or books a follow-up/referral (CitaPadreId > 0).</summary>
    public (int resultado, string mensaje, long citaId) Agendar(CitaRequest r)
    {
        lock (_lock)
        {
            var fh = Fechas.Leer(r.FechaHora);
            var con = C(r.ConsultorioId);
            var pacienteId = r.PacienteId != 0 ? r.PacienteId : r.PersonaId;
            var p = P(pacienteId);
            if (p == null) return (1, "Paciente no encontrado", 0);
            if (fh == null || con == null) return (2, "Los datos del horario seleccionado no son válidos", 0);
            var h = HorarioEn(con.ConsultorioId, fh.Value);
            if (h == null) return (3, "El consultorio no atiende en la fecha y hora seleccionadas", 0);
            if (fh.Value <= DateTime.Now) return (4, "No se puede agendar una cita en una fecha u hora pasada", 0);
            if (Ocupado(con.ConsultorioId, fh.Value) || Bloqueado(con.ConsultorioId, fh.Value))
                return (5, "El horario seleccionado ya no está disponible, por favor seleccione otro horario", 0);
            Cita anterior = null;
            if (r.CitaId > 0)
            {
                anterior = Ci(r.CitaId);
                if (anterior == null) return (6, $"La cita #{r.CitaId} no existe", 0);
                if (anterior.Estado != Asignada) return (7, $"La cita #{r.CitaId} no se puede reagendar porque está {anterior.Estado}", 0);
                if (!anterior.EsMotivoValido) return (8, anterior.MensajeMotivoNoValido ?? "El motivo de la cita no permite reagendarla", 0);
            }
            Cita padre = null;
            if (r.CitaPadreId > 0)
            {
                padre = Ci(r.CitaPadreId);
                if (padre == null || padre.Estado != Asistida) return (9, "La cita de origen debe estar ASISTIDA para agendar una cita subsecuente o interconsulta", 0);
            }
            var svc = r.ServicioId != 0 ? r.ServicioId : con.ServicioId;
            var motivo = (short)(r.CitaMotivoId != 0 ? r.CitaMotivoId : anterior?.CitaMotivoId ?? 0);
            if (anterior != null) anterior.Estado = Reagendada;
            var c = new Cita
            {
                CitaId = ++_seqCita, PacienteId = p.PersonaId, ConsultorioId = con.ConsultorioId, ServicioId = svc, CitaMotivoId = motivo, FechaHora = fh.Value, FechaRegistro = DateTime.Now,
                Duracion = h.Duracion, CitaTipoEntregaId = h.CitaTipoEntregaId, HorarioAtencionId = h.HorarioAtencionId, Estado = Asignada, EsMotivoValido = true, CitaPadreId = r.CitaPadreId, CanalId = r.CanalId
            };
            _s.Citas.Add(c);
            var e = E(con.EstablecimientoId);
            var accion = anterior != null ? $"La cita #{anterior.CitaId} fue reagendada como la cita #{c.CitaId}" : $"Cita #{c.CitaId} agendada";
            return (0, $"{accion} para el {fh.Value:dd/MM/yyyy} a las {Hm(fh.Value)} en {e.Nombre}, {con.Nombre} ({S(svc)?.Nombre}), paciente {p.NombreCompleto}", c.CitaId);
        }
    }

    /// <summary>E24: CANCELADA; its slot is free again.</summary>
    public (int resultado, string mensaje) Cancelar(long citaId)
    {
        lock (_lock)
        {
            var c = Ci(citaId);
            if (c == null) return (1, $"La cita #{citaId} no existe");
            if (c.Estado != Asignada) return (2, $"La cita #{citaId} no se puede cancelar porque está {c.Estado}");
            if (!c.EsMotivoValido) return (3, c.MensajeMotivoNoValido ?? "El motivo de la cita no permite cancelarla");
            c.Estado = Cancelada;
            return (0, $"La cita #{citaId} del {c.FechaHora:dd/MM/yyyy} a las {Hm(c.FechaHora)} ha sido cancelada");
        }
    }

    /// <summary>E25: a special (home-visit) request for a vulnerable patient.</summary>
    public (long id, string mensaje) CitaEspecial(CitaDomiciliariaRequest r)
    {
        lock (_lock)
        {
            if (P(r.PersonaId) == null) return (0, "Paciente no encontrado");
            if (Solicitudes.Any(s => s.PersonaId == r.PersonaId && s.ServicioId == r.ServicioId && s.Fecha.Date == DateTime.Today))
                return (0, "El paciente ya tiene una solicitud de atención especial registrada hoy para este servicio");
            var s = new SolicitudEspecial(++_seqSolicitud, r.PersonaId, r.EstablecimientoSaludId, r.ServicioId, r.ConsultorioId, r.PersonaCitaExistenteId, DateTime.Now);
            Solicitudes.Add(s);
            return (s.Id, $"Solicitud de atención especial #{s.Id} registrada para {P(r.PersonaId).NombreCompleto}");
        }
    }

    /// <summary>E26: the patient's citas in the range, any state.</summary>
    public List<object> Historial(CitaHistorialRequest r)
    {
        lock (_lock)
        {
            var pid = r.PacienteId != 0 ? r.PacienteId : r.PersonaPacienteId != 0 ? r.PersonaPacienteId : r.PersonaId;
            var desde = Fechas.Leer(r.FechaDesde)?.Date ?? DateTime.MinValue;
            var hasta = Fechas.Leer(r.FechaHasta)?.Date ?? DateTime.MaxValue.Date;
            return _s.Citas.Where(c => c.PacienteId == pid && c.FechaHora.Date >= desde && c.FechaHora.Date <= hasta
                    && (r.CitaEstadoId == 0 || EstadoIds.GetValueOrDefault(c.Estado) == r.CitaEstadoId) && (r.ServicioId == 0 || c.ServicioId == r.ServicioId))
                .OrderBy(c => c.FechaHora).Select(c =>
                {
                    var con = C(c.ConsultorioId);
                    var e = E(con.EstablecimientoId);
                    return (object)new
                    {
                        CitaId = c.CitaId, FechaHoraProgramada = c.FechaHora.ToString("dd/MM/yyyy HH:mm:ss", Inv), FechaHoraRegistro = c.FechaRegistro.ToString("dd/MM/yyyy HH:mm:ss", Inv),
                        NombreCitaEstado = c.Estado, NombreCompletoPersona = P(c.PacienteId)?.NombreCompleto, NombreEstablecimiento = e.Nombre, NombreServicio = S(c.ServicioId)?.Nombre,
                        NombreConsultorio = con.Nombre, Atencion = TiposEntrega[Math.Clamp(c.CitaTipoEntregaId, 0, 3)], TipoId = c.CitaTipoEntregaId, ServicioId = (int)c.ServicioId,
                        EstablecimientoSaludId = (int)e.EstablecimientoId, CitaMotivoId = c.CitaMotivoId, NombreCitaMotivo = M(c.CitaMotivoId)?.Nombre, EsMotivoValido = c.EsMotivoValido,
                        MensajeMotivoNoValido = c.EsMotivoValido ? "" : c.MensajeMotivoNoValido
                    };
                }).ToList();
        }
    }

    /// <summary>E27: 4 = ASISTIDA, 5 = NO ASISTIÓ; not for cancelled citas nor for days still to come.</summary>
    public MarcacionCitaModel Marcar(MarcacionCitaModel r)
    {
        lock (_lock)
        {
            var c = Ci(r.citaId);
            string error = c == null ? $"La cita #{r.citaId} no existe"
                : !Vigente(c) ? $"La cita #{r.citaId} está {c.Estado} y no se puede marcar"
                : c.FechaHora.Date > DateTime.Today ? "Solo se pueden marcar citas del día o de días anteriores"
                : r.estadoMarcacionId != 4 && r.estadoMarcacionId != 5 ? "Estado de marcación no válido" : null;
            r.esMarcada = error == null;
            if (error == null)
            {
                c.Estado = r.estadoMarcacionId == 4 ? Asistida : NoAsistio;
                c.Comentario = r.comentario;
                r.mensaje = $"La cita #{c.CitaId} fue marcada como {c.Estado}";
            }
            else r.mensaje = error;
            return r;
        }
    }
    #endregion

    #region Schedules and blocks
    private Usuario Medico(long usuarioId) => U(usuarioId) is Usuario u && C(u.ConsultorioId) != null ? u : null;

    public List<object> Horarios(long usuarioId)
    {
        lock (_lock)
        {
            var u = Medico(usuarioId);
            if (u == null) return new List<object>();
            var con = C(u.ConsultorioId);
            return HorariosDe(u.ConsultorioId).Select(h => (object)new
            {
                h.HorarioAtencionId, h.HorarioAtencionTipoId, h.HorarioAtencionTipo, ConsultorioId = con.ConsultorioId, Consultorio = con.Nombre,
                FechaActivacion = DateTime.Today.AddDays(h.ActivacionDias).ToString("dd/MM/yyyy", Inv),
                FechaBloqueo = h.BloqueoDias == null ? "" : DateTime.Today.AddDays(h.BloqueoDias.Value).ToString("dd/MM/yyyy", Inv),
                HorarioAtencion = new { Inicio = h.Inicio.ToString(@"hh\:mm"), Fin = h.Fin.ToString(@"hh\:mm") },
                HorarioDescanso = new { Inicio = h.DescansoInicio.ToString(@"hh\:mm"), Fin = h.DescansoFin.ToString(@"hh\:mm") },
                Dias = h.Dias, DuracionCita = h.Duracion, CitaTipoEntregaId = h.CitaTipoEntregaId, TipoEntregaCita = TiposEntrega[h.CitaTipoEntregaId]
            }).ToList();
        }
    }

    public List<object> NoAtencion(HorarioNoAtencionRequest r)
    {
        lock (_lock)
        {
            var u = Medico(r.UsuarioId);
            if (u == null) return new List<object>();
            var ini = Fechas.Leer(r.FechaInicio)?.Date ?? DateTime.MinValue;
            var fin = Fechas.Leer(r.FechaFin)?.Date ?? DateTime.MaxValue.Date;
            return _s.Bloqueos.Where(b => b.ConsultorioId == u.ConsultorioId && b.FechaFin.Date >= ini && b.FechaInicio.Date <= fin).OrderBy(b => b.FechaInicio)
                .Select(b => (object)new
                {
                    b.HorarioNoAtencionId, FechaInicio = b.FechaInicio.Date, FechaFin = b.FechaFin.Date, HoraInicio = b.HoraInicio.ToString(@"hh\:mm"), HoraFin = b.HoraFin.ToString(@"hh\:mm"), b.Descripcion
                }).ToList();
        }
    }

    /// <summary>E30: a non-attention block (from three days ahead); its slots stop being offered.</summary>
    public (bool ok, string mensaje) NuevoBloqueo(BloqueoRequest r)
    {
        lock (_lock)
        {
            var u = Medico(r.UsuarioId);
            var consultorio = r.ConsultorioId != 0 ? r.ConsultorioId : u?.ConsultorioId ?? 0;
            if (C(consultorio) == null) return (false, "El médico no tiene un consultorio asignado");
            var hi = Fechas.LeerHora(r.HoraInicio);
            var hf = Fechas.LeerHora(r.Horafin);
            var fi = r.FechaInicio.Date;
            var ff = r.FechaFin.Date;
            if (hi == null || hf == null) return (false, "Las horas de inicio y fin son obligatorias");
            if (string.IsNullOrWhiteSpace(r.Descripcion)) return (false, "La descripción es obligatoria");
            if (fi < DateTime.Today.AddDays(3)) return (false, "La fecha de inicio debe ser al menos tres días posterior a la fecha actual");
            if (ff < fi || (ff == fi && hf <= hi)) return (false, "La fecha y hora de inicio deben ser anteriores a la fecha y hora de fin");
            if (_s.Bloqueos.Any(b => b.ConsultorioId == consultorio && b.FechaInicio <= ff && b.FechaFin >= fi && b.HoraInicio < hf && b.HoraFin > hi))
                return (false, "Ya existe un horario de no atención registrado en ese periodo");
            _s.Bloqueos.Add(new Bloqueo { HorarioNoAtencionId = ++_seqBloqueo, ConsultorioId = consultorio, UsuarioId = r.UsuarioId, FechaInicio = fi, FechaFin = ff, HoraInicio = hi.Value, HoraFin = hf.Value, Descripcion = r.Descripcion.Trim() });
            int citas = _s.Citas.Count(c => c.ConsultorioId == consultorio && c.Estado == Asignada && Bloqueado(consultorio, c.FechaHora));
            return (true, "Horario de no atención registrado correctamente" + (citas > 0 ? $". Existen {citas} citas asignadas en ese periodo" : ""));
        }
    }

    public List<object> CitasPorTipo(DashboardRequest r)
    {
        lock (_lock)
        {
            var l = _s.Citas.Where(c => c.ConsultorioId == r.ConsultorioId && Vigente(c) && c.FechaHora.Date >= r.FechaInicio.Date && c.FechaHora.Date <= r.FechaFin.Date).ToList();
            return Enumerable.Range(1, 3).Select(t => (object)new { TipoEntregaCitaId = t, TipoEntregaCita = TiposEntrega[t], Cantidad = l.Count(c => c.CitaTipoEntregaId == t) }).ToList();
        }
    }
    #endregion

    #region Survey
    public object Encuesta(int id)
    {
        lock (_lock)
        {
            var e = _s.Encuestas.FirstOrDefault(x => x.EncuestaId == id);
            var preguntas = e?.Preguntas ?? new List<Pregunta>();
            return new
            {
                Preguntas = preguntas.Select(p => new { p.PreguntaId, p.Nombre, p.Descripcion, p.Imagen, p.AgrupacionPreguntaId, p.NombreAgrupacionPregunta }).ToList(),
                Valoraciones = preguntas.SelectMany(p => p.Opciones.Select(o => new { o.ValoracionId, p.PreguntaId, p.AgrupacionPreguntaId, o.Nombre, o.Descripcion })).ToList(),
                Peso = 0.0, EncuestaEvaluacionCriterioId = 0, Mensaje = e == null ? "La encuesta no existe" : null
            };
        }
    }

    /// <summary>E8: stores the answers; Peso = sum of the chosen options' weights.</summary>
    public object GuardarEncuesta(EncuestaRequest r)
    {
        lock (_lock)
        {
            var e = _s.Encuestas.FirstOrDefault(x => x.EncuestaId == r.EncuestaId);
            var resp = r.ListadoPreguntaValoracion ?? new List<PreguntaValoracion>();
            double peso = 0;
            if (e != null)
                foreach (var pv in resp.DistinctBy(x => (x.PreguntaId, x.ValoracionId)))
                    peso += e.Preguntas.Where(p => p.PreguntaId == pv.PreguntaId).SelectMany(p => p.Opciones).FirstOrDefault(o => o.ValoracionId == pv.ValoracionId)?.Peso ?? 0;
            Encuestas.Add(new RespuestaEncuesta(r.PersonaId, r.UsuarioId, r.EncuestaId, resp, peso, DateTime.Now));
            int criterio = peso <= 1.5 ? 1 : peso <= 3 ? 2 : 3;
            var mensaje = criterio == 1 ? "Caso negativo" : criterio == 2 ? "Caso sospechoso potencial" : "Caso sospechoso";
            return new { Preguntas = (object)null, Valoraciones = (object)null, Peso = peso, EncuestaEvaluacionCriterioId = criterio, Mensaje = mensaje };
        }
    }
    #endregion

    #region Maps
    private static string Plano(string s)
    {
        var n = (s ?? "").Normalize(NormalizationForm.FormD);
        return new string(n.Where(ch => CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark).ToArray()).ToLowerInvariant();
    }

    private static string Descripcion(Lugar l) => $"{l.Nombre}, {l.Calle}, {l.Ciudad}, {l.Pais}";

    public object Autocompletar(string texto)
    {
        var t = Plano(texto).Trim();
        // Suggestions come only from the seeded places, by a plain substring test on their
        // accent-stripped, lowercased description, unlike the maps web API, which predicts from
        // its own place data.
        var l = string.IsNullOrEmpty(t) ? new List<Lugar>() : _s.Lugares.Where(x => Plano(Descripcion(x)).Contains(t)).ToList();
        return new
        {
            status = l.Count > 0 ? "OK" : "ZERO_RESULTS",
            predictions = l.Select(x => new { description = Descripcion(x), id = x.PlaceId, place_id = x.PlaceId, reference = x.PlaceId, structured_formatting = new { main_text = x.Nombre, secondary_text = $"{x.Calle}, {x.Ciudad}, {x.Pais}" } }).ToList()
        };
    }

    public object Detalle(string placeId)
    {
        var x = _s.Lugares.FirstOrDefault(l => l.PlaceId == placeId);
        if (x == null) return new { status = "NOT_FOUND" };
        return new { status = "OK", result = new { name = x.Nombre, place_id = x.PlaceId, formatted_address = Descripcion(x), geometry = new { location = new { lat = x.Latitud, lng = x.Longitud } } } };
    }

    public object Geocodificar(string latlng)
    {
        var partes = (latlng ?? "").Split(',');
        if (partes.Length != 2 || !double.TryParse(partes[0], NumberStyles.Float, Inv, out var lat) || !double.TryParse(partes[1], NumberStyles.Float, Inv, out var lng))
            return new { status = "INVALID_REQUEST", results = new List<object>() };
        // Reverse geocoding gives only the single seeded place nearest the point, however far away
        // it is, unlike the maps web API, which can return several results describing the point
        // itself.
        var x = _s.Lugares.OrderBy(l => Math.Pow(l.Latitud - lat, 2) + Math.Pow(l.Longitud - lng, 2)).FirstOrDefault();
        if (x == null) return new { status = "ZERO_RESULTS", results = new List<object>() };
        return new
        {
            status = "OK",
            results = new[]
            {
                new
                {
                    // The country's short name is always EC here, whatever the place's country,
                    // where the maps web API gives that country's own code.
                    formatted_address = $"{x.Calle}, {x.Ciudad}, {x.Pais}", place_id = x.PlaceId,
                    address_components = new[]
                    {
                        new { long_name = x.Calle, short_name = x.Calle, types = new[] { "route" } },
                        new { long_name = x.Ciudad, short_name = x.Ciudad, types = new[] { "locality", "political" } },
                        new { long_name = x.Provincia, short_name = x.Provincia, types = new[] { "administrative_area_level_1", "political" } },
                        new { long_name = x.Pais, short_name = "EC", types = new[] { "country", "political" } }
                    },
                    geometry = new { location = new { lat = x.Latitud, lng = x.Longitud } }
                }
            }
        };
    }
    #endregion
}
