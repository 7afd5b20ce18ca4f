/*
 * Calendar day cell built from a date string; it exposes the Spanish month abbreviation, the day
 * number and the weekday name for display.
 */
using System;
using System.Globalization;

namespace dratatia.movil.Models
{
    public class DiaDisponibilidadAgenda
    {
        public string FechaString { get; set; }
        public DateTime FechaDia
        {
            get
            {
                // Parsed with the current culture on every read, and each derived property repeats
                // this parse; text it cannot parse throws FormatException.
                return Convert.ToDateTime(FechaString);
            }
        }

        public string MesTexto
        {
            get
            {
                return new CultureInfo("es-ES").DateTimeFormat.GetAbbreviatedMonthName(FechaDia.Month);
            }
        }

        public string DiaNumero
        {
            get
            {
                return FechaDia.Day.ToString();
            }
        }


        public string DiaTexto
        {
            get
            {
                return new CultureInfo("es-ES").DateTimeFormat.GetDayName(FechaDia.DayOfWeek);
            }
        }

        public DiaDisponibilidadAgenda()
        {
        }
    }
}
