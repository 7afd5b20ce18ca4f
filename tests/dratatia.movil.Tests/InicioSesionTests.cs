/*
 * Drives sign-in and sign-out through the text screen and checks both what is shown and
 * AppSettings.Token. The token stays set after a good sign-in or a refused logout. It is empty
 * after a role-less user, a wrong password, a confirmed logout or a 401. Each test uses its own
 * Programa, so the server seed and the stored preferences start fresh.
 */
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J1: sign in, role homes, sign out.</summary>
    public class InicioSesionTests
    {
        [Fact]
        public void J1_PacienteIngresaASuInicio()
        {
            using var p = new Programa();
            p.Ingresar("1712345675", "Paciente1*");
            var pantalla = p.Esperar("Agenda tu cita");
            Assert.Contains("Reagendar o cancelar", pantalla);
            // The PersonaId that AppSettings keeps after sign-in must match the store's record for
            // that cédula.
            Assert.Equal(p.Datos.PorCedula("1712345675").PersonaId, AppSettings.PersonaId);
        }

        [Fact]
        public void J1_MedicoIngresaAlInicioDelMedico()
        {
            using var p = new Programa();
            var inicio = p.Ingresar("1709876542", "Medico23*");
            Assert.DoesNotContain("Agenda tu cita", inicio);

            // The doctor home's tabs are the last three lines: Home, Perfil, Indicadores.
            var perfil = p.Pantalla.Elements.Last(e => e.Number > 0).Number - 1;
            // Subtracting one from the last numbered element reaches Perfil only while Indicadores
            // stays the last numbered element on screen.
            var pantalla = p.Hacer("tap " + perfil);
            Assert.Contains("Datos Personales", pantalla);
            Assert.Contains("Nombres: JORGE", pantalla);
            Assert.Contains("CENTRO DE SALUD LA MAGDALENA", pantalla);
        }

        [Fact]
        public void J1_SinRolEsAvisadoYSaleDeLaSesion()
        {
            using var p = new Programa();
            p.Ingresar("0912345675", "SinRol1*");
            p.Esperar("No tiene asignado ningun rol");
            // Accepting the role warning signs the user out: the login page returns and the token
            // is emptied.
            var pantalla = p.Hacer("answer Aceptar");
            Assert.Contains("Iniciar sesión", pantalla);
            Assert.Equal(string.Empty, AppSettings.Token);
        }

        [Fact]
        public void J1_CamposVaciosYClaveIncorrecta()
        {
            using var p = new Programa();
            p.Esperar("Iniciar sesión");
            // Both empty fields are reported at once, not only the first.
            var pantalla = p.Hacer("tap Iniciar sesión");
            Assert.Contains("Usuario no debe ser vacío", pantalla);
            Assert.Contains("Contraseña no debe ser vacío", pantalla);

            p.Hacer("type Usuario 1712345675");
            p.Hacer("type Contraseña Otra1234");
            p.Hacer("tap Iniciar sesión");
            p.Esperar("Usuario y/o contraseña incorrecta intente nuevamente");
            Assert.Equal(string.Empty, AppSettings.Token);
        }

        [Fact]
        public void J1_SalirDelMenuConfirmaYBorraLosDatos()
        {
            using var p = new Programa();
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Agenda tu cita");
            var pantalla = p.Hacer("tap Salir");
            Assert.Contains("Salir, desea continuar?", pantalla);
            // Answering NO keeps the session: the login page does not come back and the token
            // stays set.
            Assert.DoesNotContain("Iniciar sesión", p.Hacer("answer NO"));
            Assert.NotEqual(string.Empty, AppSettings.Token);
            p.Hacer("tap Salir");
            Assert.Contains("Iniciar sesión", p.Hacer("answer SI"));
            Assert.Equal(string.Empty, AppSettings.Token);

            // The server given at start survives signing out: the next user signs in.
            p.Ingresar("1709876542", "Medico23*");
            var perfil = p.Pantalla.Elements.Last(e => e.Number > 0).Number - 1;
            Assert.Contains("Nombres: JORGE", p.Hacer("tap " + perfil));
        }

        [Fact]
        public void J1_TokenGuardadoAbreElInicio_Un401CierraLaSesion()
        {
            using var p = new Programa();
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Agenda tu cita");

            // Iniciar launches the app again over the same preferences file, so the saved token
            // goes straight to the home without the login page.
            p.Iniciar();
            p.Esperar("Agenda tu cita");

            // A stored token that the server no longer accepts: its next call answers 401.
            AppSettings.Token = "caducado";
            p.Hacer("tap Reagendar o cancelar");
            p.Esperar("Iniciar sesión");
            Assert.Equal(string.Empty, AppSettings.Token);
        }
    }
}
