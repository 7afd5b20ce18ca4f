using System;
using System.Linq;
using dratatia.movil.Models;
using Phone;
using Xamarin.Forms;
using MenuItem = dratatia.movil.ViewModels.Navigation.MenuItem;

namespace dratatia.movil.Tests
{
    /// <summary>The seeded doctor (role 23) on the text screen: his home's tiles and the cita rows.</summary>
    static class Medico
    {
        /// <summary>Signs Jorge Paredes in and taps the home tile with that title.</summary>
        public static string Abrir(Programa p, string mosaico)
        {
            p.Ingresar("1709876542", "Medico23*");
            p.Pantalla.WaitFor("Salir", TimeSpan.FromSeconds(20));
            // The grid's cell runs the menu command; the tile inside it only answers its own tap.
            return p.Hacer("tap " + Numero(p, (e, c) => e.Target is ContentView celda && celda.Content is DashboardItemTemplateBase mosaicoVista
                && mosaicoVista.BindingContext is MenuItem m && m.Title == mosaico));
        }

        /// <summary>The number of the first element on screen that the test picks by what it shows.</summary>
        public static int Numero(Programa p, Func<ScreenElement, object, bool> elegir)
        {
            var elemento = p.Pantalla.Elements.FirstOrDefault(e => elegir(e, (e.Target as BindableObject)?.BindingContext));
            return elemento?.Number ?? throw new InvalidOperationException("No está en la pantalla:\n" + p.Pantalla.Render());
        }

        /// <summary>Taps the row of the cita (a list row, or a text of it such as the patient's name).</summary>
        public static string TocarCita(Programa p, long citaId, string kind = "fila")
        {
            return p.Hacer("tap " + Numero(p, (e, c) => e.Kind == kind && c is ConsultorioCitasDiariaModel m && m.IdCitaPaciente == citaId));
        }

        /// <summary>The first day from tomorrow on that falls on one of those weekdays.</summary>
        public static DateTime ProximoDia(params DayOfWeek[] dias)
        {
            var dia = DateTime.Today.AddDays(1);
            while (!dias.Contains(dia.DayOfWeek))
                dia = dia.AddDays(1);
            return dia;
        }
    }
}
