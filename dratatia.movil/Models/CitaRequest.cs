/*
 * Payload to book or reschedule an appointment. Attributed properties use the JSON keys given and
 * the rest keep their C# names. Several ids share names with DisponibilidadResponse, whose
 * CitaTipoEntregaId is an int and needs a cast to fit the Int16 here.
 */
using System;
using Newtonsoft.Json;

namespace dratatia.movil.Models
{
    public class CitaRequest
    {
        [JsonProperty("consultorioId")]
        public int ConsultorioId { get; set; }
        [JsonProperty("personaId")]
        public long PersonaId { get; set; }
        [JsonProperty("pacienteId")]
        public long PacienteId { get; set; }
        [JsonProperty("fechaHora")]
        public string FechaHora { get; set; }
        [JsonProperty("duracion")]
        public Int16 Duracion { get; set; }
        [JsonProperty("citaPrioridadId")]
        public byte CitaPrioridadId { get; set; }
        [JsonProperty("citaTipoEntregaId")]
        public Int16 CitaTipoEntregaId { get; set; }
        /// <summary>
        /// These two ids are serialized under the short keys hactesId and cctejsId, not under their
        /// property names.
        /// </summary>
        [JsonProperty("hactesId")]
        public long HorarioAtencionCitaTipoEntregaServId { get; set; }
        [JsonProperty("cctejsId")]
        public long CitaCondTipoEntrJrqServId { get; set; }
        [JsonProperty("servicioId")]
        public Int16 ServicioId { get; set; }
        [JsonProperty("establecimientoSaludId")]
        public int EstablecimientoSaludId { get; set; }
        /// <summary>
        /// PersonaCitaId goes out as citaId, the same key CancelarCitaRequest uses.
        /// </summary>
        [JsonProperty("citaId")]
        public long PersonaCitaId { get; set; }
        public int CitaMotivoId { get; set; }
        public long CitaPadreId { get; set; }
        public bool EsReagenda { get; set; }
        public int CanalId { get; set; }
        public int HorarioAtencionTipoId { get; set; }
        public long CitaFuturaId { get; set; }
        public bool EsMedico { get; set; }
        public bool MarcarCita { get; set; }
        public long UsuarioMedicoId { get; set; }

        public CitaRequest()
        {
        }
    }
}
