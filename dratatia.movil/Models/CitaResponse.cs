/*
 * Booking reply; the constructor presets Resultado to -1 and CitaId to 0, so those values remain
 * when the JSON omits them.
 */
namespace dratatia.movil.Models
{
    public class CitaResponse
    {
        public int Resultado { get; set; }
        public string Mensaje { get; set; }
        public long CitaId { get; set; }

        public CitaResponse()
        {
            Resultado = -1;
            CitaId = 0;
        }
    }
}
