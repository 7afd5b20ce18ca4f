using dratatia.movil.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace dratatia.movil.Services.GoogleMaps
{
    /// <summary>
    /// Clase GoogleMapsApiService, consulta la API web de lugares de Google Maps
    /// </summary>
    public class GoogleMapsApiService : IGoogleMapsApiService
    {
        /// <summary>
        /// Cliente HTTP compartido por todas las instancias del servicio
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Método que obtiene las sugerencias de lugares para un texto
        /// </summary>
        /// <param name="text">Texto a buscar</param>
        /// <returns>Devuelve el resultado del autocompletado</returns>
        public async Task<GooglePlaceAutoCompleteResult> GetPlaces(string text)
        {
            string uri = $"{AppSettings.GoogleMapsURL}place/autocomplete/json?input={Uri.EscapeDataString(text)}&key={AppSettings.GoogleMapsApiKey}";
            string json = await httpClient.GetStringAsync(uri);

            return JsonConvert.DeserializeObject<GooglePlaceAutoCompleteResult>(json);
        }

        /// <summary>
        /// Método que obtiene el detalle de un lugar
        /// </summary>
        /// <param name="placeId">Identificador del lugar</param>
        /// <returns>Devuelve el lugar, o null si no se encontró</returns>
        public async Task<GooglePlace> GetPlaceDetails(string placeId)
        {
            string uri = $"{AppSettings.GoogleMapsURL}place/details/json?placeid={Uri.EscapeDataString(placeId)}&key={AppSettings.GoogleMapsApiKey}";
            JObject respuesta = JObject.Parse(await httpClient.GetStringAsync(uri));

            return (string)respuesta["status"] == "OK" ? new GooglePlace(respuesta) : null;
        }
    }
}
