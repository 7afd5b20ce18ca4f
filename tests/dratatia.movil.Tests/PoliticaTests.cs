/*
 * Checks that the privacy policy opens as an embedded web page from the patient home, and that the
 * terms of use open from the registration form and go back to it.
 */
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J20: privacy policy and terms of use.</summary>
    public class PoliticaTests
    {
        [Fact]
        public void J20_PoliticaAbreSuDireccion()
        {
            using var p = new Programa();
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Política de privacidad");
            // The quotes keep the multi-word label as one argument of tap.
            var pantalla = p.Hacer("tap \"Política de privacidad\"");
            Assert.Contains("[web] https://www.portal.example/politicas/", pantalla);
        }

        [Fact]
        public void J20_CondicionesDeUsoDesdeElRegistro()
        {
            using var p = new Programa();
            p.Esperar("Registrarse");
            p.Hacer("tap Registrarse");
            p.Hacer("type Cédula 1718181819");
            p.Hacer("tap Buscar");
            p.Esperar("DANIELA");
            // The cédula search must succeed before Continuar leads to the data panel that holds
            // the terms link.
            p.Hacer("tap Continuar");
            p.Hacer("tap \"Ver condiciones de uso\"");
            var pantalla = p.Esperar("CONDICIONES DE USO");
            Assert.Contains("POLÍTICA DE PRIVACIDAD", pantalla);
            Assert.Contains("Fecha de nacimiento", p.Hacer("back"));
        }
    }
}
