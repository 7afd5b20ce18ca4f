/*
 * Calendar event entry with id, title, start, end and link, plus an integer percentage mapped to a
 * Xamarin.Forms color.
 */
using System;
using Xamarin.Forms;

namespace dratatia.movil.Models
{
    public class DisponibilidadModel
    {
        public string id { get; set; }
        public string title { get; set; }
        public DateTime start { get; set; }
        public DateTime end { get; set; }
        public string url { get; set; }

        public int Porcentaje { get; set; }

        public Color GetColor
        {
            get
            {
                // Same bands as DisponibilidadDiariaModel.GetColor but on an int: 26 through 50 is
                // yellow, 1 through 25 orange and 0 red, while a negative value or one over 100 is
                // gray.
                if ((Porcentaje <= 100) && (Porcentaje > 50))
                {
                    return Color.Green;
                }
                else if ((Porcentaje > 25) && (Porcentaje <= 50))
                {
                    return Color.Yellow;
                }
                else if ((Porcentaje > 0) && (Porcentaje <= 25))
                {
                    return Color.Orange;
                }
                else if (Porcentaje == 0)
                {
                    return Color.Red;
                }
                else
                {
                    return Color.Gray;
                };
            }
        }


    }
}
