// Stand-in for Xamarin.Plugin.Calendar (not served here): a month calendar that shows the shown
// month's title with arrows to the previous and next month, one tappable label per day of that
// month that holds events (one dot per event), and, for the selected day (today at first), its
// events drawn through EventTemplate. Events maps a day to the collection of its events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Plugin.Calendar.Models;

namespace Xamarin.Plugin.Calendar.Models
{
    public class EventCollection : Dictionary<DateTime, ICollection>
    {
    }
}

namespace Xamarin.Plugin.Calendar.Enums
{
    // The app's files import this namespace but use none of its enums, so it only has to exist.
    internal static class NamespaceMarker
    {
    }
}

namespace Xamarin.Plugin.Calendar.Controls
{
    /// <summary>
    /// The plugin draws a grid of the month's days; this stub builds a StackLayout of a title row
    /// and labels, and Dibujar rebuilds it each time a drawing property changes.
    /// </summary>
    public class Calendar : ContentView
    {
        public static readonly BindableProperty MonthProperty =
            BindableProperty.Create(nameof(Month), typeof(int), typeof(Calendar), DateTime.Today.Month,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        public static readonly BindableProperty YearProperty =
            BindableProperty.Create(nameof(Year), typeof(int), typeof(Calendar), DateTime.Today.Year,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        /// <summary>
        /// This value is stored but never read here, so no year picker appears, unlike in the
        /// plugin.
        /// </summary>
        public static readonly BindableProperty ShowYearPickerProperty =
            BindableProperty.Create(nameof(ShowYearPicker), typeof(bool), typeof(Calendar), true);

        public static readonly BindableProperty CultureProperty =
            BindableProperty.Create(nameof(Culture), typeof(CultureInfo), typeof(Calendar), CultureInfo.InvariantCulture,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        public static readonly BindableProperty EventsProperty =
            BindableProperty.Create(nameof(Events), typeof(EventCollection), typeof(Calendar), null,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        public static readonly BindableProperty EventTemplateProperty =
            BindableProperty.Create(nameof(EventTemplate), typeof(DataTemplate), typeof(Calendar), null,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        DateTime diaSeleccionado = DateTime.Today;

        public Calendar()
        {
            Dibujar();
        }

        public int Month
        {
            get => (int)GetValue(MonthProperty);
            set => SetValue(MonthProperty, value);
        }

        public int Year
        {
            get => (int)GetValue(YearProperty);
            set => SetValue(YearProperty, value);
        }

        public bool ShowYearPicker
        {
            get => (bool)GetValue(ShowYearPickerProperty);
            set => SetValue(ShowYearPickerProperty, value);
        }

        public CultureInfo Culture
        {
            get => (CultureInfo)GetValue(CultureProperty);
            set => SetValue(CultureProperty, value);
        }

        public EventCollection Events
        {
            get => (EventCollection)GetValue(EventsProperty);
            set => SetValue(EventsProperty, value);
        }

        public DataTemplate EventTemplate
        {
            get => (DataTemplate)GetValue(EventTemplateProperty);
            set => SetValue(EventTemplateProperty, value);
        }

        /// <summary>The events held for the given day (keys are compared by date).</summary>
        List<object> EventosDelDia(DateTime dia)
        {
            var eventos = new List<object>();
            if (Events == null)
                return eventos;
            foreach (var par in Events.Where(p => p.Key.Date == dia.Date && p.Value != null))
                eventos.AddRange(par.Value.Cast<object>());
            return eventos;
        }

        void MoverMes(int meses)
        {
            var primero = new DateTime(Year, Month, 1).AddMonths(meses);
            // Year first, then Month: each change draws again.
            Year = primero.Year;
            Month = primero.Month;
        }

        void Dibujar()
        {
            var cultura = Culture ?? CultureInfo.CurrentCulture;
            var mes = new DateTime(Year, Math.Min(Math.Max(Month, 1), 12), 1);
            var panel = new StackLayout();

            var cabecera = new StackLayout { Orientation = StackOrientation.Horizontal };
            var anterior = new Button { Text = "<" };
            anterior.Clicked += (s, e) => MoverMes(-1);
            var siguiente = new Button { Text = ">" };
            siguiente.Clicked += (s, e) => MoverMes(1);
            cabecera.Children.Add(anterior);
            cabecera.Children.Add(new Label
            {
                Text = cultura.TextInfo.ToTitleCase(mes.ToString("MMMM yyyy", cultura)),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            });
            cabecera.Children.Add(siguiente);
            panel.Children.Add(cabecera);

            // Only days that hold events get a label here, while the plugin shows every day of the
            // month.
            for (var dia = mes; dia.Month == mes.Month; dia = dia.AddDays(1))
            {
                var eventos = EventosDelDia(dia);
                if (eventos.Count == 0)
                    continue;
                var etiqueta = new Label { Text = $"{dia.ToString("dddd d", cultura)} {new string('•', eventos.Count)}" };
                var fecha = dia;
                var toque = new TapGestureRecognizer();
                toque.Tapped += (s, e) => { diaSeleccionado = fecha; Dibujar(); };
                etiqueta.GestureRecognizers.Add(toque);
                panel.Children.Add(etiqueta);
            }

            panel.Children.Add(new Label { Text = diaSeleccionado.ToString("D", cultura) });
            if (EventTemplate != null)
            {
                foreach (var evento in EventosDelDia(diaSeleccionado))
                {
                    var contenido = EventTemplate.CreateContent();
                    var vista = contenido as View ?? (contenido as ViewCell)?.View;
                    if (vista == null)
                        continue;
                    vista.BindingContext = evento;
                    panel.Children.Add(vista);
                }
            }

            Content = panel;
        }
    }
}
