/*
 * Turns the fingerprint login on and off from the configuration page and checks that
 * AppSettings.IsFingerPrint follows each change.
 */
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J5: the fingerprint setting.</summary>
    public class ConfiguracionTests
    {
        [Fact]
        public void J5_HabilitaYDeshabilitaLaHuellaDigital()
        {
            using var p = new Programa();
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Agenda tu cita");
            // The home's tile (the menu's "Configuración" is a heading).
            p.Hacer("tap " + p.Pantalla.Elements.Last(e => e.Text == "Configuración").Number);
            p.Esperar("Huella Digital");

            p.Hacer("tap \"Habilitar huella digital\"");
            p.Esperar("Huella digital habilitada");
            // After each alert the button offers the opposite action, which shows that the setting
            // switched.
            Assert.Contains("Deshabilitar huella digital", p.Hacer("answer Aceptar"));
            Assert.True(AppSettings.IsFingerPrint);

            p.Hacer("tap \"Deshabilitar huella digital\"");
            p.Esperar("Huella digital deshabilitada");
            Assert.Contains("Habilitar huella digital", p.Hacer("answer Aceptar"));
            Assert.False(AppSettings.IsFingerPrint);
        }
    }
}
