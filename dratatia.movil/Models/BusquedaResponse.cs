/*
 * Patient search result that bundles the person, an address list and an appointment list, plus a
 * small phone-number pair type; the lists stay null unless filled, since the constructors set
 * nothing.
 */
using System.Collections.Generic;

namespace dratatia.movil.Models
{
    public class BusquedaResponse
    {
        public PersonaModel Paciente { get; set; }
        public List<DireccionModel> Direcciones { get; set; }
        public List<ConsultorioCitasDiariaModel> Citas { get; set; }
        public long CitaFuturaId { get; set; }

        public BusquedaResponse()
        {
        }
    }

    public class TelefonoModel
    {
        public string Tipo { get; set; }
        public string Numero { get; set; }

        public TelefonoModel()
        {
        }
    }
}
