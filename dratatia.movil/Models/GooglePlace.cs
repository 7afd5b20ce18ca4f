/*
 * Place read from a Google Places details reply; the constructor takes the name and coordinates
 * from under result and keeps the whole reply as text in Raw.
 */
using Newtonsoft.Json.Linq;

namespace dratatia.movil.Models
{
    public class GooglePlace
    {
        public string Name { get; set; }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public string Raw { get; set; }

        public string City { get; set; }

        public GooglePlace(JObject jsonObject)
        {

            // A reply that lacks result or geometry makes the chained indexers reach null, and the
            // constructor throws.
            Name = (string)jsonObject["result"]["name"];
            Latitude = (double)jsonObject["result"]["geometry"]["location"]["lat"];
            Longitude = (double)jsonObject["result"]["geometry"]["location"]["lng"];
            Raw = jsonObject.ToString();
        }
    }
}
