/*
 * Tests the doctor's working schedule (J28), the monthly calendar of non-attention periods (J29)
 * and the form that registers a new period (J30). AbrirOpcion taps the home tile that opens a
 * given view model by checking each tile's MenuItem on the UI thread. Tests add Bloqueo entries to
 * p.Datos before login, so that the current month always has periods to show. Dia formats a date
 * the way the calendar cells label their days. The J30 tests use the form's fixed element numbers
 * with "pick" and check that invalid input adds no Bloqueo.
 */
using System;
using System.Globalization;
using System.Linq;
using dratatia.movil.ViewModels.Horario;
using Xamarin.Forms;
using Xunit;
using MenuItem = dratatia.movil.ViewModels.Navigation.MenuItem;

namespace dratatia.movil.Tests
{
    /// <summary>J28 working schedule, J29 non-attention periods, J30 register a period.</summary>
    public class HorarioTests
    {
        /// <summary>Taps the doctor home's tile that opens the given view model (the tiles show no text).</summary>
        internal static string AbrirOpcion(Programa p, Type viewModel)
        {
            // Waiting for "Salir" makes sure the doctor's home and its tiles have loaded.
            p.Esperar("Salir");
            // The lookup runs inside Pantalla.Invoke because it reads each tile's
            // Content.BindingContext. The tile opens the page whose MenuItem.ViewModelType
            // matches.
            var numero = p.Pantalla.Invoke(() => p.Pantalla.Elements.First(e =>
                e.Number > 0 && e.Target is ContentView c && c.Content?.BindingContext is MenuItem m && m.ViewModelType == viewModel).Number);
            return p.Hacer("tap " + numero);
        }

        /// <summary>
        /// Returns the number of the last numbered element whose text matches. A null text counts
        /// as empty.
        /// </summary>
        static int Numero(Programa p, Func<string, bool> texto) =>
            p.Pantalla.Elements.Last(e => e.Number > 0 && texto(e.Text ?? "")).Number;

        /// <summary>
        /// Gives the weekday name and the day number in the current culture, which is how the
        /// calendar cells read.
        /// </summary>
        static string Dia(DateTime d) => d.ToString("dddd d", CultureInfo.CurrentCulture);

        [Fact]
        public void J28_MedicoVeSuHorarioYLosDiasBloqueados()
        {
            using var p = new Programa();
            // A two-day period of this month, so the calendar has days to mark on any date.
            var primero = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
            p.Datos.Bloqueos.Add(new AgendaApi.Bloqueo { HorarioNoAtencionId = 91, ConsultorioId = 101, UsuarioId = 3, FechaInicio = primero, FechaFin = primero.AddDays(1), HoraInicio = TimeSpan.FromHours(8), HoraFin = TimeSpan.FromHours(12), Descripcion = "Capacitación" });
            p.Ingresar("1709876542", "Medico23*");
            AbrirOpcion(p, typeof(HorarioViewModel));
            var pantalla = p.Esperar("CASOS ESPECIALES");
            // The HABITUAL row's activation date is expected to be 90 days before today, in
            // dd/MM/yyyy.
            var activacion = "F. Activación: " + DateTime.Today.AddDays(-90).ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            // Each schedule row is matched as rendered: its fields joined with " · " and a "[x]"
            // or "[ ]" for each flag.
            Assert.Contains("HABITUAL · 08:00 · 16:00 · 12:00 · 13:00 · [x] · [x] · [x] · [x] · [x] · [ ] · [ ] · " + activacion, pantalla);
            Assert.Contains("OVERBOOKING · 16:00 · 17:00 · 00:00 · 00:00 · [x] · [x] · [x] · [x] · [x] · [ ] · [ ]", pantalla);
            Assert.Contains("CASOS ESPECIALES · 08:00 · 12:00 · 00:00 · 00:00 · [ ] · [ ] · [ ] · [ ] · [ ] · [x] · [ ]", pantalla);

            // The calendar of the month marks every day inside a block the server holds.
            pantalla = p.Hacer("tap " + Numero(p, t => t.Contains("Fecha de cita")));
            Assert.Contains("=== Calendario ===", pantalla);
            var hoy = DateTime.Today;
            // Every day of every block, seed blocks included, is checked, but only days that fall
            // in the current month and year.
            foreach (var b in p.Datos.Bloqueos)
                for (var d = b.FechaInicio.Date; d <= b.FechaFin.Date; d = d.AddDays(1))
                    if (d.Month == hoy.Month && d.Year == hoy.Year)
                        Assert.Contains(Dia(d) + " •", pantalla);

            // "back" returns from the calendar to the schedule page, which also offers the
            // non-attention form.
            p.Hacer("back");
            pantalla = p.Hacer("tap Agregar horario de no atención");
            Assert.Contains("=== Nuevo horario de no atención ===", pantalla);
        }

