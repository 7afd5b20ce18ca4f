/*
 * Cancellation reply with a result code, a message and the affected appointment id.
 */
namespace dratatia.movil.Models
{
    public class CancelarCitaResponse
    {
        public int Resultado { get; set; }
        public string Mensaje { get; set; }
        public int CitaId { get; set; }

        public CancelarCitaResponse()
        {
        }
    }
}
