// Stand-in for Syncfusion's SfComboBox (not served here): a drop-down made of a Xamarin.Forms
// Picker listing DataSource (each item shown by its DisplayMemberPath property; Watermark as the
// picker's title). SelectedItem follows the picker both ways; a pick by the user raises
// SelectionChanged with the picked item as Value.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.XForms.ComboBox
{
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(object value)
        {
            Value = value;
        }

        public object Value { get; }
    }

    public class SfComboBox : ContentView
    {
        public static readonly BindableProperty DataSourceProperty =
            BindableProperty.Create(nameof(DataSource), typeof(IEnumerable), typeof(SfComboBox), null,
                propertyChanged: (b, o, n) => ((SfComboBox)b).OnDataSourceChanged(o as IEnumerable, n as IEnumerable));

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfComboBox), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfComboBox)b).MostrarSeleccion());

        public static readonly BindableProperty DisplayMemberPathProperty =
            BindableProperty.Create(nameof(DisplayMemberPath), typeof(string), typeof(SfComboBox), null,
                propertyChanged: (b, o, n) => ((SfComboBox)b).CargarElementos());

        public static readonly BindableProperty WatermarkProperty =
            BindableProperty.Create(nameof(Watermark), typeof(string), typeof(SfComboBox), string.Empty,
                propertyChanged: (b, o, n) => ((SfComboBox)b).picker.Title = (string)n);

        /// <summary>
        /// TextSize and BorderColor below are only stored and never passed to the picker, so unlike
        /// Syncfusion's SfComboBox they change nothing on screen.
        /// </summary>
        public static readonly BindableProperty TextSizeProperty =
            BindableProperty.Create(nameof(TextSize), typeof(double), typeof(SfComboBox), -1.0);

        public static readonly BindableProperty BorderColorProperty =
            BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(SfComboBox), Color.Default);

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfComboBox));

        /// <summary>
        /// A plain Picker stands for the whole control: the user can only choose from the list,
        /// with no text box to type into and no suggestion filtering.
        /// </summary>
        readonly Picker picker = new Picker();

        /// <summary>True while the picker is being refilled or set from SelectedItem, so that its own change events are not taken for a user's pick.</summary>
        bool actualizando;

        public SfComboBox()
        {
            picker.SelectedIndexChanged += OnPickerSelectedIndexChanged;
            Content = picker;
        }

        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable DataSource
        {
            get => (IEnumerable)GetValue(DataSourceProperty);
            set => SetValue(DataSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }

        public double TextSize
        {
            get => (double)GetValue(TextSizeProperty);
            set => SetValue(TextSizeProperty, value);
        }

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        /// <summary>Template of the drop-down rows; the picker shows each row as its DisplayMemberPath text.</summary>
        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        void OnDataSourceChanged(IEnumerable anterior, IEnumerable nuevo)
        {
            if (anterior is INotifyCollectionChanged viejaColeccion)
                viejaColeccion.CollectionChanged -= OnCollectionChanged;
            if (nuevo is INotifyCollectionChanged nuevaColeccion)
                nuevaColeccion.CollectionChanged += OnCollectionChanged;
            CargarElementos();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => CargarElementos();

        void CargarElementos()
        {
            actualizando = true;
            try
            {
                picker.ItemDisplayBinding = string.IsNullOrEmpty(DisplayMemberPath) ? null : new Binding(DisplayMemberPath);
                picker.ItemsSource = DataSource?.Cast<object>().ToList();
            }
            finally
            {
                actualizando = false;
            }
            MostrarSeleccion();
        }

        void MostrarSeleccion()
        {
            actualizando = true;
            try
            {
                var indice = picker.ItemsSource?.IndexOf(SelectedItem) ?? -1;
                if (picker.SelectedIndex != indice)
                    picker.SelectedIndex = indice;
            }
            finally
            {
                actualizando = false;
            }
        }

        void OnPickerSelectedIndexChanged(object sender, EventArgs e)
        {
            if (actualizando)
                return;
            var elegido = picker.SelectedItem;
            SelectedItem = elegido;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(elegido));
        }
    }
}