        [Fact]
        public void J29_MedicoVeSusPeriodosDeNoAtencionDelMes()
        {
            using var p = new Programa();
            var hoy = DateTime.Today;
            var fin = new DateTime(hoy.Year, hoy.Month, DateTime.DaysInMonth(hoy.Year, hoy.Month));
            // A period of this month still to come (the seed's may fall in another month).
            var dia = hoy.AddDays(1) <= fin ? hoy.AddDays(1) : hoy;
            p.Datos.Bloqueos.Add(new AgendaApi.Bloqueo { HorarioNoAtencionId = 90, ConsultorioId = 101, UsuarioId = 3, FechaInicio = dia, FechaFin = dia.AddDays(3), HoraInicio = TimeSpan.FromHours(14), HoraFin = TimeSpan.FromHours(16), Descripcion = "Junta médica" });
            // A second period that starts the same day.
            p.Datos.Bloqueos.Add(new AgendaApi.Bloqueo { HorarioNoAtencionId = 92, ConsultorioId = 101, UsuarioId = 3, FechaInicio = dia, FechaFin = dia, HoraInicio = TimeSpan.FromHours(8), HoraFin = TimeSpan.FromHours(10), Descripcion = "Congreso" });
            p.Ingresar("1709876542", "Medico23*");

            AbrirOpcion(p, typeof(HorarioNoAtencionViewModel));
            var pantalla = p.Esperar(Dia(dia) + " •");
            Assert.Contains(CultureInfo.CurrentCulture.TextInfo.ToTitleCase(hoy.ToString("MMMM yyyy", CultureInfo.CurrentCulture)), pantalla);
            // Only the start day carries the period.
            Assert.DoesNotContain(Dia(dia.AddDays(1)) + " •", pantalla);
            // Every block that starts between today and the last day of the month must have its
            // start day marked.
            foreach (var b in p.Datos.Bloqueos.Where(b => b.FechaInicio.Date >= hoy && b.FechaInicio.Date <= fin))
                Assert.Contains(Dia(b.FechaInicio) + " •", pantalla);

            // Tapping the day lists both periods that start on it, each with its hours and
            // description.
            pantalla = p.Hacer("tap \"" + Dia(dia) + "\"");
            Assert.Contains("14:00 - 16:00 Junta médica", pantalla);
            Assert.Contains("08:00 - 10:00 Congreso", pantalla);
            Assert.Contains("[botón] Agregar horario de no atención", pantalla);
        }

        [Fact]
        public void J30_MedicoRegistraUnPeriodoDeNoAtencion()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            AbrirOpcion(p, typeof(HorarioNoAtencionViewModel));
            p.Hacer("tap Agregar horario de no atención");
            // Today + 3 is the start picker's default and earliest date, and FechaInicio is
            // expected to equal it.
            var inicio = DateTime.Today.AddDays(3);

            p.Hacer("type Descripcion Congreso de medicina familiar");
            // Element 12 is the end date and elements 15 and 16 are the start and end hours. The
            // start date keeps its default.
            p.Hacer("pick 12 " + inicio.AddDays(1).ToString("yyyy-MM-dd"));
            p.Hacer("pick 15 08:00");
            p.Hacer("pick 16 10:00");
            var pantalla = p.Hacer("tap Guardar");
            Assert.Contains("Horario de no atención registrado correctamente", pantalla);
            pantalla = p.Hacer("answer Aceptar");
            Assert.Contains("=== Horario de no atención ===", pantalla);

            var b = Assert.Single(p.Datos.Bloqueos, x => x.Descripcion == "Congreso de medicina familiar");
            // The block is saved for consultorio 101 with the picked dates and hours.
            Assert.Equal((inicio, inicio.AddDays(1), TimeSpan.FromHours(8), TimeSpan.FromHours(10), 101),
                (b.FechaInicio, b.FechaFin, b.HoraInicio, b.HoraFin, b.ConsultorioId));
        }

        [Fact]
        public void J30_DatosIncompletosYFechasInvalidas()
        {
            using var p = new Programa();
            p.Ingresar("1709876542", "Medico23*");
            AbrirOpcion(p, typeof(HorarioViewModel));
            p.Esperar("HABITUAL");
            var pantalla = p.Hacer("tap Agregar horario de no atención");
            var minimo = DateTime.Today.AddDays(3).ToString("yyyy-MM-dd");
            // The date pickers open on today + 3.
            Assert.Contains("[fecha] " + minimo, pantalla);
            int bloqueos = p.Datos.Bloqueos.Count;

            // Dates before today+3 are not taken by the pickers.
            pantalla = p.Hacer("pick 11 " + DateTime.Today.AddDays(1).ToString("yyyy-MM-dd"));
            Assert.Contains("11. [fecha] " + minimo, pantalla);

            // Same day and hours: start is not before end.
            pantalla = p.Hacer("tap Guardar");
            Assert.Contains("Verifique que la informacion este completa", pantalla);
            p.Hacer("answer Aceptar");

            // Valid hours but no description.
            p.Hacer("pick 15 10:00");
            p.Hacer("pick 16 09:00");
            Assert.Contains("Verifique que la informacion este completa", p.Hacer("tap Guardar"));
            p.Hacer("answer Aceptar");
            // With the end hour now after the start hour, the save gets past the hour check, and
            // the screen after the alert flags the empty description.
            p.Hacer("pick 16 11:00");
            p.Hacer("tap Guardar");
            pantalla = p.Hacer("answer Aceptar");
            Assert.Contains("Campo requerido", pantalla);
            // No failed attempt may add a block.
            Assert.Equal(bloqueos, p.Datos.Bloqueos.Count);
        }
    }
}
