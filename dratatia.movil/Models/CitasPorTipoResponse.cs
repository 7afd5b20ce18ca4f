namespace dratatia.movil.Models
{
    /// <summary>
    /// Cantidad de citas de un tipo de entrega.
    /// </summary>
    public class CitasPorTipoResponse
    {
        public int TipoEntregaCitaId { get; set; }
        public string TipoEntregaCita { get; set; }
        public int Cantidad { get; set; }

        public CitasPorTipoResponse()
        {
        }
    }
}
