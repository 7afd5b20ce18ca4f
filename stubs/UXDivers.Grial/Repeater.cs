// Stands in for the UXDivers Grial UI kit (not served here): Repeater and its selection enums,
// with only the members that dratatia.movil uses.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>How a Repeater selects: not at all, or one item at a time (the app writes both One and Single).</summary>
    public enum RepeaterSelectionMode
    {
        None,
        Single,
        One
    }

    /// <summary>What a Repeater selects when its items arrive and nothing is selected yet.</summary>
    public enum RepeaterInitialSelection
    {
        None,
        First
    }

    /// <summary>
    /// A strip (horizontal unless Orientation says otherwise) with one view per item of ItemsSource, made from
    /// ItemTemplate (SelectedItemTemplate for the selected item), each with the item as BindingContext.
    /// Tapping an item selects it and runs ItemSelectedCommand with it.
    /// </summary>
    public class Repeater : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(Repeater), null,
            propertyChanged: (b, o, n) => ((Repeater)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(Repeater), null,
            propertyChanged: (b, o, n) => ((Repeater)b).Build());

        public static readonly BindableProperty SelectedItemTemplateProperty = BindableProperty.Create(
            nameof(SelectedItemTemplate), typeof(DataTemplate), typeof(Repeater), null,
            propertyChanged: (b, o, n) => ((Repeater)b).Build());

        public static readonly BindableProperty ItemSizeProperty = BindableProperty.Create(
            nameof(ItemSize), typeof(double), typeof(Repeater), -1d,
            propertyChanged: (b, o, n) => ((Repeater)b).Build());

        public static readonly BindableProperty SelectionModeProperty = BindableProperty.Create(
            nameof(SelectionMode), typeof(RepeaterSelectionMode), typeof(Repeater), RepeaterSelectionMode.None);

        public static readonly BindableProperty InitialSelectionProperty = BindableProperty.Create(
            nameof(InitialSelection), typeof(RepeaterInitialSelection), typeof(Repeater), RepeaterInitialSelection.None,
            propertyChanged: (b, o, n) => ((Repeater)b).Build());

        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
            nameof(SelectedItem), typeof(object), typeof(Repeater), null, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((Repeater)b).Build());

        public static readonly BindableProperty ItemSelectedCommandProperty = BindableProperty.Create(
            nameof(ItemSelectedCommand), typeof(ICommand), typeof(Repeater), null);

        public Repeater()
        {
            Orientation = StackOrientation.Horizontal;
        }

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

        /// <summary>Width of each item (height when the strip is vertical).</summary>
        public double ItemSize
        {
            get => (double)GetValue(ItemSizeProperty);
            set => SetValue(ItemSizeProperty, value);
        }

        public RepeaterSelectionMode SelectionMode
        {
            get => (RepeaterSelectionMode)GetValue(SelectionModeProperty);
            set => SetValue(SelectionModeProperty, value);
        }

        public RepeaterInitialSelection InitialSelection
        {
            get => (RepeaterInitialSelection)GetValue(InitialSelectionProperty);
            set => SetValue(InitialSelectionProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public ICommand ItemSelectedCommand
        {
            get => (ICommand)GetValue(ItemSelectedCommandProperty);
            set => SetValue(ItemSelectedCommandProperty, value);
        }

        void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            ItemViews.Follow(oldItems, newItems, OnCollectionChanged);
            Build();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Build();

        /// <summary>Re-creates the item views from the current items, templates and selection.</summary>
        void Build()
        {
            Children.Clear();
            if (ItemsSource == null)
                return;

            // With First, a selection that is none of the items (null, or a bound view model's
            // empty value) gives way to the first item.
            if (InitialSelection == RepeaterInitialSelection.First && !ItemsSource.Cast<object>().Contains(SelectedItem))
            {
                foreach (var first in ItemsSource)
                {
                    // Setting the selection rebuilds the strip.
                    SelectedItem = first;
                    return;
                }
            }

            foreach (var item in ItemsSource)
            {
                bool selected = SelectedItem != null && Equals(item, SelectedItem);
                var template = selected && SelectedItemTemplate != null ? SelectedItemTemplate : ItemTemplate;
                var container = ItemViews.Tile(template, item, this, () => OnItemTapped(item));
                if (container == null)
                    continue;

                if (ItemSize >= 0)
                {
                    if (Orientation == StackOrientation.Horizontal)
                        container.WidthRequest = ItemSize;
                    else
                        container.HeightRequest = ItemSize;
                }
                Children.Add(container);
            }
        }

        void OnItemTapped(object item)
        {
            if (SelectionMode == RepeaterSelectionMode.None)
                return;
            SelectedItem = item;
            var command = ItemSelectedCommand;
            if (command != null && command.CanExecute(item))
                command.Execute(item);
        }
    }
}
