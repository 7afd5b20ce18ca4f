/*
 * Agenda data shapes: AgendaRequestModel carries the query filters, AgendaResponseModel receives
 * per-day availability and appointment lists, and AgendaModel groups one day's appointments for
 * display with Citas ready to receive items.
 */
using System;
namespace dratatia.movil.Models
{
    public class AgendaModel
    {
        public DateTime Fecha { get; set; }

        public string FechaLarga { get; set; }
        public string Porcentaje { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<ConsultorioCitasDiariaModel> Citas { get; set; }

        public AgendaModel()
        {
            // Citas starts as an empty ObservableCollection rather than null, so callers can add
            // appointments at once and bound views get change notifications as items arrive.
            Citas = new System.Collections.ObjectModel.ObservableCollection<ConsultorioCitasDiariaModel>();
        }
    }

    public class AgendaRequestModel
    {
        public int establecimientoSaludId { get; set; }
        public int servicioId { get; set; }
        public int consultorioId { get; set; }
        /// <summary>
        /// Both dates travel as strings, so their format is whatever the caller writes.
        /// </summary>
        public string fechaInicio { get; set; }
        public string fechaFin { get; set; }
        public int canalId { get; set; }
        public int filtroId { get; set; }
        public string valorFiltro { get; set; }

        public AgendaRequestModel()
        {
        }
    }

    public class AgendaResponseModel
    {
        public DateTime FechaInicio { get; set; }
        public DateTime FechaFin { get; set; }
        public System.Collections.Generic.List<DisponibilidadDiariaModel> DisponibilidadDiaria { get; set; }
        public System.Collections.Generic.List<ConsultorioCitasDiariaModel> ConsultorioCitasDiaria { get; set; }

        public AgendaResponseModel()
        {
        }
    }
}
