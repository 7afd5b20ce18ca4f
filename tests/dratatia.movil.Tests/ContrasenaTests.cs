/*
 * Tests password recovery from the login page (J3) and password change for a logged-in patient
 * (J4). The Alerta helper runs a command, captures the alert, accepts it and returns the captured
 * screen. AlCambioDeContrasena and Escribir open the change form and fill it. Client-side checks
 * run first as alerts or inline messages. The server's refusals are checked against p.Datos: no
 * recovery mail is sent, and the old password stays valid.
 */
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J3: recover password; J4: change password.</summary>
    public class ContrasenaTests
    {
        /// <summary>
        /// The alert's message line is matched with its "│ " prefix as rendered. The returned
        /// screen is the one captured while the alert was still showing.
        /// </summary>
        static string Alerta(Programa p, string comando, string mensaje)
        {
            p.Hacer(comando);
            var pantalla = p.Esperar("│ " + mensaje);
            p.Hacer("answer Aceptar");
            return pantalla;
        }

        /// <summary>
        /// This patient's home shows a "Cambiar contraseña" option. Waiting for the user line
        /// confirms the form has opened.
        /// </summary>
        static void AlCambioDeContrasena(Programa p)
        {
            p.Ingresar("1723456784", "Paciente2*");
            p.Esperar("Cambiar contraseña");
            p.Hacer("tap \"Cambiar contraseña\"");
            p.Esperar("Usuario: 1723456784");
        }

        /// <summary>
        /// Every attempt types all three fields, so each check starts from a full, known set of
        /// values.
        /// </summary>
        static void Escribir(Programa p, string actual, string nueva, string confirmacion)
        {
            p.Hacer("type \"Contraseña actual\" " + actual);
            p.Hacer("type \"Nueva contraseña\" " + nueva);
            p.Hacer("type \"Confirmar contraseña\" " + confirmacion);
        }

        [Fact]
        public void J3_RecuperaSuContrasena()
        {
            using var p = new Programa();
            p.Esperar("Olvidó su contraseña");
            p.Hacer("tap \"Olvidó su contraseña\"");
            p.Hacer("type \"Ingrese su cédula\" 1712345675");
            p.Hacer("tap \"Recuperar Contraseña\"");
            var pantalla = p.Esperar("con las instrucciones para recuperar su contraseña");
            Assert.Contains("Recuperación de contraseña", pantalla);
            // A successful request records a "recuperacion" mail for the cédula in
            // p.Datos.Correos.
            Assert.Contains(p.Datos.Correos, c => c.Documento == "1712345675" && c.Tipo == "recuperacion");
            Assert.Contains("Iniciar sesión", p.Hacer("answer Aceptar"));
        }

        [Fact]
        public void J3_CedulaRevisadaYCedulaSinUsuario()
        {
            using var p = new Programa();
            p.Esperar("Olvidó su contraseña");
            p.Hacer("tap \"Olvidó su contraseña\"");
            // The checks go in this order: empty cédula, letters, length, then a number that fails
            // the cédula check.
            Alerta(p, "tap \"Recuperar Contraseña\"", "Cédula requerida");
            p.Hacer("type \"Ingrese su cédula\" 17123A5675");
            Alerta(p, "tap \"Recuperar Contraseña\"", "La cédula no puede contener letras");
            p.Hacer("type \"Ingrese su cédula\" 17123456");
            Alerta(p, "tap \"Recuperar Contraseña\"", "Longitud incorrecta");
            p.Hacer("type \"Ingrese su cédula\" 1712345674");
            Alerta(p, "tap \"Recuperar Contraseña\"", "Cedula Incorrecta");

            // A valid cédula that has no user: the server's refusal, then back to login.
            p.Hacer("type \"Ingrese su cédula\" 1718181819");
            Alerta(p, "tap \"Recuperar Contraseña\"", "La cédula ingresada no corresponde a un usuario registrado");
            p.Esperar("Iniciar sesión");
            // Neither the invalid cédulas nor the cédula without a user may send a mail.
            Assert.Empty(p.Datos.Correos);
        }

        [Fact]
        public void J4_CambiaSuContrasena()
        {
            using var p = new Programa();
            AlCambioDeContrasena(p);
            Escribir(p, "Paciente2*", "Nueva123", "Nueva123");
            p.Hacer("tap \"Cambiar contraseña\"");
            p.Esperar("La contraseña se cambió correctamente");
            Assert.Contains("Agenda tu cita", p.Hacer("answer Aceptar"));
            // Datos.Login accepts the new password and rejects the old one.
            Assert.NotNull(p.Datos.Login("1723456784", "Nueva123"));
            Assert.Null(p.Datos.Login("1723456784", "Paciente2*"));
        }

        [Fact]
        public void J4_RevisionesDelCambio()
        {
            using var p = new Programa();
            AlCambioDeContrasena(p);
            // Submitting an empty form gives inline messages on the fields, not an alert.
            var pantalla = p.Hacer("tap \"Cambiar contraseña\"");
            Assert.Contains("Contraseña actual requerida", pantalla);
            Assert.Contains("Nueva contraseña requerida", pantalla);

            Escribir(p, "Paciente2*", "nueva123", "nueva123");
            // A new password with no uppercase letter is refused before anything is sent.
            Alerta(p, "tap \"Cambiar contraseña\"", "La contraseña debe contener almenos una letra mayúscula");
            Escribir(p, "Paciente2*", "Nueva123", "Nueva124");
            Alerta(p, "tap \"Cambiar contraseña\"", "No coinciden las contraseñas");

            // The server refuses a wrong current password and keeps the old one.
            Escribir(p, "Otra1234", "Nueva123", "Nueva123");
            Alerta(p, "tap \"Cambiar contraseña\"", "La contraseña actual es incorrecta");
            // After the refusal the change form is still open and the stored password is
            // unchanged.
            Assert.Contains("Usuario: 1723456784", p.Pantalla.Render());
            Assert.NotNull(p.Datos.Login("1723456784", "Paciente2*"));
        }
    }
}
