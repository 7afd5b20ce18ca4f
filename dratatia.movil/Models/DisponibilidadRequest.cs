/*
 * Query for open appointment slots, sent with the JSON keys named in its attributes.
 */
using System;
using Newtonsoft.Json;

namespace dratatia.movil.Models
{
    public class DisponibilidadRequest
    {
        [JsonProperty("establecimientoSaludId")]
        public int EstablecimientoSaludId { get; set; }
        [JsonProperty("servicioId")]
        public Int16 ServicioId { get; set; }
        [JsonProperty("pacienteId")]
        public long PacienteId { get; set; }
        [JsonProperty("fecha")]
        public string Fecha { get; set; }
        [JsonProperty("hora")]
        public string Hora { get; set; }
        [JsonProperty("citaPrioridadId")]
        public byte CitaPrioridadId { get; set; }
        [JsonProperty("citaTipoEntregaId")]
        public Int16 CitaTipoEntregaId { get; set; }
        [JsonProperty("citaMotivoId")]
        public Int16 CitaMotivoId { get; set; }
        [JsonProperty("horarioAtencionTipoId")]
        public Int16 HorarioAtencionTipoId { get; set; }
        /// <summary>
        /// This attribute applies to CanalId below, despite the blank line between them.
        /// </summary>
        [JsonProperty("canalId")]

        public int CanalId { get; set; }

        /// <summary>
        /// CitaPadreId and ConsultorioId have no attribute, so they serialize under their C# names
        /// unless the serializer settings rename them.
        /// </summary>
        public long CitaPadreId { get; set; }

        public int ConsultorioId { get; set; }
        public DisponibilidadRequest()
        {
        }
    }
}
