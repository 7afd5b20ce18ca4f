using dratatia.movil.Models;
using dratatia.movil.Services.Dialog;
using dratatia.movil.ViewModels.Base;
using Newtonsoft.Json.Linq;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Clase de utilidades comunes a las plataformas: conexión, dispositivo, token, mapas y permisos
    /// </summary>
    public static class UtilCrossPlataform
    {
        /// <summary>
        /// Cliente HTTP compartido para la geocodificación inversa
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Método que verifica si el dispositivo tiene acceso a internet
        /// </summary>
        /// <returns>Devuelve verdadero si hay acceso a internet</returns>
        public static bool VerificarConexion()
        {
            return Xamarin.Essentials.Connectivity.NetworkAccess == Xamarin.Essentials.NetworkAccess.Internet;
        }

        /// <summary>
        /// Método que obtiene el valor de un claim del contenido de un token JWT
        /// </summary>
        /// <param name="token">Token JWT</param>
        /// <param name="claim">Nombre del claim</param>
        /// <returns>Devuelve el valor del claim, o null si no existe</returns>
        public static string DecodeJWT(string token, string claim)
        {
            // El contenido es la segunda parte del token, en base64url sin relleno.
            string contenido = token.Split('.')[1].Replace('-', '+').Replace('_', '/');
            contenido = contenido.PadRight(contenido.Length + (4 - contenido.Length % 4) % 4, '=');

            JObject claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(contenido)));
            return (string)claims[claim];
        }

        /// <summary>
        /// Método que obtiene la dirección MAC de la primera interfaz de red activa
        /// </summary>
        /// <returns>Devuelve la dirección MAC, o vacío si no se puede leer</returns>
        public static string ObtenerMac()
        {
            try
            {
                NetworkInterface interfaz = NetworkInterface.GetAllNetworkInterfaces()
                    .FirstOrDefault(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
                return interfaz?.GetPhysicalAddress().ToString() ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Método que obtiene la dirección IPv4 del dispositivo
        /// </summary>
        /// <returns>Devuelve la dirección IP, o vacío si no se puede leer</returns>
        public static string ObtenerIp()
        {
            try
            {
                IPAddress direccion = Dns.GetHostAddresses(Dns.GetHostName())
                    .FirstOrDefault(d => d.AddressFamily == AddressFamily.InterNetwork);
                return direccion?.ToString() ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Método que obtiene el país, la ciudad y la calle de unas coordenadas con la
        /// geocodificación inversa de Google Maps
        /// </summary>
        /// <param name="latitud">Latitud</param>
        /// <param name="longitud">Longitud</param>
        /// <returns>Devuelve el detalle de la dirección; sus campos quedan en null si no hay resultado</returns>
        public static async Task<DetalleDireccion> ReverseGeoCoding(double latitud, double longitud)
        {
            string coordenadas = string.Format(CultureInfo.InvariantCulture, "{0},{1}", latitud, longitud);
            string uri = $"{AppSettings.GoogleMapsURL}geocode/json?latlng={coordenadas}&key={AppSettings.GoogleMapsApiKey}";
            JObject respuesta = JObject.Parse(await httpClient.GetStringAsync(uri));

            var detalle = new DetalleDireccion();
            JToken resultado = respuesta["results"]?.FirstOrDefault();
            if (resultado == null)
            {
                return detalle;
            }

            foreach (JToken componente in resultado["address_components"] ?? new JArray())
            {
                var tipos = componente["types"]?.Values<string>().ToList();
                if (tipos == null)
                {
                    continue;
                }
                if (tipos.Contains("country"))
                {
                    detalle.Pais = (string)componente["long_name"];
                }
                else if (tipos.Contains("locality"))
                {
                    detalle.Ciudad = (string)componente["long_name"];
                }
                else if (tipos.Contains("route"))
                {
                    detalle.Direccion = (string)componente["long_name"];
                }
            }
            return detalle;
        }

        /// <summary>
        /// Método que verifica un permiso y, si no está concedido, lo solicita al usuario
        /// </summary>
        /// <param name="permiso">Permiso a verificar</param>
        /// <returns>Devuelve verdadero si el permiso queda concedido</returns>
        public static async Task<bool> ValidarPermiso(Permission permiso)
        {
            if (await CrossPermissions.Current.CheckPermissionStatusAsync(permiso) == PermissionStatus.Granted)
            {
                return true;
            }

            var resultado = await CrossPermissions.Current.RequestPermissionsAsync(permiso);
            return resultado.TryGetValue(permiso, out PermissionStatus estado) && estado == PermissionStatus.Granted;
        }

        /// <summary>
        /// Método que verifica un permiso y, si no está concedido, ofrece abrir la configuración
        /// de la aplicación para habilitarlo
        /// </summary>
        /// <param name="permiso">Permiso a verificar</param>
        /// <returns>Devuelve verdadero si el permiso ya estaba concedido</returns>
        public static async Task<bool> ValidarPermisoConfiguracion(Permission permiso)
        {
            if (await CrossPermissions.Current.CheckPermissionStatusAsync(permiso) == PermissionStatus.Granted)
            {
                return true;
            }

            IDialogService dialogService = Locator.Instance.Resolve<IDialogService>();
            if (await dialogService.ShowConfirmAsync("Debe habilitar el permiso en la configuración de la aplicación. ¿Desea abrir la configuración?", "Permiso", "SI", "NO"))
            {
                CrossPermissions.Current.OpenAppSettings();
            }
            return false;
        }

        /// <summary>
        /// Método que pone en mayúscula la primera letra de un texto
        /// </summary>
        /// <param name="texto">Texto a convertir</param>
        /// <returns>Devuelve el texto con la primera letra en mayúscula</returns>
        public static string UppercaseFirst(string texto)
        {
            if (string.IsNullOrEmpty(texto))
            {
                return string.Empty;
            }
            return char.ToUpper(texto[0]) + texto.Substring(1);
        }
    }
}
