using System;
using System.Collections.Generic;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Datos de una persona buscada por el médico; Codigo indica si está registrada (0), es vulnerable sin registro (1) o fue rechazada (99).
    /// </summary>
    public class PersonaModel
    {
        public long PersonaId { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        public string NombreCompleto { get; set; }
        public string Documento { get; set; }
        public string EstadoCivil { get; set; }
        public string Nacionalidad { get; set; }
        public string SexoNombre { get; set; }
        public int SexoId { get; set; }
        public string FechaNacimiento { get; set; }
        public DateTime FechaNacimientoDate { get; set; }
        public string Edad { get; set; }
        public List<TelefonoModel> Telefono { get; set; }
        public string Correos { get; set; }
        public string Email { get; set; }
        public int Codigo { get; set; }

        public PersonaModel()
        {
        }
    }
}
