/*
 * Holds login credentials together with device details: app id, operating system, version, network
 * addresses and notification player id.
 */
namespace dratatia.movil.Models
{
    /// <summary>
    /// Credenciales y datos del dispositivo para iniciar sesión.
    /// </summary>
    public class TokenRequest
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Mixed-case names such as empAppId stay as written, and default Json.NET serialization
        /// uses them verbatim as keys.
        /// </summary>
        public int empAppId { get; set; }
        public string sistemaOperativo { get; set; }
        public string version { get; set; }
        public string macAddr { get; set; }
        public string ipAddr { get; set; }
        public string playerId { get; set; }

        public TokenRequest()
        {
        }
    }
}
