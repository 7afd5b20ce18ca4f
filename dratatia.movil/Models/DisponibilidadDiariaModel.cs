/*
 * Per-day availability for a consultorio, with a Xamarin.Forms color derived from the available
 * percentage.
 */
using System;
using Xamarin.Forms;

namespace dratatia.movil.Models
{
    public class DisponibilidadDiariaModel
    {
        public DateTime Fecha { get; set; }
        public bool Disponible { get; set; }
        public double PorcentajeDisponible { get; set; }
        public double PorcentajeDisponibilidadOverbooking { get; set; }
        public string ColorOcupacion { get; set; }
        public int DuracionCita { get; set; }
        public int ConsultorioId { get; set; }
        public bool DisponibilidadOverbooking { get; set; }

        public Color GetColor
        {
            get
            {
                // Bands: above 50 up to 100 is green, above 25 up to 50 yellow, above 0 up to 25
                // orange and exactly 0 red. So 50 is yellow and 50.5 is green, while negative
                // values, anything over 100 and NaN fall to gray.
                if ((PorcentajeDisponible <= 100) && (PorcentajeDisponible > 50))
                {
                    return Color.Green;
                }
                else if ((PorcentajeDisponible > 25) && (PorcentajeDisponible <= 50))
                {
                    return Color.Yellow;
                }
                else if ((PorcentajeDisponible > 0) && (PorcentajeDisponible <= 25))
                {
                    return Color.Orange;
                }
                else if (PorcentajeDisponible == 0)
                {
                    return Color.Red;
                }
                else
                {
                    return Color.Gray;
                };
            }
        }

        public DisponibilidadDiariaModel()
        {
        }
    }

}
