// Stand-in for XamForms.Controls.Calendar (not served here): a month calendar that shows the
// shown month's title with arrows and one button per day of that month. Special dates are marked
// with a dot, days before MinDate are disabled. Tapping a day selects it and runs DateCommand with
// its DateTime; the arrows move to the previous or next month and run LeftArrowCommand or
// RightArrowCommand with the first day of the month now shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace XamForms.Controls
{
    public class SpecialDate
    {
        public SpecialDate(DateTime date)
        {
            Date = date;
        }

        public DateTime Date { get; set; }

        /// <summary>
        /// This stub never reads BackgroundColor or TextColor, so a special day shows only a dot
        /// after its number, whereas the library paints that day's button with these colours.
        /// </summary>
        public Color BackgroundColor { get; set; } = Color.Default;

        public Color TextColor { get; set; } = Color.Default;

        public bool Selectable { get; set; } = true;
    }

    public class Calendar : ContentView
    {
        public static readonly BindableProperty MinDateProperty =
            BindableProperty.Create(nameof(MinDate), typeof(DateTime?), typeof(Calendar), null,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        public static readonly BindableProperty SpecialDatesProperty =
            BindableProperty.Create(nameof(SpecialDates), typeof(ICollection<SpecialDate>), typeof(Calendar), null,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(Calendar), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        public static readonly BindableProperty StartDayProperty =
            BindableProperty.Create(nameof(StartDay), typeof(DayOfWeek), typeof(Calendar), DayOfWeek.Sunday);

        public static readonly BindableProperty TitleLabelFormatProperty =
            BindableProperty.Create(nameof(TitleLabelFormat), typeof(string), typeof(Calendar), "MMM yyyy",
                propertyChanged: (b, o, n) => ((Calendar)b).Dibujar());

        /// <summary>
        /// These title and arrow colours and the three font sizes below are stored but never read
        /// when drawing, unlike the library, which applies them to the title, arrows, weekday
        /// labels and day buttons.
        /// </summary>
        public static readonly BindableProperty TitleLabelTextColorProperty =
            BindableProperty.Create(nameof(TitleLabelTextColor), typeof(Color), typeof(Calendar), Color.Default);

        public static readonly BindableProperty TitleLeftArrowTextColorProperty =
            BindableProperty.Create(nameof(TitleLeftArrowTextColor), typeof(Color), typeof(Calendar), Color.Default);

        public static readonly BindableProperty TitleRightArrowTextColorProperty =
            BindableProperty.Create(nameof(TitleRightArrowTextColor), typeof(Color), typeof(Calendar), Color.Default);

        public static readonly BindableProperty DatesFontSizeProperty =
            BindableProperty.Create(nameof(DatesFontSize), typeof(double), typeof(Calendar), -1.0);

        public static readonly BindableProperty SelectedFontSizeProperty =
            BindableProperty.Create(nameof(SelectedFontSize), typeof(double), typeof(Calendar), -1.0);

        public static readonly BindableProperty WeekdaysFontSizeProperty =
            BindableProperty.Create(nameof(WeekdaysFontSize), typeof(double), typeof(Calendar), -1.0);

        public static readonly BindableProperty DateCommandProperty =
            BindableProperty.Create(nameof(DateCommand), typeof(ICommand), typeof(Calendar));

        public static readonly BindableProperty LeftArrowCommandProperty =
            BindableProperty.Create(nameof(LeftArrowCommand), typeof(ICommand), typeof(Calendar));

        public static readonly BindableProperty RightArrowCommandProperty =
            BindableProperty.Create(nameof(RightArrowCommand), typeof(ICommand), typeof(Calendar));

        /// <summary>First day of the month on screen.</summary>
        DateTime mesVisible = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);

        public Calendar()
        {
            Dibujar();
        }

        public DateTime? MinDate
        {
            get => (DateTime?)GetValue(MinDateProperty);
            set => SetValue(MinDateProperty, value);
        }

        public ICollection<SpecialDate> SpecialDates
        {
            get => (ICollection<SpecialDate>)GetValue(SpecialDatesProperty);
            set => SetValue(SpecialDatesProperty, value);
        }

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public DayOfWeek StartDay
        {
            get => (DayOfWeek)GetValue(StartDayProperty);
            set => SetValue(StartDayProperty, value);
        }

        public string TitleLabelFormat
        {
            get => (string)GetValue(TitleLabelFormatProperty);
            set => SetValue(TitleLabelFormatProperty, value);
        }

        public Color TitleLabelTextColor
        {
            get => (Color)GetValue(TitleLabelTextColorProperty);
            set => SetValue(TitleLabelTextColorProperty, value);
        }

        public Color TitleLeftArrowTextColor
        {
            get => (Color)GetValue(TitleLeftArrowTextColorProperty);
            set => SetValue(TitleLeftArrowTextColorProperty, value);
        }

        public Color TitleRightArrowTextColor
        {
            get => (Color)GetValue(TitleRightArrowTextColorProperty);
            set => SetValue(TitleRightArrowTextColorProperty, value);
        }

        public double DatesFontSize
        {
            get => (double)GetValue(DatesFontSizeProperty);
            set => SetValue(DatesFontSizeProperty, value);
        }

        public double SelectedFontSize
        {
            get => (double)GetValue(SelectedFontSizeProperty);
            set => SetValue(SelectedFontSizeProperty, value);
        }

        public double WeekdaysFontSize
        {
            get => (double)GetValue(WeekdaysFontSizeProperty);
            set => SetValue(WeekdaysFontSizeProperty, value);
        }

        public ICommand DateCommand
        {
            get => (ICommand)GetValue(DateCommandProperty);
            set => SetValue(DateCommandProperty, value);
        }

        public ICommand LeftArrowCommand
        {
            get => (ICommand)GetValue(LeftArrowCommandProperty);
            set => SetValue(LeftArrowCommandProperty, value);
        }

        public ICommand RightArrowCommand
        {
            get => (ICommand)GetValue(RightArrowCommandProperty);
            set => SetValue(RightArrowCommandProperty, value);
        }

        void MoverMes(int meses, ICommand comando)
        {
            mesVisible = mesVisible.AddMonths(meses);
            Dibujar();
            if (comando?.CanExecute(mesVisible) == true)
                comando.Execute(mesVisible);
        }

        void OnDiaTocado(DateTime dia)
        {
            SelectedDate = dia;
            if (DateCommand?.CanExecute(dia) == true)
                DateCommand.Execute(dia);
        }

        void Dibujar()
        {
            var cultura = CultureInfo.CurrentCulture;
            var panel = new StackLayout();

            var cabecera = new StackLayout { Orientation = StackOrientation.Horizontal };
            var anterior = new Button { Text = "<" };
            anterior.Clicked += (s, e) => MoverMes(-1, LeftArrowCommand);
            var siguiente = new Button { Text = ">" };
            siguiente.Clicked += (s, e) => MoverMes(1, RightArrowCommand);
            cabecera.Children.Add(anterior);
            cabecera.Children.Add(new Label
            {
                Text = mesVisible.ToString(string.IsNullOrEmpty(TitleLabelFormat) ? "MMM yyyy" : TitleLabelFormat, cultura),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            });
            cabecera.Children.Add(siguiente);
            panel.Children.Add(cabecera);

            // Only the shown month's own days get buttons and there is no weekday header row,
            // whereas the library fills the leading and trailing cells with days of the
            // neighbouring months and labels the weekdays.
            var dias = new Grid();
            for (var c = 0; c < 7; c++)
                dias.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            var columna = ((int)mesVisible.DayOfWeek - (int)StartDay + 7) % 7;
            var fila = 0;
            for (var dia = mesVisible; dia.Month == mesVisible.Month; dia = dia.AddDays(1))
            {
                var especial = SpecialDates?.FirstOrDefault(d => d != null && d.Date.Date == dia);
                // A selected day is marked by a trailing asterisk in its text instead of the
                // library's selected-day colours and font size.
                var seleccionado = SelectedDate?.Date == dia;
                var boton = new Button
                {
                    Text = dia.Day + (especial != null ? "•" : string.Empty) + (seleccionado ? "*" : string.Empty),
                    IsEnabled = (MinDate == null || dia >= MinDate.Value.Date) && (especial?.Selectable ?? true)
                };
                var fecha = dia;
                boton.Clicked += (s, e) => OnDiaTocado(fecha);
                dias.Children.Add(boton, columna, fila);
                if (++columna == 7)
                {
                    columna = 0;
                    fila++;
                }
            }
            panel.Children.Add(dias);

            Content = panel;
        }
    }
}
