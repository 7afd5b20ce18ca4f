/*
 * Tests rescheduling (J9) and cancelling (J10) from the patient's list of current citas.
 * AbrirVigentes logs the patient in and opens the list. Fila builds a row's leading text from a
 * cita's date so that "tap" can find that row. Each test then checks how the list and the stored
 * Estado changed, using the Store.Asignada and Store.Cancelada constants.
 */
using System.Linq;
using AgendaApi;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J9 (reschedule) and J10 (cancel) from CitasVigentesUserPage.</summary>
    public class CitasVigentesTests
    {
        /// <summary>
        /// Logs in the patient, waits for the home page and returns the screen of the current-citas
        /// list.
        /// </summary>
        static string AbrirVigentes(Programa p)
        {
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Agenda tu cita");
            return p.Hacer("tap Reagendar o cancelar");
        }

        /// <summary>The list row of a cita (rows start with its date as year/month/day, no leading zeros).</summary>
        static string Fila(Cita c) => $"{c.FechaHora.Year}/{c.FechaHora.Month}/{c.FechaHora.Day} · ";

        [Fact]
        public void J9_PacienteReagendaUnaCita()
        {
            using var p = new Programa();
            var vieja = p.Datos.Citas.Single(c => c.CitaId == 1001);
            AbrirVigentes(p);
            p.Hacer("tap " + Fila(vieja));
            var pantalla = p.Hacer("tap Reagendar");
            Assert.Contains("Disponibilidad", pantalla);
            // A reschedule keeps the original service, so the availability page shows no service
            // selector.
            Assert.DoesNotContain("[selector] Selecciona un Servicio", pantalla);
            // AgendamientoTests.ElegirDiaYHora picks a day and an hour and returns the
            // confirmation prompt.
            Assert.Contains("¿Desea reagendar la cita", AgendamientoTests.ElegirDiaYHora(p));
            Assert.Contains("La cita #1001 fue reagendada", p.Hacer("answer Aceptar"));
            p.Hacer("answer Aceptar");
            // The old cita leaves ASIGNADA, and the new cita, the one with the highest id, is
            // ASIGNADA with the same service and motive.
            Assert.NotEqual(Store.Asignada, vieja.Estado);
            var nueva = p.Datos.Citas.OrderBy(c => c.CitaId).Last();
            Assert.Equal(Store.Asignada, nueva.Estado);
            Assert.Equal(vieja.ServicioId, nueva.ServicioId);
            Assert.Equal(vieja.CitaMotivoId, nueva.CitaMotivoId);
        }

        [Fact]
        public void J9_SinCitasVigentes()
        {
            using var p = new Programa();
            // Removes every cita of PersonaId 1, the logged-in patient, so the list is empty.
            p.Datos.Citas.RemoveAll(c => c.PacienteId == 1);
            Assert.Contains("No hay citas vigentes.", AbrirVigentes(p));
        }

        [Fact]
        public void J9_CitaConMotivoNoValidoNoSeReagendaNiCancela()
        {
            using var p = new Programa();
            var cita = p.Datos.Citas.Single(c => c.CitaId == 1003);
            AbrirVigentes(p);
            var pantalla = p.Hacer("tap " + Fila(cita));
            // Tapping cita 1003 shows its stored MensajeMotivoNoValido. After the alert no action
            // button shows and the cita stays assigned.
            Assert.Contains(cita.MensajeMotivoNoValido, pantalla);
            pantalla = p.Hacer("answer Aceptar");
            Assert.DoesNotContain("[botón] Reagendar", pantalla);
            Assert.DoesNotContain("[botón] Cancelar", pantalla);
            Assert.Equal(Store.Asignada, cita.Estado);
        }

        [Fact]
        public void J10_PacienteCancelaUnaCita()
        {
            using var p = new Programa();
            var cita = p.Datos.Citas.Single(c => c.CitaId == 1001);
            AbrirVigentes(p);
            p.Hacer("tap " + Fila(cita));
            Assert.Contains("¿Desea cancelar la cita seleccionada?", p.Hacer("tap Cancelar"));
            Assert.Contains("La cita #1001", p.Hacer("answer Si"));
            p.Hacer("answer Aceptar");
            Assert.Equal(Store.Cancelada, cita.Estado);
            // Reopening the list must not show the cancelled cita's row.
            Assert.DoesNotContain(Fila(cita), p.Hacer("tap Reagendar o cancelar"));
        }
    }
}
