/*
 * Covers the special-cita page that a doctor opens from a home tile through
 * HorarioTests.AbrirOpcion. The page books citas for a vulnerable-group patient, registers an
 * unknown patient from a map point, and files home-visit requests. The helpers Buscar and
 * AgendarPrimerHorario type a cédula and tap through day, slot and confirmation. Each test then
 * checks the new Cita, Persona or Solicitud in p.Datos by diffing ids or by requiring exactly one
 * match.
 */
using System.Linq;
using System.Text.RegularExpressions;
using dratatia.movil.ViewModels.Cita;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J31 booking for a vulnerable-group patient, J32 home-visit request.</summary>
    public class CasosEspecialesTests
    {
        /// <summary>
        /// Types the cédula into the Cédula field, taps Buscar and returns the screen that results.
        /// </summary>
        static string Buscar(Programa p, string cedula)
        {
            p.Hacer("type Cédula " + cedula);
            return p.Hacer("tap Buscar");
        }

        /// <summary>Taps the first day offered, then its first free slot, and accepts the booking.</summary>
        static string AgendarPrimerHorario(Programa p)
        {
            // A day entry is the first numbered element whose text looks like "word · number ·
            // word". Number > 0 keeps only elements that "tap N" can address.
            p.Hacer("tap " + p.Pantalla.Elements.First(e => e.Number > 0 && Regex.IsMatch(e.Text ?? "", @"^\w+ · \d+ · \w+")).Number);
            // A free slot is an element whose whole text is a time such as "09:00".
            var hora = p.Pantalla.Elements.First(e => e.Number > 0 && Regex.IsMatch(e.Text ?? "", @"^\d\d:\d\d$"));
            var pantalla = p.Hacer("tap " + hora.Number);
            Assert.Contains("¿Desea agendar la cita con los datos seleccionados?", pantalla);
            return p.Hacer("answer Aceptar");
        }

        [Fact]
        public void J31_MedicoAgendaAUnPacienteVulnerableRegistrado()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            HorarioTests.AbrirOpcion(p, typeof(CitaEspecialViewModel));
            var pantalla = Buscar(p, "1722334453");
            Assert.Contains("ROSA ELVIRA GUAMÁN QUISHPE", pantalla);
            p.Hacer("tap Agendar cita");
            // The ids that exist before booking are kept, so the new cita is the only one outside
            // this list.
            var antes = p.Datos.Citas.Select(c => c.CitaId).ToList();

            pantalla = AgendarPrimerHorario(p);
            var persona = p.Datos.PorCedula("1722334453");
            var cita = Assert.Single(p.Datos.Citas, c => !antes.Contains(c.CitaId));
            // The new cita must belong to the searched patient and carry channel 7. The pair is
            // compared as a tuple.
            Assert.Equal((persona.PersonaId, 7), (cita.PacienteId, cita.CanalId));
            Assert.Equal(("ASIGNADA", 101), (cita.Estado, cita.ConsultorioId));
            Assert.Contains($"Cita #{cita.CitaId} agendada", pantalla);
            // Closing the success alert leaves the special-cita page.
            Assert.DoesNotContain("=== Cita especial ===", p.Hacer("answer Aceptar"));
        }

        [Fact]
        public void J31_PacienteSinRegistroSeRegistraDesdeElMapaYSeAgenda()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            HorarioTests.AbrirOpcion(p, typeof(CitaEspecialViewModel));
            // The patient is not in the store before the search, yet the search still shows a
            // name. "Registrar paciente" is what adds the patient.
            Assert.Null(p.Datos.PorCedula("0102030400"));
            var pantalla = Buscar(p, "0102030400");
            Assert.Contains("LUIS ALBERTO CHICAIZA TOAPANTA", pantalla);

            Assert.Contains("Paciente registrado exitosamente", p.Hacer("tap Registrar paciente"));
            var persona = p.Datos.PorCedula("0102030400");
            Assert.NotNull(persona);
            p.Hacer("answer Aceptar");

            pantalla = AgendarPrimerHorario(p);
            var cita = Assert.Single(p.Datos.Citas, c => c.PacienteId == persona.PersonaId);
            Assert.Contains($"Cita #{cita.CitaId} agendada", pantalla);
        }

        [Fact]
        public void J31_RegistroSinDireccionOSinSesionNoRegistra()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            HorarioTests.AbrirOpcion(p, typeof(CitaEspecialViewModel));
            Buscar(p, "0102030400");

            // No address for the map point: the alert, and nobody registered.
            AppSettings.GoogleMapsURL = p.Url + "sin-mapas/";
            p.Hacer("tap Registrar paciente");
            p.Esperar(AppSettings.MensajeErrorGenerico);
            Assert.DoesNotContain("Paciente registrado", p.Hacer("answer Aceptar"));
            Assert.Null(p.Datos.PorCedula("0102030400"));

            // A session the server no longer accepts ends on the login page.
            AppSettings.GoogleMapsURL = p.Url + "maps/api/";
            AppSettings.Token = "caducado";
            p.Hacer("tap Registrar paciente");
            p.Esperar("Iniciar sesión");
            // Ending on the login page must not leave any error on the screen.
            Assert.Empty(p.Pantalla.Errors);
        }

        [Fact]
        public void J31_CedulaInvalidaNoVulnerableYRechazado()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            HorarioTests.AbrirOpcion(p, typeof(CitaEspecialViewModel));
            int personas = p.Datos.Personas.Count;

            // Each invalid cédula is paired with its exact alert text, spacing included. Accepting
            // each alert must return to the search form with its Buscar button.
            foreach (var (cedula, mensaje) in new[]
            {
                ("17A2334453", "La cédula no puede contener letras"),
                ("172233445", "Longitud incorrecta"),
                ("1722334450", "Cedula Incorrecta"),
                ("1723456784", "Este paciente no pertenece a ningun  grupo vulnerable, no puede agendarle citas"),
            })
            {
                Assert.Contains(mensaje, Buscar(p, cedula));
                Assert.Contains("[botón] Buscar", p.Hacer("answer Aceptar"));
            }

            // This cédula cannot be registered. After the alert neither the register nor the
            // booking button shows, and the person count stays the same.
            var pantalla = Buscar(p, "1805678909");
            Assert.Contains("No se puede registrar a la persona", pantalla);
            pantalla = p.Hacer("answer Aceptar");
            Assert.DoesNotContain("Registrar paciente", pantalla);
            Assert.DoesNotContain("Agendar cita", pantalla);
            Assert.Equal(personas, p.Datos.Personas.Count);
        }

        [Fact]
        public void J31_AgendadorRol63AgendaDesdeLaAgendaDelPaciente()
        {
            using var p = new Programa();
            // With this user, "Agendar cita" opens the patient's own booking page for the searched
            // patient instead of the slot picker.
            p.Ingresar("1711223345", "Agenda63*");
            HorarioTests.AbrirOpcion(p, typeof(CitaEspecialViewModel));
            Buscar(p, "1722334453");
            var pantalla = p.Hacer("tap Agendar cita");
            pantalla = p.Esperar("Selecciona un Servicio");
            Assert.Contains("=== AGENDA TU CITA ===", pantalla);
            Assert.Contains("ROSA ELVIRA GUAMÁN QUISHPE", pantalla);
        }

        [Fact]
        public void J32_MedicoSolicitaUnaVisitaDomiciliaria()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            HorarioTests.AbrirOpcion(p, typeof(CitaEspecialViewModel));
            Buscar(p, "1722334453");

            // Guardar asks for confirmation first. Accepting it creates exactly one Solicitud for
            // the patient in consultorio 101.
            Assert.Contains("Desea continuar?", p.Hacer("tap Guardar"));
            var pantalla = p.Hacer("answer Aceptar");
            var persona = p.Datos.PorCedula("1722334453");
            var s = Assert.Single(p.Datos.Solicitudes);
            Assert.Equal((persona.PersonaId, 101), (s.PersonaId, s.ConsultorioId));
            Assert.Contains($"Solicitud de atención especial #{s.Id} registrada", pantalla);
            Assert.DoesNotContain("=== Cita especial ===", p.Hacer("answer Ok"));
        }
    }
}
