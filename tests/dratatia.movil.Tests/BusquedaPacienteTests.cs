/*
 * Tests the doctor's patient search, opened through Medico.Abrir, by cédula and by cita code. A
 * search runs when a value is typed into a field and that same field is tapped. Results fill the
 * patient data, the Direcciones map pins and the Citas list. A second test checks that an empty
 * field raises no alert and that a failed search clears the patient found before.
 */
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J27: the doctor searches a patient by identification and by cita code.</summary>
    public class BusquedaPacienteTests
    {
        [Fact]
        public void J27_BuscaPorCedulaYPorCodigoDeCita()
        {
            using var p = new Programa();
            Medico.Abrir(p, "Búsqueda de paciente");
            p.Hacer("type Identificación 1712345675");
            var pantalla = p.Hacer("tap Identificación");
            Assert.Contains("MARÍA FERNANDA", pantalla);
            Assert.Contains("0991234567", pantalla);

            // The pin label joins the address and its coordinates.
            Assert.Contains("pines: Av. Mariscal Sucre S12-45 - Calle Cusubamba (-0.242, -78.525)", p.Hacer("tap Direcciones"));
            pantalla = p.Hacer("tap Citas");
            // The expected date is read from seed cita 1005 and formatted MM/dd/yyyy in the
            // invariant culture, so the test does not depend on the current date or on the device
            // culture.
            Assert.Contains("ASISTIDA · " + p.Datos.Citas.First(c => c.CitaId == 1005).FechaHora.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture), pantalla);

            p.Hacer("type Código Cita 1006");
            // A cita code search finds the cita together with its patient, here one that was not
            // attended.
            pantalla = p.Hacer("tap Código Cita");
            Assert.Contains("NO ASISTIÓ", pantalla);
            Assert.Contains("CARLOS ANDRÉS MENA TORRES", pantalla);
        }

        [Fact]
        public void J27_CampoVacioNoBuscaYDesconocidoNoSeEncuentra()
        {
            using var p = new Programa();
            Medico.Abrir(p, "Búsqueda de paciente");
            // A search on the empty field must not raise any alert.
            Assert.DoesNotContain("alerta", p.Hacer("tap Identificación"));
            p.Hacer("type Identificación 1712345675");
            p.Hacer("tap Identificación");

            // The patient not found clears the one found before: data, pins and citas.
            p.Hacer("type Identificación 1700000000");
            p.Hacer("tap Identificación");
            Assert.Contains("Paciente no encontrado", p.Esperar("alerta"));
            // Once the alert is dismissed, the earlier patient's name must be gone.
            Assert.DoesNotContain("MARÍA FERNANDA", p.Hacer("answer Ok"));
            Assert.DoesNotContain("Mariscal Sucre", p.Hacer("tap Direcciones"));
            Assert.DoesNotContain("ASISTIDA", p.Hacer("tap Citas"));
        }
    }
}
