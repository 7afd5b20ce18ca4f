namespace dratatia.movil.Models
{
    /// <summary>
    /// Tarjeta del profesional: foto, nombre y servicio.
    /// </summary>
    public class EmpleadoModel
    {
        public string Avatar { get; set; }
        public string Name { get; set; }
        public string Team { get; set; }

        public EmpleadoModel()
        {
        }
    }
}
