/*
 * One open slot returned by an availability query; its schedule ids, priority, delivery type and
 * duration share names with fields of CitaRequest.
 */
using System;
namespace dratatia.movil.Models
{
    public class DisponibilidadResponse
    {
        public int ConsultorioId { get; set; }
        public string Consultorio { get; set; }
        public int HorarioAtencionId { get; set; }
        public string TipoHorario { get; set; }
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public string Dia { get; set; }
        public long HorarioAtencionCitaTipoEntregaServId { get; set; }
        public long CitaCondTipoEntrJrqServId { get; set; }
        public byte CitaPrioridadId { get; set; }
        public int CitaTipoEntregaId { get; set; }
        public Int16 Duracion { get; set; }

        public DisponibilidadResponse()
        {
        }
    }
}
