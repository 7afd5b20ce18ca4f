namespace dratatia.movil.Models
{
    /// <summary>
    /// Servicio destino de una interconsulta.
    /// </summary>
    public class Servicio
    {
        public short ServicioId { get; set; }
        public string Nombre { get; set; }

        public Servicio()
        {
        }
    }
}
