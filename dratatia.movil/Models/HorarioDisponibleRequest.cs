/*
 * Query for free schedule times at a facility for a patient on a date, with channel and reason
 * ids; Fecha and Hora are plain strings.
 */
using System;
namespace dratatia.movil.Models
{
    public class HorarioDisponibleRequest
    {
        public long EstablecimientoSaludId { get; set; }
        public int ServicioId { get; set; }
        public long PacienteId { get; set; }
        public string Fecha { get; set; }
        public string Hora { get; set; }
        public int CanalId { get; set; }
        public Int16 CitaMotivoId { get; set; }

        public HorarioDisponibleRequest()
        {
        }
    }
}
