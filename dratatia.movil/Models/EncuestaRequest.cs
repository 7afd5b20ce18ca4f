/*
 * Survey answer submission; the answer list goes out under listadoPreguntaValoracion, which
 * differs from the property name ListaPreguntaValoracion, so a rename must keep the attribute.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
namespace dratatia.movil.Models
{
    public class EncuestaRequest
    {
        [JsonProperty("encuestaId")]
        public int EncuestaId { get; set; }
        [JsonProperty("listadoPreguntaValoracion")]
        public List<PreguntaValoracion> ListaPreguntaValoracion { get; set; }
        [JsonProperty("usuarioEmpresaAplicacionRolId")]
        public long UsuarioEmpresaAplicacionRolId { get; set; }
        [JsonProperty("personaId")]
        public long PersonaId { get; set; }
        [JsonProperty("usuarioId")]
        public long UsuarioId { get; set; }

        public EncuestaRequest()
        {
        }
    }
}
