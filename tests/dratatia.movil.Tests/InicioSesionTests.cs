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
        }
    }
}
