/*
 * Answers the COVID self-triage survey as the seeded patient. It checks the diagnosis text, the
 * single survey the server stored with its weight and answer ids, and which result panel the
 * page's view model turns on. Each yes answer adds weight: a total of 2 sets the potential panel,
 * and 3.5 sets the corona panel.
 */
using System.Linq;
using dratatia.movil.ViewModels.Triage;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J12: COVID self-triage.</summary>
    public class TriajeTests
    {
        /// <summary>Signs María in and answers the survey: travelled?, contact?, illnesses, symptoms.</summary>
        static string Responder(Programa p, bool viaje, string contacto, bool fiebre)
        {
            p.Ingresar("1712345675", "Paciente1*");
            p.Hacer("tap Triaje COVID");
            Assert.Contains("Hola MARÍA, soy SARA", p.Esperar("Continuar"));
            p.Hacer("tap Continuar");
            if (viaje)
                p.Hacer("toggle SI");
            p.Hacer("tap Siguiente");
            // The contact answer is tapped by its label, "SI" or "NO".
            p.Hacer("tap " + contacto);
            p.Hacer("tap Siguiente");
            Assert.Contains("PREGUNTAS DE SINTOMAS", p.Esperar("Dificultad para respirar"));
            if (fiebre)
                p.Hacer("toggle Fiebre");
            p.Hacer("tap Siguiente");
            return p.Esperar("DIAGNÓSTICO");
        }

        /// <summary>The triage page's view model (the two suspect panels read the same on screen).</summary>
        static CovidTriageViewModel Triaje(Programa p) =>
            p.Pantalla.Invoke(() => (CovidTriageViewModel)((NavigationPage)((MasterDetailPage)p.Pantalla.Application.MainPage).Detail).CurrentPage.BindingContext);

        [Fact]
        public void J12_PacienteSinSintomasNoEsCasoSospechoso()
        {
            using var p = new Programa();
            var pantalla = Responder(p, false, "NO", false);
            Assert.Contains("MARÍA, según la información proporcionada, al momento no eres un Caso Sospechoso", pantalla);
            // Assert.Single requires exactly one stored survey and returns it for the checks
            // below.
            var respuesta = Assert.Single(p.Datos.Encuestas);
            Assert.Equal(1, respuesta.PersonaId);
            // No yes answer was given, so the weight stays 0.
            Assert.Equal(0, respuesta.Peso);
            // contacto NO, NINGUNO for the illnesses, NO for each of the four symptoms
            Assert.Equal(new[] { 202, 304, 402, 502, 602, 702 }, respuesta.Respuestas.Select(r => r.ValoracionId).OrderBy(x => x));
            p.Hacer("tap www.coronavirusecuador.com");
            Assert.Equal("https://coronavirusecuador.com/", Browser.LastUri);
            // OK leaves the diagnosis and returns to the home, where the Triaje COVID tile shows
            // again.
            Assert.Contains("Triaje COVID", p.Hacer("tap OK"));
        }

        [Fact]
        public void J12_PesoHasta3EsCasoPotencialYMayorA3CasoSospechoso()
        {
            // Each case gets its own Programa and so its own fresh server seed, which lets Single
            // find only that run's survey.
            using (var p = new Programa())
            {
                // viaje SI 1 + fiebre 1 = 2
                var pantalla = Responder(p, true, "NO", true);
                Assert.Contains("al momento eres un Caso Sospechoso", pantalla);
                Assert.Equal(2, p.Datos.Encuestas.Single().Peso);
                // The flags are read through the screen's Invoke to tell the two panels apart.
                Assert.True(Triaje(p).PanelPositivoPotencial);
                Assert.False(Triaje(p).PanelPositivoCorona);
                // The potential-case panel offers a call, checked by the last number dialed.
                p.Hacer("tap Llamar al 171");
                Assert.Equal("171", PhoneDialer.LastNumber);
            }
            using (var p = new Programa())
            {
                // viaje SI 1 + contacto SI 1.5 + fiebre 1 = 3.5
                var pantalla = Responder(p, true, "SI", true);
                Assert.Contains("al momento eres un Caso Sospechoso", pantalla);
                Assert.Equal(3.5, p.Datos.Encuestas.Single().Peso);
                Assert.True(Triaje(p).PanelPositivoCorona);
                Assert.False(Triaje(p).PanelPositivoPotencial);
                // The suspect-case panel instead offers a contact request, which returns to the
                // home.
                Assert.Contains("Triaje COVID", p.Hacer("tap Quiero ser contactado"));
            }
        }
    }
}
