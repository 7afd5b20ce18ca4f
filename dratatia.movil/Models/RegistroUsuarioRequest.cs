/*
 * Gathers what a user or person registration sends: names, birth date, password, identification,
 * phone, email, location, nationality, sex, the app id, acceptance of conditions, a reference, and
 * the device's system and version.
 */
using System;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Datos para registrar un usuario o una persona.
    /// </summary>
    public class RegistroUsuarioRequest
    {
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        /// <summary>
        /// The birth date is a DateTime here, whereas PersonaModel keeps FechaNacimiento as text
        /// beside FechaNacimientoDate.
        /// </summary>
        public DateTime FechaNacimientoDate { get; set; }
        public string EstadoCivil { get; set; }
        public string Contrasena { get; set; }
        public string Identificacion { get; set; }
        public string Telefono { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Latitud and Longitud are strings, while DireccionModel stores coordinates as doubles.
        /// </summary>
        public string Latitud { get; set; }
        public string Longitud { get; set; }
        public string Ciudad { get; set; }
        public string Calle { get; set; }
        public string Nacionalidad { get; set; }
        public string Sexo { get; set; }
        public int SexoId { get; set; }
        public int EmpresaAplicacionId { get; set; }
        public bool AceptaCondEnvio { get; set; }
        public string Referencia { get; set; }
        /// <summary>
        /// sistemaOperativo and version use lowercase names, unlike the other properties.
        /// </summary>
        public string sistemaOperativo { get; set; }
        public string version { get; set; }

        public RegistroUsuarioRequest()
        {
        }
    }
}
