// Stand-in for Syncfusion's SfSchedule (not served here), month view only: it shows the visible
// month's title, arrows to move to the previous and next month (the swipe of the real control), and
// one tappable label per day of that month that holds appointments of DataSource (a collection of
// ScheduleAppointment, or of objects with StartTime/EndTime/Subject), with one dot per appointment
// (the Indicator display mode). Tapping a day raises CellTapped and runs CellTappedCommand with a
// CellTappedEventArgs carrying the date and its appointments. The view is built again whenever
// DataSource or its collection changes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Syncfusion.SfSchedule.XForms
{
    /// <summary>
    /// Only the month view exists here; Syncfusion's ScheduleView also offers day, week and
    /// work-week views, among others.
    /// </summary>
    public enum ScheduleView
    {
        MonthView
    }

    public enum AppointmentDisplayMode
    {
        Indicator
    }

    public class MonthViewSettings
    {
        public AppointmentDisplayMode AppointmentDisplayMode { get; set; }
    }

    public class ScheduleAppointment
    {
        public DateTime StartTime { get; set; }

        public DateTime EndTime { get; set; }

        public string Subject { get; set; }

        public string Notes { get; set; }
    }

    public class ScheduleAppointmentCollection : ObservableCollection<ScheduleAppointment>
    {
    }

    public class CellTappedEventArgs : EventArgs
    {
        public CellTappedEventArgs(DateTime datetime, IList appointments)
        {
            Datetime = datetime;
            Appointments = appointments;
        }

        /// <summary>The tapped day.</summary>
        public DateTime Datetime { get; }

        /// <summary>The appointments of DataSource on that day (possibly none).</summary>
        public IList Appointments { get; }
    }

    public class SfSchedule : ContentView
    {
        public static readonly BindableProperty DataSourceProperty =
            BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfSchedule), null,
                propertyChanged: (b, o, n) => ((SfSchedule)b).OnDataSourceChanged(o as IEnumerable, n as IEnumerable));

        public static readonly BindableProperty CellTappedCommandProperty =
            BindableProperty.Create(nameof(CellTappedCommand), typeof(ICommand), typeof(SfSchedule));

        public static readonly BindableProperty ScheduleViewProperty =
            BindableProperty.Create(nameof(ScheduleView), typeof(ScheduleView), typeof(SfSchedule), ScheduleView.MonthView);

        /// <summary>
        /// Only stored: the month is drawn as a list of days rather than a week grid, so unlike
        /// Syncfusion's SfSchedule this never changes which day starts a row.
        /// </summary>
        public static readonly BindableProperty FirstDayOfWeekProperty =
            BindableProperty.Create(nameof(FirstDayOfWeek), typeof(int), typeof(SfSchedule), 1);

        public static readonly BindableProperty LocaleProperty =
            BindableProperty.Create(nameof(Locale), typeof(string), typeof(SfSchedule), null,
                propertyChanged: (b, o, n) => ((SfSchedule)b).Dibujar());

        /// <summary>
        /// MonthViewSettings and its AppointmentDisplayMode are never read; the days are always
        /// drawn with one dot per appointment.
        /// </summary>
        public static readonly BindableProperty MonthViewSettingsProperty =
            BindableProperty.Create(nameof(MonthViewSettings), typeof(MonthViewSettings), typeof(SfSchedule), null,
                defaultValueCreator: b => new MonthViewSettings());

        /// <summary>First day of the month on screen.</summary>
        DateTime mesVisible = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        public SfSchedule()
        {
            Dibujar();
        }

        public event EventHandler<CellTappedEventArgs> CellTapped;

        public IEnumerable DataSource
        {
            get => (IEnumerable)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        public ICommand CellTappedCommand
        {
            get => (ICommand)GetValue(CellTappedCommandProperty);
            set => SetValue(CellTappedCommandProperty, value);
        }

        public ScheduleView ScheduleView
        {
            get => (ScheduleView)GetValue(ScheduleViewProperty);
            set => SetValue(ScheduleViewProperty, value);
        }

        /// <summary>1 = Sunday … 7 = Saturday.</summary>
        public int FirstDayOfWeek
        {
            get => (int)GetValue(FirstDayOfWeekProperty);
            set => SetValue(FirstDayOfWeekProperty, value);
        }

        /// <summary>Culture name for the month and day names, e.g. "es".</summary>
        public string Locale
        {
            get => (string)GetValue(LocaleProperty);
            set => SetValue(LocaleProperty, value);
        }

        public MonthViewSettings MonthViewSettings
        {
            get => (MonthViewSettings)GetValue(MonthViewSettingsProperty);
            set => SetValue(MonthViewSettingsProperty, value);
        }

        void OnDataSourceChanged(IEnumerable anterior, IEnumerable nuevo)
        {
            if (anterior is INotifyCollectionChanged viejaColeccion)
                viejaColeccion.CollectionChanged -= OnCollectionChanged;
            if (nuevo is INotifyCollectionChanged nuevaColeccion)
                nuevaColeccion.CollectionChanged += OnCollectionChanged;
            Dibujar();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Dibujar();

        CultureInfo Cultura
        {
            get
            {
                try
                {
                    return string.IsNullOrEmpty(Locale) ? CultureInfo.CurrentCulture : new CultureInfo(Locale);
                }
                catch (CultureNotFoundException)
                {
                    return CultureInfo.CurrentCulture;
                }
            }
        }

        /// <summary>The appointments of DataSource that touch the given day.</summary>
        List<object> CitasDelDia(DateTime dia)
        {
            var citas = new List<object>();
            if (DataSource == null)
                return citas;
            foreach (var cita in DataSource)
            {
                if (!Fechas(cita, out var inicio, out var fin))
                    continue;
                if (inicio.Date <= dia && dia <= (fin < inicio ? inicio : fin).Date)
                    citas.Add(cita);
            }
            return citas;
        }

        static bool Fechas(object cita, out DateTime inicio, out DateTime fin)
        {
            if (cita is ScheduleAppointment agendada)
            {
                inicio = agendada.StartTime;
                fin = agendada.EndTime;
                return true;
            }
            inicio = fin = default(DateTime);
            var tipo = cita?.GetType();
            if (tipo?.GetProperty("StartTime")?.GetValue(cita) is DateTime desde)
            {
                inicio = desde;
                fin = tipo.GetProperty("EndTime")?.GetValue(cita) is DateTime hasta ? hasta : desde;
                return true;
            }
            return false;
        }

        void Dibujar()
        {
            var cultura = Cultura;
            var panel = new StackLayout();

            var cabecera = new StackLayout { Orientation = StackOrientation.Horizontal };
            var anterior = new Button { Text = "<" };
            anterior.Clicked += (s, e) => { mesVisible = mesVisible.AddMonths(-1); Dibujar(); };
            var siguiente = new Button { Text = ">" };
            siguiente.Clicked += (s, e) => { mesVisible = mesVisible.AddMonths(1); Dibujar(); };
            cabecera.Children.Add(anterior);
            cabecera.Children.Add(new Label
            {
                Text = cultura.TextInfo.ToTitleCase(mesVisible.ToString("MMMM yyyy", cultura)),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            });
            cabecera.Children.Add(siguiente);
            panel.Children.Add(cabecera);

            // Only days that have appointments get a label, so a day without any can't be tapped
            // and raises no CellTapped, whereas Syncfusion's month view shows every day of the
            // month as a cell that can be tapped.
            for (var dia = mesVisible; dia.Month == mesVisible.Month; dia = dia.AddDays(1))
            {
                var citas = CitasDelDia(dia);
                if (citas.Count == 0)
                    continue;
                var etiqueta = new Label
                {
                    Text = $"{dia.ToString("dddd d", cultura)} {new string('•', citas.Count)}"
                };
                var fecha = dia;
                var toque = new TapGestureRecognizer();
                toque.Tapped += (s, e) => OnCellTapped(fecha);
                etiqueta.GestureRecognizers.Add(toque);
                panel.Children.Add(etiqueta);
            }

            Content = panel;
        }

        void OnCellTapped(DateTime dia)
        {
            var args = new CellTappedEventArgs(dia, CitasDelDia(dia));
            CellTapped?.Invoke(this, args);
            if (CellTappedCommand?.CanExecute(args) == true)
                CellTappedCommand.Execute(args);
        }
    }
}
