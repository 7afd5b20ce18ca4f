/*
 * Holds the civil registry data for one identity number: first and second names and surnames,
 * birth date as a DateTime, and civil status, nationality and sex as text.
 */
using System;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Datos del registro civil; CodError "1" indica que se encontró la persona.
    /// </summary>
    public class RegistroCivilResponse
    {
        public string CodError { get; set; }
        public string Identificacion { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        /// <summary>
        /// The System import serves this DateTime; if the value is never set, it keeps the default
        /// DateTime.MinValue.
        /// </summary>
        public DateTime FechaNacimiento { get; set; }
        public string EstadoCivil { get; set; }
        public string Nacionalidad { get; set; }
        public string Sexo { get; set; }

        public RegistroCivilResponse()
        {
        }
    }
}
