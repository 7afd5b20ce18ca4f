/*
 * Appointment model used in agenda and search results. From its stored properties it derives a
 * delivery type color, a short date string, attendance flags taken from the Estado text and a
 * label and value list for detail views, all computed anew on each read.
 */
using System;
using System.Collections.Generic;

namespace dratatia.movil.Models
{
    public class ConsultorioCitasDiariaModel
    {
        public EnumCitatipoEntrega enumCitaTipoEntrega { get; set; }
        public ConsultorioCitasDiariaModel()
        {
        }
        public long IdCitaPaciente { get; set; }

        public int PersonaCitaPadreId { get; set; }
        public long IdPaciente { get; set; }
        public DateTime FechaCita { get; set; }
        public string HoraCita { get; set; }
        public string Estado { get; set; }

        public Int16 ServicioId { get; set; }
        public string Especialidad { get; set; }

        public int EstablecimientoSaludId { get; set; }
        public string EstablecimientoSalud { get; set; }
        public string Medico { get; set; }
        public string Paciente { get; set; }
        public string NumeroDocumento { get; set; }
        public int Agente { get; set; }
        public string NumeroHC { get; set; }
        public string Adscrito { get; set; }

        public int TipoEntregaCitaId { get; set; }
        public string TipoEntregaCita { get; set; }

        public bool Cancelada { get; set; }

        public string HorarioAtencionTipo { get; set; }
        public int HorarioAtencionTipoId { get; set; }
        public bool IsVisible { get; set; }

        // Cambio de Color por Tipo de Cita
        public string GetTipoCita
        {
            get
            {
                // Keys on TipoEntregaCitaId, not on enumCitaTipoEntrega; ids other than 1, 2 and 3
                // fall through to white.
                if (TipoEntregaCitaId == 1)
                {
                    return "#99FFB3"; // Presencial
                }
                else if (TipoEntregaCitaId == 2)
                {
                    return "#99B3FF"; // Vídeollamada
                }
                else if (TipoEntregaCitaId == 3)
                {
                    return "#FF73FF"; // Domiciliaria
                }

                return "#FFFFFF"; // Default
            }
        }

        public bool MostrarFecha { get; set; }
        public List<CampoValorModel> CampoValor
        {
            get
            {
                // Built fresh on every read. The date part uses ToShortDateString, so its order
                // follows the device culture; the 'Servicio' label shows Especialidad and the
                // 'Consultorio' label shows Medico.
                return new List<CampoValorModel>
                {
                    new CampoValorModel("Fecha-Hora cita",FechaCita.ToShortDateString()+" "+HoraCita),
                    new CampoValorModel("Horario Tipo",HorarioAtencionTipo),
                    new CampoValorModel("Establecimiento Salud",EstablecimientoSalud),
                    new CampoValorModel("Servicio",Especialidad),
                    new CampoValorModel("Consultorio",Medico)
                };
            }
        }

        public string Avatar { get; set; }
        public bool Asistencia { get; set; }

        public string GetFechaCita
        {
            get
            {
                // Same culture-dependent short date as the first CampoValor entry.
                return this.FechaCita.ToShortDateString();
            }
        }

        public bool IsAsistida
        {
            get
            {
                // Estado is upper-cased before an exact comparison, so 'asistida' counts; a null
                // or empty Estado returns false without reaching ToUpper.
                if (string.IsNullOrEmpty(Estado) || !Estado.ToUpper().Equals("ASISTIDA"))
                {
                    return false;
                }
                return true;
            }
        }

        public bool IsNoAsistida
        {
            get
            {
                // The match text carries an accented Ó, so 'no asistió' matches after upper-casing
                // but 'NO ASISTIO' without the accent does not; IsAsistida and IsNoAsistida are
                // never both true.
                if (string.IsNullOrEmpty(Estado) || !Estado.ToUpper().Equals("NO ASISTIÓ"))
                {
                    return false;
                }
                return true;
            }
        }
        public string EstadoAnterior { get; set; }
    }
}
