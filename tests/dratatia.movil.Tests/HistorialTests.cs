/*
 * Checks the patient's "MIS CITAS" calendar. Before login the test rewrites seed cita 1001 as
 * cancelled and moves it one hour before cita 1002, so both citas show in the same day's list. The
 * test checks the day's mark and each row's state-bar colour. ColorDeFila finds a row by its time
 * and reads the colour through Barra, a recursive search of the logical tree.
 */
using System;
using System.Linq;
using AgendaApi;
using Xamarin.Forms;
using Xunit;

namespace dratatia.movil.Tests
{
    /// <summary>J11: HistorialCitaUserPage "MIS CITAS".</summary>
    public class HistorialTests
    {
        [Fact]
        public void J11_MisCitasMarcaLosDiasYDistingueLosEstados()
        {
            using var p = new Programa();
            var asignada = p.Datos.Citas.Single(c => c.CitaId == 1002);
            var cancelada = p.Datos.Citas.Single(c => c.CitaId == 1001);
            cancelada.Estado = Store.Cancelada;
            cancelada.FechaHora = asignada.FechaHora.AddHours(-1);
            p.Ingresar("1712345675", "Paciente1*");
            p.Esperar("Agenda tu cita");
            var pantalla = p.Hacer("tap Mis citas");
            Assert.Contains("MIS CITAS", pantalla);
            var fecha = asignada.FechaHora;
            // The calendar opens on the current month. A single ">" moves on when the assigned
            // cita falls in another month.
            if (fecha.Month != DateTime.Today.Month)
                p.Hacer("tap >");
            var dia = p.Pantalla.Elements.Single(e => e.Kind == "tocable" && e.Text.Contains(" " + fecha.Day + " •"));
            // The day cell carries two marks, one for each cita on that day.
            Assert.Contains(" " + fecha.Day + " ••", dia.Text);
            pantalla = p.Hacer("tap " + dia.Number);
            Assert.Contains(asignada.FechaHora.ToString("HH:mm") + " · ", pantalla);
            Assert.Contains(cancelada.FechaHora.ToString("HH:mm") + " · ", pantalla);
            // The assigned row's bar is #075EA6 and the cancelled row's bar is #E1211C.
            Assert.Equal(Color.FromHex("#075EA6"), ColorDeFila(p, asignada.FechaHora.ToString("HH:mm")));
            Assert.Equal(Color.FromHex("#E1211C"), ColorDeFila(p, cancelada.FechaHora.ToString("HH:mm")));
        }

        /// <summary>The state bar's colour of the day's row that starts with the time.</summary>
        static Color ColorDeFila(Programa p, string hora)
        {
            // The row is the one element whose text starts with the time in "HH:mm · " form.
            // Single fails if two rows share that time.
            var fila = p.Pantalla.Elements.Single(e => e.Text.StartsWith(hora + " · "));
            // The colour is read through Pantalla.Invoke, because the Xamarin.Forms element tree
            // is read on the UI thread.
            return p.Pantalla.Invoke(() => Barra((Element)fila.Target).BackgroundColor);
        }

        /// <summary>
        /// Depth-first search of the logical tree for a BoxView 10 wide. It returns null when a
        /// branch has none.
        /// </summary>
        static BoxView Barra(Element e)
        {
            if (e is BoxView b && b.WidthRequest == 10)
                return b;
            return ((IElementController)e).LogicalChildren.Select(Barra).FirstOrDefault(x => x != null);
        }
    }
}
