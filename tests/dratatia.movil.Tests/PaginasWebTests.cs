/*
 * Opens tiles of the seeded patient's home and checks what each one reaches. Dialed numbers are
 * checked through console output and PhoneDialer.LastNumber, and opened addresses through
 * Browser.LastUri. Embedded pages appear as "[web]" lines in the rendered screen, and their query
 * carries the signed-in user's role id or person id taken from the store.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xamarin.Essentials;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J14 call, J15 COVID information, J16 medical chat, J18 notifications, J19 my evaluations.</summary>
    public class PaginasWebTests
    {
        /// <summary>Signs María in and opens a tile of her home.</summary>
        static string Abrir(Programa p, string opcion)
        {
            p.Ingresar("1712345675", "Paciente1*");
            // Waiting for the tile title before tapping makes sure the home has loaded after
            // sign-in.
            p.Esperar(opcion);
            return p.Hacer("tap " + opcion);
        }

        [Fact]
        public void J14_ContactanosMarcaUnaVezElNumeroDeBrilalin()
        {
            using var p = new Programa();
            Assert.Contains("Llámenos al 171", Abrir(p, "Contáctanos"));
            // Console output is redirected only for the tap and is restored in finally even if the
            // tap throws, so the dialing trace can be counted without leaking into other tests.
            var consola = Console.Out;
            var marcado = new StringWriter();
            Console.SetOut(marcado);
            try
            {
                p.Hacer("tap Llamar al 171");
            }
            finally
            {
                Console.SetOut(consola);
            }
            // the button has both a Command and a tap gesture: one tap dials once
            Assert.Single(Regex.Matches(marcado.ToString(), @"\[marcando\] 171"));
            // The dialed number is AppSettings.BRILALINNumero, while the greeting above expects
            // the text 171.
            Assert.Equal(AppSettings.BRILALINNumero, PhoneDialer.LastNumber);
        }

        [Fact]
        public void J15_InformateMuestraLaInformacionYAbreLaPaginaDelMinisterio()
        {
            using var p = new Programa();
            var pantalla = Abrir(p, "Infórmate");
            Assert.Contains("INFÓRMATE", pantalla);
            Assert.Contains("Los coronavirus son virus respiratorios", pantalla);
            p.Hacer("tap coronavirusecuador.com");
            Assert.Equal("https://coronavirusecuador.com/", Browser.LastUri);
        }

        [Fact]
        public void J16_ChatMedicoAbreSuPaginaWeb()
        {
            using var p = new Programa();
            var pantalla = Abrir(p, "Chat médico");
            Assert.Contains("CHAT MÉDICO", pantalla);
            Assert.Contains("[web] http://www.chatmedico.example/", pantalla);
        }

        [Fact]
        public void J18_NotificacionesConElRolDelUsuario()
        {
            using var p = new Programa();
            var pantalla = Abrir(p, "Notificaciones");
            // The query must carry the UsuarioEmpresaAplicacionRolId of the user with PersonaId 1,
            // the patient that Abrir signs in.
            var rol = p.Datos.Usuarios.Single(u => u.PersonaId == 1).UsuarioEmpresaAplicacionRolId;
            // Carriage returns are stripped and a newline is appended, so the match must end at
            // the line's end and any extra query parameter fails it.
            Assert.Contains("[web] https://portal.example/InfoCovid/Importacion/Notificaciones?usuarioEmpresaAplicacionRolId=" + rol + "\n", pantalla.Replace("\r", ""));
        }

        [Fact]
        public void J19_MisEvaluacionesConElIdDelPaciente()
        {
            using var p = new Programa();
            var pantalla = Abrir(p, "Mis evaluaciones");
            var paciente = p.Datos.Personas.Single(x => x.Identificacion == "1712345675").PersonaId;
            Assert.Contains("Mis evaluaciones", pantalla);
            Assert.Contains("[web] https://reportes.portal.example:8085/Cliente/WfrmTriajesPaciente.aspx?pacienteId=" + paciente + "\n", pantalla.Replace("\r", ""));
        }
    }
}
