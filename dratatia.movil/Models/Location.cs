using Xamarin.Forms.Maps;

namespace dratatia.movil.Models
{
    /// <summary>
    /// Punto del mapa con su descripción y el tipo de dirección.
    /// </summary>
    public class Location
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Tipo { get; set; }
        public Position Position { get; set; }

        public Location(int id, string description, string tipo, Position position)
        {
            Id = id;
            Description = description;
            Tipo = tipo;
            Position = position;
        }
    }
}
