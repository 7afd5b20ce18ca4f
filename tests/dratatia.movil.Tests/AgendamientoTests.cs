/*
 * Tests booking through the app's screens, driven as text commands on a Programa after logging in
 * as the same patient. AbrirAgenda and ElegirDiaYHora hold the shared navigation: network card,
 * then service and establishment picks, then a day, a slot and the confirmation. Both choose
 * elements by their position after a heading, so they depend on the order of elements on screen.
 * Each test then checks the screen text and the newest appointment in p.Datos.Citas, the one with
 * the highest CitaId.
 */
using System.Linq;
using AgendaApi;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J7 (acting for a family member) and J8 (booking on AgendaUserPage).</summary>
    public class AgendamientoTests
    {
        /// <summary>Home → "Agenda tu cita" → the network (its card is only an image).</summary>
        internal static string AbrirAgenda(Programa p)
        {
            p.Hacer("tap Agenda tu cita");
            p.Esperar("Selecciona la Red de Salud");
            // The network card has no text to tap by, so the first tappable element after the
            // heading that begins "Selecciona la Red" is taken and tapped by its Number.
            var red = p.Pantalla.Elements.SkipWhile(e => !e.Text.StartsWith("Selecciona la Red")).First(e => e.Kind == "tocable");
            return p.Hacer("tap " + red.Number);
        }

        /// <summary>Taps the second available day, then its first slot, and accepts the confirmation.</summary>
        internal static string ElegirDiaYHora(Programa p)
        {
            // Every tappable element after "Disponibilidad" is taken as a day button. Index 1 is
            // the second day, so if fewer than two are offered the list indexer throws
            // ArgumentOutOfRangeException.
            var dias = p.Pantalla.Elements.SkipWhile(e => e.Text != "Disponibilidad").Where(e => e.Kind == "tocable").ToList();
            p.Hacer("tap " + dias[1].Number);
            // The slot is the first tappable element after the "Mañana" heading; First throws
            // InvalidOperationException when there is none.
            var hora = p.Pantalla.Elements.SkipWhile(e => e.Text != "Mañana").First(e => e.Kind == "tocable");
            return p.Hacer("tap " + hora.Number);
        }

        static void Ingresar(Programa p)
        {
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Agenda tu cita");
        }

        [Fact]
        public void J7_MiembroDelNucleoAgendaParaEl()
        {
            using var p = new Programa();
            Ingresar(p);
            p.Hacer("tap Núcleo");
            var pantalla = p.Hacer("tap MATEO");
            Assert.Contains("Has seleccionado a: MATEO SEBASTIÁN CEVALLOS LÓPEZ, puede agendar", pantalla);
            // Accepting the selection of a family member leads into booking for him, with
            // "(NUCLEO)" after his name.
            pantalla = p.Hacer("answer Aceptar");
            Assert.Contains("MATEO SEBASTIÁN CEVALLOS LÓPEZ (NUCLEO)", pantalla);
            p.Hacer("pick Servicio ODONTOLOGÍA");
            p.Hacer("pick Establecimiento CHIMBACALLE");
            ElegirDiaYHora(p);
            Assert.Contains("paciente MATEO", p.Hacer("answer Aceptar"));
            var cita = p.Datos.Citas.OrderBy(c => c.CitaId).Last();
            // PacienteId 2 is the family member, not the logged-in holder, who books as PacienteId
            // 1 in J8_PacienteAgendaUnaCita.
            Assert.Equal(2, cita.PacienteId);
            Assert.Equal(Store.Asignada, cita.Estado);
        }

        [Fact]
        public void J7_TitularVuelveAlInicio()
        {
            using var p = new Programa();
            Ingresar(p);
            p.Hacer("tap Núcleo");
            var pantalla = p.Hacer("tap MARÍA FERNANDA");
            Assert.Contains("Has seleccionado a: MARÍA FERNANDA LÓPEZ ANDRADE", pantalla);
            // Choosing the account holder does not offer booking for someone else, so accepting
            // goes back to the home screen.
            Assert.DoesNotContain("puede agendar", pantalla);
            Assert.Contains("Agenda tu cita", p.Hacer("answer Aceptar"));
        }

        [Fact]
        public void J8_PacienteAgendaUnaCita()
        {
            using var p = new Programa();
            Ingresar(p);
            // The appointment count is read before booking, so the later check can require exactly
            // one new appointment.
            var antes = p.Datos.Citas.Count;
            AbrirAgenda(p);
            p.Hacer("pick Servicio ODONTOLOGÍA");
            p.Hacer("pick Establecimiento CHIMBACALLE");
            Assert.Contains("¿Desea agendar la cita con los datos seleccionados?", ElegirDiaYHora(p));
            var pantalla = p.Hacer("answer Aceptar");
            Assert.Contains("agendada", pantalla);
            Assert.Contains("Agenda tu cita", p.Hacer("answer Aceptar"));
            Assert.Equal(antes + 1, p.Datos.Citas.Count);
            var cita = p.Datos.Citas.OrderBy(c => c.CitaId).Last();
            Assert.Equal(1, cita.PacienteId);
            Assert.Equal(Store.Asignada, cita.Estado);
            // The new appointment's hour, as HH:mm, must appear in the list shown by "Reagendar o
            // cancelar".
            Assert.Contains(cita.FechaHora.ToString("HH:mm"), p.Hacer("tap Reagendar o cancelar"));
        }

        [Fact]
        public void J8_CalificacionConNoDaElMotivo107()
        {
            using var p = new Programa();
            Ingresar(p);
            AbrirAgenda(p);
            var pantalla = p.Hacer("pick Servicio CALIFICACIÓN");
            Assert.Contains("calificación de discapacidad requiere", pantalla);
            p.Hacer("answer Aceptar");
            // Last is used, so when several elements hold "VALORACIÓN MÉDICA" the one lowest on
            // screen is picked, by its Number.
            var subservicio = p.Pantalla.Elements.Last(e => e.Text.Contains("VALORACIÓN MÉDICA"));
            p.Hacer("pick " + subservicio.Number + " VALORACIÓN MÉDICA");
            Assert.Contains("¿Posee documento", p.Hacer("pick motivo CALIFICACIÓN"));
            // Answering No to the document question is the path whose saved appointment must carry
            // motive 107 under service 30.
            p.Hacer("answer No");
            p.Hacer("pick Establecimiento CHIMBACALLE");
            ElegirDiaYHora(p);
            p.Hacer("answer Aceptar");
            var cita = p.Datos.Citas.OrderBy(c => c.CitaId).Last();
            Assert.Equal(107, cita.CitaMotivoId);
            Assert.Equal(30, cita.ServicioId);
        }

        [Fact]
        public void J8_CardiologiaSinDisponibilidad()
        {
            using var p = new Programa();
            Ingresar(p);
            var antes = p.Datos.Citas.Count;
            AbrirAgenda(p);
            var pantalla = p.Hacer("pick Servicio CARDIOLOGÍA");
            Assert.Contains("No existe disponibilidad para el servicio seleccionado", pantalla);
            // With no availability, the count staying the same shows that nothing was saved.
            Assert.Equal(antes, p.Datos.Citas.Count);
        }
    }
}
