/*
 * One facility with its availability figure, plus a code and a message that come with the reply.
 */
namespace dratatia.movil.Models
{
    public class EstablecimientoSaludResponse
    {
        public long EstablecimientoId { get; set; }
        public string NombreEstablecimiento { get; set; }
        public double Disponibilidad { get; set; }
        public int Codigo { get; set; }
        public string Mensaje { get; set; }

        public EstablecimientoSaludResponse()
        {
        }
    }
}
