/*
 * Edits the seeded patient's profile through the screen, then reads PersonaId 1 in the server
 * store to see what was saved. A valid celular, correo and location-picked address are saved and
 * shown. Invalid values raise alerts and leave the seeded phone and email unchanged.
 */
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J6: the profile of the patient home (view, edit, save); the doctor home's is seen in J1.</summary>
    public class PerfilTests
    {
        static void IrAPerfil(Programa p)
        {
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Agenda tu cita");
            // Last picks the final element whose text is "Perfil", the tab, even if another
            // element shows the same text.
            var perfil = p.Pantalla.Elements.Last(e => e.Text == "Perfil");
            p.Hacer("tap " + perfil.Number);
            p.Esperar("DATOS PERSONALES");
        }

        [Fact]
        public void J6_PacienteEditaCelularCorreoYDireccion()
        {
            using var p = new Programa();
            IrAPerfil(p);
            // A fixed phone location is set before "Editar dirección", so the accepted address
            // differs from the seeded street and is compared with what the store saved.
            Xamarin.Essentials.Geolocation.Place = new Xamarin.Essentials.Location(-0.2298, -78.5249);
            p.Hacer("type Celular 0998887766");
            p.Hacer("type Correo maria.nueva@correo.ec");
            p.Hacer("tap Editar dirección");
            p.Hacer("tap Aceptar");
            var pantalla = p.Hacer("tap Actualizar");
            Assert.Contains("Datos actualizados", pantalla);
            pantalla = p.Hacer("answer Aceptar");
            Assert.Contains("Celular: 0998887766", pantalla);
            var maria = p.Datos.Personas.Single(x => x.PersonaId == 1);
            Assert.Equal("0998887766", maria.Telefono);
            Assert.Equal("maria.nueva@correo.ec", maria.Email);
            Assert.NotEqual("Av. Mariscal Sucre S12-45", maria.Calle);
            Assert.Contains("Dirección: " + maria.Calle, pantalla);
        }

        [Fact]
        public void J6_CelularOCorreoIncorrectosNoSeGuardan()
        {
            using var p = new Programa();
            IrAPerfil(p);
            // The celular format is flagged as it is typed, and again when Actualizar is tapped.
            var pantalla = p.Hacer("type Celular 12345");
            Assert.Contains("Ingrese un celular válido", pantalla);
            Assert.Contains("Celular incorrecto", p.Hacer("tap Actualizar"));
            p.Hacer("answer Aceptar");
            p.Hacer("type Celular 0998887766");
            p.Hacer("type Correo maria.correo.ec");
            Assert.Contains("Correo incorrecto", p.Hacer("tap Actualizar"));
            var maria = p.Datos.Personas.Single(x => x.PersonaId == 1);
            Assert.Equal("0991234567", maria.Telefono);
            Assert.Equal("maria.lopez@correo.ec", maria.Email);
        }
    }
}
