// Stands in for the app's servers (agenda, security and geo-tracking web APIs, and the maps web API) on this machine.
// The routes: each call under the path of its base URL (/WebApiSeguridad/api/, /movilagenda2/api/, /WebApiGeo/api/)
// and the maps calls under /maps/api/. Listens on http://127.0.0.1:5080 unless --urls says otherwise.
using System.Text.Json;

namespace AgendaApi;

public static class Servidor
{
    public static void Main(string[] args) => Crear(args).Run();

    /// <summary>Builds the server (not started) with its store seeded from seed.json (or the given file).</summary>
    public static WebApplication Crear(string[] args, string rutaSemilla = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (string.IsNullOrEmpty(builder.Configuration["urls"])) builder.WebHost.UseUrls("http://127.0.0.1:5080");
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o => Json.Configurar(o.SerializerOptions));
        builder.Services.AddSingleton(new Store(Semilla.Cargar(rutaSemilla)));
        var app = builder.Build();
        var st = app.Services.GetRequiredService<Store>();

        app.Use(async (ctx, next) =>
        {
            try { await next(ctx); }
            catch (BadHttpRequestException ex) { if (!ctx.Response.HasStarted) await Error(ctx, 400, ex.Message); }
            catch (JsonException ex) { if (!ctx.Response.HasStarted) await Error(ctx, 400, "Solicitud no válida: " + ex.Message); }
            catch (Exception ex)
            {
                app.Logger.LogError(ex, "{Ruta}", ctx.Request.Path);
                if (!ctx.Response.HasStarted) await Error(ctx, 500, "Error interno: " + ex.Message);
            }
        });

        // Calls that need the bearer token: 401 {"Message"} if it is missing or invalid.
        var seg = app.MapGroup("/WebApiSeguridad/api");
        var segAut = app.MapGroup("/WebApiSeguridad/api").AddEndpointFilter(Autorizar);
        var ag = app.MapGroup("/movilagenda2/api");
        var agAut = app.MapGroup("/movilagenda2/api").AddEndpointFilter(Autorizar);
        var geoAut = app.MapGroup("/WebApiGeo/api").AddEndpointFilter(Autorizar);
        var maps = app.MapGroup("/maps/api");

        #region Security API
        // E1
        seg.MapPost("/authenticate/login", async (HttpRequest req) =>
        {
            var r = await Leer<TokenRequest>(req);
            var u = st.Login(r.UserName, r.Password);
            if (u == null) return Results.Json(new { Message = "Usuario y/o contraseña incorrecta" }, statusCode: 401);
            return Results.Json(new { Token = Token.Emitir(u), RolUsuarios = new[] { new { RolId = u.RolId } } });
        });
        // E2 (+ household and doctor data)
        segAut.MapGet("/usuario", (HttpContext ctx) => Results.Json(st.UsuarioInfo(UsuarioDe(ctx))));
        // E3
        seg.MapPost("/authenticate/envioNotificacion", async (HttpRequest req) =>
        {
            var msg = st.Notificar(await Leer<NotificacionRequest>(req));
            return msg == null ? Results.Json(new { Message = "La cédula ingresada no corresponde a un usuario registrado" }, statusCode: 400) : Results.Json(new { Mensaje = msg });
        });
        // E4
        seg.MapPost("/usuario/registroUsuario", async (HttpRequest req) =>
        {
            var (error, personaId, usuarioId, uear) = st.Registrar(await Leer<RegistroUsuarioRequest>(req));
            return error != null ? Results.Json(new { Message = error }, statusCode: 400) : Results.Json(new { m_Item1 = personaId, m_Item2 = usuarioId, m_Item3 = uear });
        });
        // X2
        segAut.MapPost("/usuario/cambioContrasena", async (HttpContext ctx) =>
        {
            var (ok, msg) = st.CambiarContrasena(await Leer<CambioContrasenaRequest>(ctx.Request), UsuarioDe(ctx));
            return Results.Json(new { EsCambiada = ok, Mensaje = msg });
        });
        #endregion

