/*
 * Filter for an appointment history query; each property is serialized under the lower camel JSON
 * key its attribute names, and FechaDesde and FechaHasta are sent as plain strings in whatever
 * format the caller supplies.
 */
using Newtonsoft.Json;

namespace dratatia.movil.Models
{
    public class CitaHistorialRequest
    {
        [JsonProperty("pacienteId")]
        public long PacienteId { get; set; }
        [JsonProperty("personaId")]
        public long PersonaId { get; set; }
        [JsonProperty("fechaDesde")]
        public string FechaDesde { get; set; }
        [JsonProperty("fechaHasta")]
        public string FechaHasta { get; set; }
        [JsonProperty("citaEstadoId")]
        public int CitaEstadoId { get; set; }
        [JsonProperty("servicioId")]
        public int ServicioId { get; set; }
        [JsonProperty("personaPacienteId")]
        public long PersonaPacienteId { get; set; }
        [JsonProperty("usuarioId")]
        public long UsuarioId { get; set; }
        public CitaHistorialRequest()
        {
        }
    }
}
