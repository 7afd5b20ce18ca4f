/*
 * Cancellation request whose single id is serialized under the JSON key citaId.
 */
using Newtonsoft.Json;

namespace dratatia.movil.Models
{
    public class CancelarCitaRequest
    {
        [JsonProperty("citaId")]
        public long CitaId { get; set; }

        public CancelarCitaRequest()
        {
        }
    }
}