        #region Agenda API
        // E5 (no token)
        ag.MapPost("/persona", async (HttpRequest req) => Results.Json(st.RegistroCivilBuscar((await Leer<RegistroCivilRequest>(req)).Cedula)));
        // E7, E8
        agAut.MapPost("/encuesta", async (HttpRequest req) => Results.Json(st.Encuesta((await Leer<EncuestaRequest>(req)).EncuestaId)));
        agAut.MapPost("/encuesta/GuardarEncuesta", async (HttpRequest req) => Results.Json(st.GuardarEncuesta(await Leer<EncuestaRequest>(req))));
        // E9 (GET) and E10 (POST) share the path
        agAut.MapGet("/busqueda", (HttpRequest req) =>
        {
            var d = st.Direccion(long.TryParse(Param(req, "pacienteId"), out var id) ? id : 0);
            return d == null ? Results.Json(new { Message = "Paciente no encontrado" }, statusCode: 404) : Results.Json(d);
        });
        agAut.MapPost("/busqueda", async (HttpRequest req) => Results.Json(st.Busqueda(await Leer<BusquedaRequest>(req))));
        // E11, E12, X1
        agAut.MapPost("/busqueda/buscarPacienteEspecial", async (HttpRequest req) => Results.Json(st.BusquedaEspecial(await Leer<BusquedaRequest>(req))));
        agAut.MapPost("/persona/RegistrarPersonaPorMedico", async (HttpRequest req) =>
        {
            var (ok, result) = st.RegistrarPersonaPorMedico(await Leer<RegistroUsuarioRequest>(req));
            return Results.Json(new { IsSuccess = ok, Result = result, Message = ok ? "Persona registrada" : result });
        });
        agAut.MapPost("/persona/actualizarDatos", async (HttpRequest req) => Results.Json(new { Mensaje = st.ActualizarDatos(await Leer<DatosBasicosRequest>(req)) }));
        // E13, E14
        agAut.MapPost("/servicio/obtenerservicio_v1", async (HttpRequest req) => Results.Json(st.Servicios(await Leer<ServicioRequest>(req))));
        agAut.MapPost("/servicio", async (HttpRequest req) => Results.Json(st.ServiciosReferencia(await Leer<ServicioRequest>(req))));
        // E15, E16
        agAut.MapPost("/motivo/ObtenerMotivos", async (HttpRequest req) => Results.Json(st.Motivos((await Leer<ServicioMotivoRequest>(req)).ServicioId)));
        agAut.MapGet("/motivo", (HttpRequest req) => Results.Json(st.MotivosReferencia(short.TryParse(Param(req, "servicioId"), out var s) ? s : (short)0)));
        // E17
        agAut.MapPost("/disponibilidad/disponibilidadEstablecimiento", async (HttpRequest req) => Results.Json(st.Establecimientos(await Leer<EstablecimientoSaludRequest>(req))));
        // E18, E19, E20
        agAut.MapGet("/disponibilidad/disponibilidadFechasServicioMotivo", (HttpRequest req) => FechasLibres(req, 3, false));
        agAut.MapGet("/disponibilidad/disponibilidadFechasCalificacion", (HttpRequest req) => FechasLibres(req, 3, true));
        agAut.MapGet("/disponibilidad/disponibilidadFechas", (HttpRequest req) => FechasLibres(req, 7, false));
        // E21, E22
        agAut.MapPost("/disponibilidad", async (HttpRequest req) => Results.Json(st.Disponibilidad(await Leer<DisponibilidadRequest>(req))));
        agAut.MapPost("/disponibilidad/disponibilidadAgenda", async (HttpRequest req) => Results.Json(st.Agenda(await Leer<AgendaRequest>(req))));
        // E23, E24, E25
        agAut.MapPost("/cita", async (HttpRequest req) =>
        {
            var (resultado, mensaje, citaId) = st.Agendar(await Leer<CitaRequest>(req));
            return Results.Json(new { Resultado = resultado, Mensaje = mensaje, CitaId = citaId });
        });
        agAut.MapDelete("/cita", async (HttpRequest req) =>
        {
            var id = long.TryParse(Param(req, "citaId"), out var q) ? q : (await Leer<CancelarCitaRequest>(req)).CitaId;
            var (resultado, mensaje) = st.Cancelar(id);
            return Results.Json(new { Resultado = resultado, Mensaje = mensaje, CitaId = id });
        });
        agAut.MapPost("/cita/especial", async (HttpRequest req) =>
        {
            var (id, mensaje) = st.CitaEspecial(await Leer<CitaDomiciliariaRequest>(req));
            return Results.Json(new { Resultado = id != 0 ? 0 : 1, Mensaje = mensaje, CitaId = id });
        });
        // E26
        agAut.MapPost("/historial/vigentesPersona", async (HttpRequest req) => Results.Json(st.Historial(await Leer<CitaHistorialRequest>(req))));
        // E27
        agAut.MapPost("/medico/marcarcita", async (HttpRequest req) => Results.Json(st.Marcar(await Leer<MarcacionCitaModel>(req))));
        // E28, E29, E30
        agAut.MapPost("/horario", async (HttpContext ctx) =>
        {
            var r = await Leer<HorarioRequest>(ctx.Request);
            return Results.Json(st.Horarios(UsuarioO(r.UsuarioId, ctx)));
        });
        agAut.MapPost("/horario/NoAtencion", async (HttpContext ctx) =>
        {
            var r = await Leer<HorarioNoAtencionRequest>(ctx.Request);
            r.UsuarioId = UsuarioO(r.UsuarioId, ctx);
            return Results.Json(st.NoAtencion(r));
        });
        agAut.MapPost("/horario/MedicoBloqueo", async (HttpContext ctx) =>
        {
            var r = await Leer<BloqueoRequest>(ctx.Request);
            r.UsuarioId = UsuarioO(r.UsuarioId, ctx);
            var (ok, msg) = st.NuevoBloqueo(r);
            return Results.Json(new { Mensaje = msg, EsRegistrada = ok });
        });
        // X3
        agAut.MapPost("/dashboard/citasPorTipo", async (HttpRequest req) => Results.Json(st.CitasPorTipo(await Leer<DashboardRequest>(req))));
        #endregion

