using dratatia.movil.Helpers;
using System;
using Xamarin.Forms;

[assembly: Dependency(typeof(BaseUrl))]
namespace dratatia.movil.Helpers
{
    /// <summary>
    /// Clase BaseUrl, obtiene como dirección base la carpeta donde está instalada la aplicación
    /// </summary>
    public class BaseUrl : IBaseUrl
    {
        /// <summary>
        /// Método que obtiene la dirección base
        /// </summary>
        /// <returns>Devuelve la dirección de la carpeta de la aplicación, terminada en /</returns>
        public string Get()
        {
            return new Uri(AppDomain.CurrentDomain.BaseDirectory).AbsoluteUri.TrimEnd('/') + "/";
        }
    }
}
