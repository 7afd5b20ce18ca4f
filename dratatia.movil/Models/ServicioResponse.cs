using System.Collections.Generic;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Servicio que puede agendar el paciente; el servicio 0 agrupa los servicios secundarios.
    /// </summary>
    public class ServicioResponse
    {
        public int ServicioId { get; set; }
        public string Nombre { get; set; }
        public string Mensaje { get; set; }
        public List<ServicioSecundario> LstServicioSecundario { get; set; }

        public ServicioResponse()
        {
        }
    }
}
