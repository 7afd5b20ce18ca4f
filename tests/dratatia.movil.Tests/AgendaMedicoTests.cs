/*
 * Drives the doctor's agenda through text commands on a Programa. Each test opens the Agenda,
 * switches it to the monthly view, then taps the day label of appointment 1008 in p.Datos.Citas.
 * The first test checks the day heading and the appointment's row on that screen. The second goes
 * on from the same day into the appointment's detail, so both depend on the Agenda, Mensual and
 * day-label steps keeping this order.
 */
using System.Globalization;
using System.Linq;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J21 (and J24 from it): the doctor's monthly agenda.</summary>
    public class AgendaMedicoTests
    {
        [Fact]
        public void J21_ElCalendarioMuestraElDiaElegido()
        {
            using var p = new Programa();
            var cita = p.Datos.Citas.First(c => c.CitaId == 1008);
            Medico.Abrir(p, "Agenda");
            var mensual = p.Hacer("tap Mensual");
            Assert.Contains(cita.FechaHora.Day + "•", mensual);

            var pantalla = p.Hacer("tap " + cita.FechaHora.Day + "•");

            // Builds the expected heading in es-ES, where ToTitleCase capitalises every word, "de"
            // included, so it matches the app's own title-cased day line.
            var dia = new CultureInfo("es-ES").TextInfo.ToTitleCase(cita.FechaHora.ToString("dddd, d 'de' MMMM", new CultureInfo("es-ES")));
            // Only a line that holds "• <heading> ·" and also ends with "(actual)" passes, so the
            // day must be shown and also marked as the current one.
            Assert.Contains(pantalla.Split('\n'), l => l.Contains("• " + dia + " ·") && l.EndsWith("(actual)"));
            Assert.Contains("08:00 · 1723456784 · HABITUAL · CARLOS ANDRÉS MENA TORRES", pantalla);
        }

        [Fact]
        public void J24_DetalleDesdeLaAgenda()
        {
            using var p = new Programa();
            var cita = p.Datos.Citas.First(c => c.CitaId == 1008);
            Medico.Abrir(p, "Agenda");
            p.Hacer("tap Mensual");
            p.Hacer("tap " + cita.FechaHora.Day + "•");

            // The detail is opened from the day screen reached above, so the Mensual and day taps
            // must come first.
            var pantalla = Medico.TocarCita(p, 1008, "tocable");

            Assert.Contains("1723456784", pantalla);
            Assert.Contains("Fecha-Hora cita · " + cita.FechaHora.ToShortDateString() + " 08:00", pantalla);
            // The empty box next to ASISTIDA is checked as the state shown for this appointment in
            // its detail.
            Assert.Contains("[ ] · ASISTIDA", pantalla);
        }
    }
}
