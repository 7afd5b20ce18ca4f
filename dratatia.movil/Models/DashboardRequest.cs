/*
 * Dashboard query for one consultorio over a date range; the end date goes out under the
 * all-lowercase key fechafin, while the start uses fechaInicio.
 */
using System;
using Newtonsoft.Json;

namespace dratatia.movil.Models
{
    public class DashboardRequest
    {
        [JsonProperty("fechaInicio")]
        public DateTime FechaInicio { get; set; }
        [JsonProperty("fechafin")]
        public DateTime FechaFin { get; set; }
        [JsonProperty("consultorioId")]
        public int ConsultorioId { get; set; }

        public DashboardRequest()
        {
        }
    }
}
