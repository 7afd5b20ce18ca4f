/*
 * Display row for one daily appointment, kept as strings: GetTipoCita turns the delivery type id
 * into a background color, and CampoValor lays out the details as label and value pairs for a list
 * view.
 */
using System.Collections.Generic;

namespace dratatia.movil.Models
{
    public class ConsultorioCitasDiaria
    {
        public long PersonaCitaId { get; set; }
        public string HoraInicio { get; set; }
        public string Fecha { get; set; }
        public string Identificacion { get; set; }
        public string NombrePaciente { get; set; }
        public string Observacion { get; set; }
        public string EstablecimientoSalud { get; set; }
        public string Servicio { get; set; }
        public string Consultorio { get; set; }
        public string HorarioAtencionTipo { get; set; }
        public string Color { get; set; }
        public string Duracion { get; set; }

        public int CitaTipoEntregaId { get; set; }
        public string GetTipoCita
        {
            get
            {
                // Only ids 1, 2 and 3 have their own color; zero, a negative or any other id falls
                // back to white.
                if (CitaTipoEntregaId == 1)
                {
                    return "#99FFB3"; // Presencial
                }
                else if (CitaTipoEntregaId == 2)
                {
                    return "#99B3FF"; // Vídeollamda
                }
                else if (CitaTipoEntregaId == 3)
                {
                    return "#FF73FF"; // Domiciliaria
                }
                else
                {
                    return "#FFFFFF"; // default
                }
            }
        }

        public List<CampoValorModel> CampoValor
        {
            get
            {
                // A new list is built on each read, so changes made to it are lost; a null Fecha
                // or HoraInicio concatenates as empty text, while the other fields pass through as
                // null.
                return new List<CampoValorModel>
                {
                    new CampoValorModel("Fecha-Hora cita",Fecha +" "+ HoraInicio),
                    new CampoValorModel("Horario Tipo",HorarioAtencionTipo),
                    new CampoValorModel("Establecimiento Salud",EstablecimientoSalud),
                    new CampoValorModel("Servicio",Servicio),
                    new CampoValorModel("Consultorio",Consultorio)
                };
            }
        }
        public string Avatar { get; set; }
        public bool MostrarFecha { get; set; }
        public bool Asistencia { get; set; }

    }
}
