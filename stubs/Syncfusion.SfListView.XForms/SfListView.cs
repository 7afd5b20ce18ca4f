// Stand-in for Syncfusion's SfListView (not served here): it lists its ItemsSource by creating one
// view per item from ItemTemplate (a DataTemplate or a DataTemplateSelector; SelectedItemTemplate
// for the selected items), stacked vertically or horizontally, or in columns with a GridLayout.
// The views are created again whenever ItemsSource or its collection changes. A tap on an item view
// updates the selection (as SelectionMode says) and raises ItemTapped with the item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode
    {
        None,
        Height,
        DynamicHeight
    }

    public enum SelectionMode
    {
        None,
        Single,
        SingleDeselect,
        Multiple
    }

    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public abstract class LayoutBase
    {
    }

    /// <summary>Lays the items out in SpanCount columns.</summary>
    public class GridLayout : LayoutBase
    {
        public int SpanCount { get; set; } = 1;
    }

    public class ItemTappedEventArgs : EventArgs
    {
        public ItemTappedEventArgs(object itemData)
        {
            ItemData = itemData;
        }

        public object ItemData { get; }
    }

    public class SfListView : ContentView
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView), null,
                propertyChanged: (b, o, n) => ((SfListView)b).OnItemsSourceChanged(o as IEnumerable, n as IEnumerable));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
                propertyChanged: (b, o, n) => ((SfListView)b).CrearVistas());

        public static readonly BindableProperty SelectedItemTemplateProperty =
            BindableProperty.Create(nameof(SelectedItemTemplate), typeof(DataTemplate), typeof(SfListView), null,
                propertyChanged: (b, o, n) => ((SfListView)b).CrearVistas());

        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(object), typeof(SfListView), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((SfListView)b).OnSelectedItemChanged(o, n));

        public static readonly BindableProperty SelectionModeProperty =
            BindableProperty.Create(nameof(SelectionMode), typeof(SelectionMode), typeof(SfListView), SelectionMode.Single);

        /// <summary>
        /// Neither AutoFitMode nor ItemSize is read when the views are built, so each item view
        /// takes its own height, whereas Syncfusion's SfListView uses ItemSize as the row size when
        /// AutoFitMode is None and measures rows by their content otherwise.
        /// </summary>
        public static readonly BindableProperty AutoFitModeProperty =
            BindableProperty.Create(nameof(AutoFitMode), typeof(AutoFitMode), typeof(SfListView), AutoFitMode.None);

        public static readonly BindableProperty OrientationProperty =
            BindableProperty.Create(nameof(Orientation), typeof(Orientation), typeof(SfListView), Orientation.Vertical,
                propertyChanged: (b, o, n) => ((SfListView)b).CrearVistas());

        public static readonly BindableProperty LayoutManagerProperty =
            BindableProperty.Create(nameof(LayoutManager), typeof(LayoutBase), typeof(SfListView), null,
                propertyChanged: (b, o, n) => ((SfListView)b).CrearVistas());

        /// <summary>
        /// Only stored: the items sit in a plain StackLayout or Grid with no ScrollView around
        /// them, so unlike Syncfusion's control nothing here scrolls, whatever this is set to.
        /// </summary>
        public static readonly BindableProperty IsScrollingEnabledProperty =
            BindableProperty.Create(nameof(IsScrollingEnabled), typeof(bool), typeof(SfListView), true);

        public static readonly BindableProperty ItemSizeProperty =
            BindableProperty.Create(nameof(ItemSize), typeof(double), typeof(SfListView), 40.0);

        /// <summary>
        /// SelectionBackgroundColor and FocusBorderColor are only stored; a selected item looks
        /// different only when SelectedItemTemplate is set, while Syncfusion's SfListView paints
        /// the selected row with this background colour.
        /// </summary>
        public static readonly BindableProperty SelectionBackgroundColorProperty =
            BindableProperty.Create(nameof(SelectionBackgroundColor), typeof(Color), typeof(SfListView), Color.Default);

        public static readonly BindableProperty FocusBorderColorProperty =
            BindableProperty.Create(nameof(FocusBorderColor), typeof(Color), typeof(SfListView), Color.Default);

        /// <summary>Selected items, in the order they were selected (several only with SelectionMode.Multiple).</summary>
        readonly List<object> seleccionados = new List<object>();

        public event EventHandler<ItemTappedEventArgs> ItemTapped;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public DataTemplate SelectedItemTemplate
        {
            get => (DataTemplate)GetValue(SelectedItemTemplateProperty);
            set => SetValue(SelectedItemTemplateProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public SelectionMode SelectionMode
        {
            get => (SelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public AutoFitMode AutoFitMode
        {
            get => (AutoFitMode)GetValue(AutoFitModeProperty);
            set => SetValue(AutoFitModeProperty, value);
        }

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        public LayoutBase LayoutManager
        {
            get => (LayoutBase)GetValue(LayoutManagerProperty);
            set => SetValue(LayoutManagerProperty, value);
        }

        public bool IsScrollingEnabled
        {
            get => (bool)GetValue(IsScrollingEnabledProperty);
            set => SetValue(IsScrollingEnabledProperty, value);
        }

        public double ItemSize
        {
            get => (double)GetValue(ItemSizeProperty);
            set => SetValue(ItemSizeProperty, value);
        }

        public Color SelectionBackgroundColor
        {
            get => (Color)GetValue(SelectionBackgroundColorProperty);
            set => SetValue(SelectionBackgroundColorProperty, value);
        }

        public Color FocusBorderColor
        {
            get => (Color)GetValue(FocusBorderColorProperty);
            set => SetValue(FocusBorderColorProperty, value);
        }

        void OnItemsSourceChanged(IEnumerable anterior, IEnumerable nuevo)
        {
            if (anterior is INotifyCollectionChanged viejaColeccion)
                viejaColeccion.CollectionChanged -= OnCollectionChanged;
            if (nuevo is INotifyCollectionChanged nuevaColeccion)
                nuevaColeccion.CollectionChanged += OnCollectionChanged;
            seleccionados.Clear();
            if (SelectedItem != null)
                SelectedItem = null;
            CrearVistas();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var items = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            seleccionados.RemoveAll(s => !items.Contains(s));
            if (SelectedItem != null && !items.Contains(SelectedItem))
                SelectedItem = null;
            CrearVistas();
        }

        void OnSelectedItemChanged(object anterior, object nuevo)
        {
            if (nuevo == null)
                seleccionados.Clear();
            else if (!seleccionados.Contains(nuevo))
            {
                if (SelectionMode != SelectionMode.Multiple)
                    seleccionados.Clear();
                seleccionados.Add(nuevo);
            }
            if (SelectedItemTemplate != null)
                CrearVistas();
        }

        /// <summary>
        /// Builds a fresh view for every item on each call, with no reuse, unlike Syncfusion's
        /// SfListView, which recycles views and creates them only for the items in sight.
        /// </summary>
        void CrearVistas()
        {
            var items = ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            Layout<View> contenedor;
            var columnas = (LayoutManager as GridLayout)?.SpanCount ?? 0;
            if (columnas > 0)
            {
                var grid = new Grid();
                for (var c = 0; c < columnas; c++)
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                contenedor = grid;
            }
            else
            {
                contenedor = new StackLayout
                {
                    Orientation = Orientation == Orientation.Horizontal ? StackOrientation.Horizontal : StackOrientation.Vertical
                };
            }

            for (var i = 0; i < items.Count; i++)
            {
                var vista = CrearVista(items[i]);
                if (vista == null)
                    continue;
                if (contenedor is Grid cuadricula)
                    cuadricula.Children.Add(vista, i % columnas, i / columnas);
                else
                    contenedor.Children.Add(vista);
            }

            Content = contenedor;
        }

        View CrearVista(object item)
        {
            var plantilla = seleccionados.Contains(item) && SelectedItemTemplate != null ? SelectedItemTemplate : ItemTemplate;
            if (plantilla is DataTemplateSelector selector)
                plantilla = selector.SelectTemplate(item, this);
            if (plantilla == null)
                return null;

            var contenido = plantilla.CreateContent();
            var vista = contenido as View ?? (contenido as ViewCell)?.View;
            if (vista == null)
                return null;
            vista.BindingContext = item;

            var toque = new TapGestureRecognizer();
            toque.Tapped += (s, e) => OnItemTapped(item);
            vista.GestureRecognizers.Add(toque);
            return vista;
        }

        void OnItemTapped(object item)
        {
            switch (SelectionMode)
            {
                case SelectionMode.Single:
                    SelectedItem = item;
                    break;
                case SelectionMode.SingleDeselect:
                    SelectedItem = Equals(SelectedItem, item) ? null : item;
                    break;
                case SelectionMode.Multiple:
                    if (seleccionados.Contains(item))
                    {
                        seleccionados.Remove(item);
                        if (Equals(SelectedItem, item))
                            SelectedItem = seleccionados.LastOrDefault();
                        else if (SelectedItemTemplate != null)
                            CrearVistas();
                    }
                    else
                    {
                        seleccionados.Add(item);
                        if (!Equals(SelectedItem, item))
                            SelectedItem = item;
                    }
                    break;
            }
            ItemTapped?.Invoke(this, new ItemTappedEventArgs(item));
        }
    }
}
