/*
 * Tests the doctor's Citas list and what a row or its detail leads to: filtering by period and
 * cédula, marking attendance, and booking follow-up (Sub) and referral (Int) citas. The Citas
 * helper opens the list for a period and returns a Programa that the caller disposes.
 * Medico.Numero, Medico.TocarCita and Medico.ProximoDia find elements, open a cita and choose a
 * booking date. Results are checked in p.Datos.Citas, where each newly booked cita is the last
 * entry and links back to its parent through CitaPadreId.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using dratatia.movil.ViewModels.Cita;
using Xamarin.Forms;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J22-J26: the doctor's citas list, attendance, detail, follow-up and referral.</summary>
    public class CitasMedicoTests
    {
        /// <summary>
        /// Opens Citas, picks the period in the list's selector and waits for the list to load. The
        /// caller owns the returned Programa and disposes it with using.
        /// </summary>
        static Programa Citas(string periodo)
        {
            var p = new Programa();
            Medico.Abrir(p, "Citas");
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "selector") + " " + periodo);
            // Waiting for seed cita 1005's date makes sure the rows are loaded before any test
            // taps one.
            p.Esperar(p.Datos.Citas.First(c => c.CitaId == 1005).FechaHora.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
            return p;
        }

        [Fact]
        public void J22_PeriodoYCedulaFiltranLasCitas()
        {
            using var p = new Programa();
            Medico.Abrir(p, "Citas");
            // The period's citas load on the phone's main thread, as the list they fill.
            var selector = p.Pantalla.Elements.First(e => e.Kind == "selector");
            // Device.IsInvokeRequired is true off the main thread, so each "Citas" change records
            // whether it was raised off that thread.
            var fueraDelHiloPrincipal = new List<bool>();
            ((CitaViewModel)((BindableObject)selector.Target).BindingContext).PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Citas")
                    fueraDelHiloPrincipal.Add(Device.IsInvokeRequired);
            };
            p.Hacer("pick " + selector.Number + " Último mes");
            p.Esperar("CARLOS ANDRÉS MENA TORRES");
            // A single false means the list was replaced exactly once, and on the main thread.
            Assert.Equal(new[] { false }, fueraDelHiloPrincipal);

            var busqueda = Medico.Numero(p, (e, c) => e.Kind == "búsqueda");
            p.Hacer("type " + busqueda + " 1712345675");
            // Tapping the search field after typing a cédula keeps only that patient's rows.
            var pantalla = p.Hacer("tap " + busqueda);

            Assert.DoesNotContain("CARLOS", pantalla);
            Assert.Contains("MARÍA FERNANDA LÓPEZ ANDRADE", pantalla);
        }

        [Fact]
        public void J22_SinTextoLaBusquedaNoFiltra()
        {
            using var p = Citas("Último mes");
            // With no text typed, tapping the search field leaves every row in place.
            var pantalla = p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Kind == "búsqueda"));
            Assert.Contains("CARLOS ANDRÉS MENA TORRES", pantalla);
            Assert.Contains("MARÍA FERNANDA LÓPEZ ANDRADE", pantalla);
        }

        [Fact]
        public void J23_MarcaAsistenciaEnLaFila()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1006);
            // The row's empty option "( ) Asistida" is tapped. Success shows it filled as "(•)"
            // and also writes ASISTIDA to the store.
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Text == "( ) Asistida"));
            Assert.Contains("La cita #1006 fue marcada como ASISTIDA", p.Esperar("marcada"));
            var pantalla = p.Hacer("answer Ok");

            Assert.Contains("(•) Asistida", pantalla);
            Assert.Equal("ASISTIDA", p.Datos.Citas.First(c => c.CitaId == 1006).Estado);
        }

        [Fact]
        public void J23_MarcaRechazadaPorElServidorLaFilaVuelve()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1006);
            // Cancelled on the server after the list was loaded, so the server refuses the mark.
            p.Datos.Citas.First(c => c.CitaId == 1006).Estado = "CANCELADA";
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Text == "( ) Asistida"));
            p.Esperar("La cita #1006 está CANCELADA y no se puede marcar");
            var pantalla = p.Hacer("answer Ok");

            // After the refusal the row's option goes back to unselected and the stored state
            // stays CANCELADA.
            Assert.Contains("( ) Asistida", pantalla);
            Assert.Equal("CANCELADA", p.Datos.Citas.First(c => c.CitaId == 1006).Estado);
        }

        [Fact]
        public void J24_DetalleDesdeLaListaYSuSelectorDeMarcacion()
        {
            using var p = Citas("Último mes");
            // Opening the cita through its "tocable" element shows the detail, with the current
            // state checked as "[x]".
            var pantalla = Medico.TocarCita(p, 1006, "tocable");
            Assert.Contains("[x] · NO ASISTIÓ", pantalla);
            Assert.Contains("Establecimiento Salud · CENTRO DE SALUD LA MAGDALENA", pantalla);

            // Tapping a state in the detail's selector saves it right away.
            pantalla = p.Hacer("tap ASISTIDA");

            Assert.Contains("[x] · ASISTIDA", pantalla);
            Assert.Equal("ASISTIDA", p.Datos.Citas.First(c => c.CitaId == 1006).Estado);
        }

        [Fact]
        public void J25_SubsecuenteReservaConCitaPadre()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1005);
            Assert.Contains("Cita Subsecuente", p.Hacer("tap Sub"));
            // The booking date comes from Medico.ProximoDia with these weekdays. The same date is
            // later compared with the new cita's date.
            var dia = Medico.ProximoDia(DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday);
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "fecha") + " " + dia.ToString("yyyy-MM-dd"));
            p.Hacer("tap Buscar Disponbilidad");
            // The availability row for CONSULTORIO 1 is tapped, and "Si" confirms the booking.
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Kind == "fila" && e.Text.Contains("CONSULTORIO 1")));
            p.Hacer("answer Si");

            Assert.Contains("agendada", p.Esperar("Cita #"));
            var nueva = p.Datos.Citas.Last();
            Assert.Equal(1005, nueva.CitaPadreId);
            Assert.Equal(dia, nueva.FechaHora.Date);
        }

        [Fact]
        public void J25_SubSoloParaUnaCitaAsistida()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1006);
            // Cita 1006 was not attended, so Sub does not open the follow-up form.
            var pantalla = p.Hacer("tap Sub");
            Assert.DoesNotContain("Cita Subsecuente", pantalla);
        }

        [Fact]
        public void J26_InterconsultaConServicioYMotivo()
        {
            using var p = Citas("Último mes");
            Medico.TocarCita(p, 1005);
            Assert.Contains("Cita Interconsulta", p.Hacer("tap Int"));
            // Searching availability before a service is chosen raises the service alert. The
            // button label is matched as the page spells it.
            Assert.Contains("Seleccione un servicio", p.Hacer("tap Buscar Disponbilidad"));
            p.Hacer("answer Ok");

            var dia = Medico.ProximoDia(DayOfWeek.Monday, DayOfWeek.Wednesday, DayOfWeek.Friday);
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "fecha") + " " + dia.ToString("yyyy-MM-dd"));
            p.Hacer("pick " + Medico.Numero(p, (e, c) => e.Kind == "selector") + " OBSTETRICIA");
            // Picking OBSTETRICIA brings up a choice that includes EMBARAZO DE RIESGO, which the
            // next command answers.
            p.Esperar("EMBARAZO DE RIESGO");
            p.Hacer("answer EMBARAZO DE RIESGO");
            p.Hacer("tap Buscar Disponbilidad");
            p.Hacer("tap " + Medico.Numero(p, (e, c) => e.Kind == "fila" && e.Text.Contains("CONSULTORIO OBSTETRICIA")));
            p.Hacer("answer Si");

            Assert.Contains("agendada", p.Esperar("Cita #"));
            var nueva = p.Datos.Citas.Last();
            Assert.Equal(1005, nueva.CitaPadreId);
            // The referral must carry the chosen service's id, the parent cita and the picked
            // date.
            Assert.Equal(4, nueva.ServicioId);
            Assert.Equal(dia, nueva.FechaHora.Date);
        }
    }
}
