using dratatia.movil.Models;
using System.Threading.Tasks;

namespace dratatia.movil.Services.GoogleMaps
{
    /// <summary>
    /// Interfaz del servicio de lugares de Google Maps
    /// </summary>
    public interface IGoogleMapsApiService
    {
        /// <summary>
        /// Método que obtiene las sugerencias de lugares para un texto
        /// </summary>
        /// <param name="text">Texto a buscar</param>
        /// <returns>Devuelve el resultado del autocompletado</returns>
        Task<GooglePlaceAutoCompleteResult> GetPlaces(string text);

        /// <summary>
        /// Método que obtiene el detalle de un lugar
        /// </summary>
        /// <param name="placeId">Identificador del lugar</param>
        /// <returns>Devuelve el lugar, o null si no se encontró</returns>
        Task<GooglePlace> GetPlaceDetails(string placeId);
    }
}
