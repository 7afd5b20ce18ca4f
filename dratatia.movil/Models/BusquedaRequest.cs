/*
 * Search criteria for a patient, by Identificacion or appointment id, with IncluirDirecciones and
 * IncluirCitas flags that ask for addresses and appointments in the reply.
 */
namespace dratatia.movil.Models
{
    public class BusquedaRequest
    {
        public string Identificacion { get; set; }
        public long PersonaCitaId { get; set; }
        public int EstablecimientoSaludId { get; set; }
        public short ServicioId { get; set; }
        public int ConsultorioId { get; set; }
        public int EmpresaAplicacionId { get; set; }
        public bool IncluirDirecciones { get; set; }
        public bool IncluirCitas { get; set; }
        public int EstadoCitaId { get; set; }

        public BusquedaRequest()
        {
        }
    }
}
