/*
 * Weekdays of a service schedule as seven flags, set from a list of Spanish day names.
 */
using System;
using System.Collections.Generic;

namespace dratatia.movil.Models
{
    public class DiasAtencionModel
    {
        public DiasAtencionModel()
        {

        }
        public DiasAtencionModel(List<string> dias)
        {
            // Matching is exact and case-sensitive on unaccented upper-case names, so 'Lunes' or
            // 'MIÉRCOLES' leave their flag false; duplicates are harmless, unknown names are
            // ignored and a null list throws.
            if (dias.Contains("LUNES"))
                Lunes = true;
            if (dias.Contains("MARTES"))
                Martes = true;
            if (dias.Contains("MIERCOLES"))
                Miercoles = true;
            if (dias.Contains("JUEVES"))
                Jueves = true;
            if (dias.Contains("VIERNES"))
                Viernes = true;
            if (dias.Contains("SABADO"))
                Sabado = true;
            if (dias.Contains("DOMINGO"))
                Domingo = true;
        }
        public bool Lunes { get; set; }
        public bool Martes { get; set; }
        public bool Miercoles { get; set; }
        public bool Jueves { get; set; }
        public bool Viernes { get; set; }
        public bool Sabado { get; set; }
        public bool Domingo { get; set; }
    }

}
