/*
 * Walks the registration flow on the text screen: a cédula search, an address from a search or
 * from the current location, then a data panel of birth date, email, celular, password and terms.
 * Helpers reach the data panel and dismiss alerts, so each test goes straight to what it checks. A
 * successful run is verified in the server store (person, user and welcome mail) and by signing
 * in; failed runs are verified by the absence of a user for that cédula.
 */
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J2: create a patient account.</summary>
    public class RegistroTests
    {
        /// <summary>
        /// The server returns a person for this cédula, and the tests expect that person's name and
        /// the birth date 1995-07-21 below.
        /// </summary>
        const string Cedula = "1718181819";

        /// <summary>From the login page to the data panel: cédula found, address by Places search.</summary>
        static void HastaLosDatos(Programa p)
        {
            p.Esperar("Registrarse");
            p.Hacer("tap Registrarse");
            p.Hacer("type Cédula " + Cedula);
            p.Hacer("tap Buscar");
            p.Esperar("DANIELA ALEJANDRA SUÁREZ MORA");
            // Typing into the address search lists matching places, and tapping one selects it;
            // its city later becomes the person's Ciudad.
            p.Hacer("type \"Buscar dirección\" Carolina");
            p.Esperar("Parque La Carolina, Av. de los Shyris");
            p.Hacer("tap \"Parque La Carolina\"");
            p.Hacer("tap Continuar");
            p.Esperar("Fecha de nacimiento");
        }

        static string Alerta(Programa p, string comando, string mensaje)
        {
            p.Hacer(comando);
            // Alert lines render with the "│ " prefix, so waiting for the prefix plus the message
            // matches the alert body and not the same words elsewhere on screen.
            var pantalla = p.Esperar("│ " + mensaje);
            // The alert is dismissed before returning so the next command reaches the page; the
            // returned text is the screen with the alert still open.
            p.Hacer("answer Aceptar");
            return pantalla;
        }

        [Fact]
        public void J2_CreaSuCuentaYLuegoIngresa()
        {
            using var p = new Programa();
            HastaLosDatos(p);
            Assert.Contains("Parque La Carolina, Quito, Ecuador", p.Pantalla.Render());
            p.Hacer("tap DD/MM/YYYY");
            // The date picker has no label to address, so it is picked by the number of the first
            // element of kind "fecha".
            p.Hacer($"pick {p.Pantalla.Elements.First(e => e.Kind == "fecha").Number} 1995-07-21");
            p.Hacer("tap \"Validar fecha\"");
            p.Hacer("type Email daniela@correo.ec");
            p.Hacer("type Celular 0991112233");
            p.Hacer("type Contraseña Clave123");
            p.Hacer("type \"Confirmar contraseña\" Clave123");
            p.Hacer("toggle \"Acepto las condiciones de uso\"");
            p.Hacer("tap Registrar");
            p.Esperar("A partir de este momento ya puedes acceder al agendamiento de citas médicas");
            p.Hacer("answer Aceptar");
            p.Esperar("Iniciar sesión");

            // The store must hold the city of the chosen place, a user with the typed password and
            // a welcome mail for the cédula.
            var persona = p.Datos.PorCedula(Cedula);
            Assert.Equal("Quito", persona.Ciudad);
            Assert.Equal("daniela@correo.ec", persona.Email);
            Assert.Contains(p.Datos.Usuarios, u => u.PersonaId == persona.PersonaId && u.Contrasena == "Clave123");
            Assert.Contains(p.Datos.Correos, c => c.Documento == Cedula && c.Tipo == "bienvenida");

            // Launching again and signing in with the new cédula shows the account works through
            // the normal login.
            p.Iniciar();
            p.Ingresar(Cedula, "Clave123");
            p.Esperar("Agenda tu cita");
        }

        [Fact]
        public void J2_CedulaRevisadaAntesDeBuscar()
        {
            using var p = new Programa();
            p.Esperar("Registrarse");
            p.Hacer("tap Registrarse");
            // Each tap triggers one alert: one before any search, then for an empty cédula,
            // letters, the wrong length, and a ten-digit number the app rejects.
            Alerta(p, "tap Continuar", "Busque su cédula para continuar");
            Alerta(p, "tap Buscar", "Cédula requerida");
            p.Hacer("type Cédula 17181818AB");
            Alerta(p, "tap Buscar", "La cédula no puede contener letras");
            p.Hacer("type Cédula 171818");
            Alerta(p, "tap Buscar", "Longitud incorrecta");
            p.Hacer("type Cédula 1718181818");
            var pantalla = Alerta(p, "tap Buscar", "Cedula Incorrecta");
            Assert.DoesNotContain("DANIELA", pantalla);

            // A cédula the registry does not hold, after one it found, clears the person found.
            p.Hacer("type Cédula " + Cedula);
            p.Hacer("tap Buscar");
            p.Esperar("DANIELA ALEJANDRA SUÁREZ MORA");
            p.Hacer("type Cédula 1700000001");
            Alerta(p, "tap Buscar", "No se pudo consultar datos del Registro Civil");
            Assert.DoesNotContain("DANIELA", p.Pantalla.Render());
        }

        [Fact]
        public void J2_DireccionPorLaUbicacionActual()
        {
            using var p = new Programa();
            // A set location makes "Mi ubicación" centre the map on those coordinates, as the
            // rendered map line shows.
            Xamarin.Essentials.Geolocation.Place = new Xamarin.Essentials.Location(-2.1894, -79.8791);
            p.Esperar("Registrarse");
            p.Hacer("tap Registrarse");
            p.Hacer("type Cédula " + Cedula);
            p.Hacer("tap Buscar");
            p.Hacer("tap \"Mi ubicación\"");
            Assert.Contains("Mapa: centro -2.1894, -79.8791", p.Pantalla.Render());
            p.Hacer("tap Continuar");
            p.Esperar("Fecha de nacimiento");
        }

        [Fact]
        public void J2_RevisionesDelRegistro()
        {
            using var p = new Programa();
            HastaLosDatos(p);
            // With no date picked, Registrar reports the birth-date mismatch before any other
            // field.
            Alerta(p, "tap Registrar", "La fecha de nacimiento no coincide con el Registro Civil");
            p.Hacer("tap DD/MM/YYYY");
            var fecha = p.Pantalla.Elements.First(e => e.Kind == "fecha").Number;
            p.Hacer($"pick {fecha} 1995-07-22");
            Alerta(p, "tap \"Validar fecha\"", "La fecha de nacimiento no coincide con el Registro Civil");
            p.Hacer($"pick {fecha} 1995-07-21");
            p.Hacer("tap \"Validar fecha\"");

            // Each step fixes one field and expects the next alert, so these lines follow the
            // order of the form's checks: email, celular, password length, letters, uppercase,
            // digits, confirmation, then terms.
            Alerta(p, "tap Registrar", "Email requerido");
            p.Hacer("type Email daniela.correo.ec");
            Alerta(p, "tap Registrar", "Email inválido");
            p.Hacer("type Email daniela@correo.ec");
            Alerta(p, "tap Registrar", "Celular requerido");
            p.Hacer("type Celular 099111");
            Alerta(p, "tap Registrar", "El celular debe tener 10 digitos");
            p.Hacer("type Celular 0891112233");
            Alerta(p, "tap Registrar", "Celular incorrecto");
            p.Hacer("type Celular 0991112233");
            Alerta(p, "tap Registrar", "Contraseña requerida");
            p.Hacer("type Contraseña Cl1");
            Alerta(p, "tap Registrar", "La contraseña debe tener al menos 6 caractéres");
            p.Hacer("type Contraseña Clave1234567890");
            Alerta(p, "tap Registrar", "La contraseña puede tener maximo 12 caractéres");
            p.Hacer("type Contraseña 12345678");
            Alerta(p, "tap Registrar", "La contraseña debe contener letras");
            p.Hacer("type Contraseña clave123");
            Alerta(p, "tap Registrar", "La contraseña debe contener almenos una letra mayúscula");
            p.Hacer("type Contraseña Claveabc");
            Alerta(p, "tap Registrar", "La contraseña debe contener números");
            p.Hacer("type Contraseña Clave123");
            Alerta(p, "tap Registrar", "Confirmar contraseña");
            p.Hacer("type \"Confirmar contraseña\" Clave124");
            Alerta(p, "tap Registrar", "No coinciden las contraseñas");
            p.Hacer("type \"Confirmar contraseña\" Clave123");
            Alerta(p, "tap Registrar", "Debe aceptar las condiciones de uso.");

            // If the store holds no person for the cédula, ?. yields null and no user can match.
            Assert.DoesNotContain(p.Datos.Usuarios, u => u.PersonaId == p.Datos.PorCedula(Cedula)?.PersonaId);
        }
    }
}
