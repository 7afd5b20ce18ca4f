// Stands in for the app's servers (agenda, security and geo-tracking web APIs, and the maps web API) on this machine.
// Token helper: signs and checks the JWT (HMAC-SHA256) that the security API issues at sign-in.
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace AgendaApi;

public static class Token
{
    // Local key, new at every start: tokens of an earlier run are refused (401 = forced logout).
    private static readonly byte[] Clave = RandomNumberGenerator.GetBytes(32);

    public static string Emitir(Usuario u)
    {
        var cabecera = new { alg = "HS256", typ = "JWT" };
        var ahora = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        var carga = new Dictionary<string, object>
        {
            ["sub"] = u.UsuarioId.ToString(),
            ["UsuarioId"] = u.UsuarioId,
            ["UsuarioEmpresaAplicacionRolId"] = u.UsuarioEmpresaAplicacionRolId,
            ["RolId"] = u.RolId,
            ["iat"] = ahora,
            ["exp"] = ahora + 365L * 24 * 3600
        };
        var datos = B64(JsonSerializer.SerializeToUtf8Bytes(cabecera)) + "." + B64(JsonSerializer.SerializeToUtf8Bytes(carga));
        return datos + "." + B64(Firmar(datos));
    }

    /// <summary>UsuarioId of a valid token, else null.</summary>
    public static long? Validar(string token)
    {
        if (string.IsNullOrWhiteSpace(token)) return null;
        var partes = token.Trim().Split('.');
        if (partes.Length != 3) return null;
        try
        {
            var firma = DeB64(partes[2]);
            if (!CryptographicOperations.FixedTimeEquals(firma, Firmar(partes[0] + "." + partes[1]))) return null;
            using var doc = JsonDocument.Parse(DeB64(partes[1]));
            var raiz = doc.RootElement;
            if (raiz.TryGetProperty("exp", out var exp) && exp.GetInt64() < DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return null;
            return raiz.GetProperty("UsuarioId").GetInt64();
        }
        catch (Exception) { return null; }
    }

    private static byte[] Firmar(string datos) => HMACSHA256.HashData(Clave, Encoding.ASCII.GetBytes(datos));

    private static string B64(byte[] b) => Convert.ToBase64String(b).TrimEnd('=').Replace('+', '-').Replace('/', '_');

    private static byte[] DeB64(string s)
    {
        s = s.Replace('-', '+').Replace('_', '/');
        return Convert.FromBase64String(s.PadRight(s.Length + (4 - s.Length % 4) % 4, '='));
    }
}
