/*
 * Drives the patient app through the home-isolation flow and checks what reaches the in-memory
 * server data in p.Datos. Each test builds its own Programa in a using block, logs in the same
 * patient, sends text commands ("tap", "answer") and reads back the rendered screen. The first
 * test stores a position and its address, the second turns the GPS off and expects nothing stored,
 * and the third starts and then stops location tracking from the home page.
 */
using Xamarin.Essentials;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J13: the home-isolation address and the home's tracking.</summary>
    public class AislamientoTests
    {
        [Fact]
        public void J13_PacienteRegistraSuUbicacionDeAislamiento()
        {
            using var p = new Programa();
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Aislamiento");
            var pantalla = p.Hacer("tap Aislamiento");
            Assert.Contains("MARÍA,  dando cumplimiento al protocolo", pantalla);
            // The map pin's coordinates are the same ones later asserted on the saved record's
            // Latitud and Longitud.
            Assert.Contains("pines: Ubicación actual (-0.2201, -78.5123)", p.Hacer("tap Obtener posición actual"));
            p.Hacer("tap Continuar");
            // The record already exists when the "tap Continuar" command returns, before the
            // success alert is awaited; Assert.Single also fails if the tap stored two records.
            var registro = Assert.Single(p.Datos.Aislamientos);
            Assert.Contains("Ubicación registrada correctamente", p.Esperar("Ubicación registrada"));
            Assert.Equal(1, registro.PersonaId);
            Assert.Equal(-0.2201, registro.Latitud);
            Assert.Equal(-78.5123, registro.Longitud);
            // the address found for the position
            Assert.Equal("Calle García Moreno", registro.Calle);
            // Only Calle is compared exactly; Ciudad only has to be filled.
            Assert.False(string.IsNullOrEmpty(registro.Ciudad));
            Assert.Contains("Triaje COVID", p.Hacer("answer Aceptar"));
        }

        [Fact]
        public void J13_ConElGpsApagadoPideHabilitarloYNoRegistra()
        {
            using var p = new Programa();
            // The GPS is switched off before login, so the alert already shows when the page opens
            // and shows again on each "Obtener posición actual" tap.
            Geolocation.IsEnabled = false;
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Aislamiento");
            p.Hacer("tap Aislamiento");
            Assert.Contains("Debe habilitar el GPS para obtener su ubicación", p.Esperar("Debe habilitar el GPS"));
            p.Hacer("answer Aceptar");
            Assert.Contains("Debe habilitar el GPS para obtener su ubicación", p.Hacer("tap Obtener posición actual"));
            p.Hacer("answer Aceptar");
            p.Hacer("tap Continuar");
            // With no position to send, Continuar must not add any isolation record.
            Assert.Empty(p.Datos.Aislamientos);
        }

        [Fact]
        public void J13_ElInicioIniciaYDetieneElSeguimiento()
        {
            using var p = new Programa();
            p.Ingresar("1712345675", "Paciente1*");
            // The home page shows the tracking controls. Aceptar starts tracking and reports the
            // position, which sets AppSettings.EsServicioIniciado, and Detener reports "Cancelled"
            // and clears it.
            p.Esperar("Detener");
            Assert.Contains("Ubicación -0.2201, -78.5123", p.Hacer("tap Aceptar"));
            Assert.True(AppSettings.EsServicioIniciado);
            Assert.Contains("Cancelled", p.Hacer("tap Detener"));
            Assert.False(AppSettings.EsServicioIniciado);
        }
    }
}
