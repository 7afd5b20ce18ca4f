using System.Collections.Generic;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Usuario que inició sesión, con sus datos personales, su núcleo familiar y, si es médico, sus datos de médico.
    /// </summary>
    public class Usuario
    {
        public long UsuarioId { get; set; }
        public long PersonaId { get; set; }
        public string Identificacion { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        public string Direccion { get; set; }
        public string Telefono { get; set; }
        public string Correo { get; set; }
        public double Latitud { get; set; }
        public double Longitud { get; set; }
        public long EstablecimientoId { get; set; }
        public string NombreEstablecimiento { get; set; }
        public List<NucleoResponse> Nucleos { get; set; }
        public MedicoInfoModel Medico { get; set; }

        public Usuario()
        {
        }
    }
}
