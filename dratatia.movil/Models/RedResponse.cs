namespace dratatia.movil.Models
{
    /// <summary>
    /// Red de salud que puede elegir el usuario.
    /// </summary>
    public class RedResponse
    {
        public int RedId { get; set; }
        public string Nombre { get; set; }
        public string Imagen { get; set; }

        public RedResponse()
        {
        }
    }
}