        // E31: the reply is a JSON string
        geoAut.MapPost("/GeoSeguimiento/registrarDireccionAislamiento", async (HttpRequest req) => Results.Json(st.Aislamiento(await Leer<UbicacionRequest>(req))));

        // G1-G3
        maps.MapGet("/place/autocomplete/json", (HttpRequest req) => Results.Json(st.Autocompletar(req.Query["input"])));
        maps.MapGet("/place/details/json", (HttpRequest req) => Results.Json(st.Detalle(Param(req, "placeid") ?? Param(req, "place_id"))));
        maps.MapGet("/geocode/json", (HttpRequest req) => Results.Json(st.Geocodificar(req.Query["latlng"])));

        return app;

        IResult FechasLibres(HttpRequest req, int canalPorDefecto, bool calificacion) =>
            Results.Json(st.FechasDisponibles(long.TryParse(Param(req, "establecimientoId"), out var e) ? e : 0, int.TryParse(Param(req, "servicioId"), out var s) ? s : 0,
                int.TryParse(Param(req, "canalId"), out var c) ? c : canalPorDefecto, calificacion));
    }

    private static async ValueTask<object> Autorizar(EndpointFilterInvocationContext ctx, EndpointFilterDelegate next)
    {
        var h = ctx.HttpContext.Request.Headers.Authorization.ToString();
        var token = h.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? h[7..] : h;
        var id = Token.Validar(token);
        var st = ctx.HttpContext.RequestServices.GetRequiredService<Store>();
        if (id == null || st.U(id.Value) == null) return Results.Json(new { Message = "Sesión no válida o expirada" }, statusCode: 401);
        ctx.HttpContext.Items["UsuarioId"] = id.Value;
        return await next(ctx);
    }

    private static long UsuarioDe(HttpContext ctx) => (long)ctx.Items["UsuarioId"];

    private static long UsuarioO(long id, HttpContext ctx) => id != 0 ? id : UsuarioDe(ctx);

    /// <summary>A query parameter, else a header of that name (E16 sends its dictionary as "headers").</summary>
    private static string Param(HttpRequest req, string nombre)
    {
        var v = req.Query[nombre].ToString();
        if (string.IsNullOrEmpty(v)) v = req.Headers[nombre].ToString();
        return string.IsNullOrEmpty(v) ? null : v;
    }

    /// <summary>The JSON body whatever its Content-Type; an empty body gives a new T.</summary>
    private static async Task<T> Leer<T>(HttpRequest req) where T : new()
    {
        using var sr = new StreamReader(req.Body);
        var texto = await sr.ReadToEndAsync();
        if (string.IsNullOrWhiteSpace(texto)) return new T();
        return JsonSerializer.Deserialize<T>(texto, Json.Opciones) ?? new T();
    }

    private static Task Error(HttpContext ctx, int codigo, string mensaje)
    {
        ctx.Response.StatusCode = codigo;
        return ctx.Response.WriteAsJsonAsync(new { Message = mensaje }, Json.Opciones);
    }
}
