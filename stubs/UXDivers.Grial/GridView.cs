// Stands in for the UXDivers Grial UI kit (not served here): GridView, with only the members that
// dratatia.movil uses.
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Input;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>
    /// A grid of tiles: one view per item of ItemsSource, made from ItemTemplate (or the template its
    /// DataTemplateSelector picks) with the item as BindingContext, laid out row by row in ColumnCount
    /// columns. Tapping a tile runs ItemClickCommand with its item.
    /// </summary>
    public class GridView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource), typeof(IEnumerable), typeof(GridView), null,
            propertyChanged: (b, o, n) => ((GridView)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(
            nameof(ItemTemplate), typeof(DataTemplate), typeof(GridView), null,
            propertyChanged: (b, o, n) => ((GridView)b).Build());

        public static readonly BindableProperty ColumnCountProperty = BindableProperty.Create(
            nameof(ColumnCount), typeof(int), typeof(GridView), 1,
            propertyChanged: (b, o, n) => ((GridView)b).Build());

        public static readonly BindableProperty RowCountProperty = BindableProperty.Create(
            nameof(RowCount), typeof(int), typeof(GridView), 0);

        public static readonly BindableProperty ItemClickCommandProperty = BindableProperty.Create(
            nameof(ItemClickCommand), typeof(ICommand), typeof(GridView), null);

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

        public int ColumnCount
        {
            get => (int)GetValue(ColumnCountProperty);
            set => SetValue(ColumnCountProperty, value);
        }

        public int RowCount
        {
            get => (int)GetValue(RowCountProperty);
            set => SetValue(RowCountProperty, value);
        }

        public ICommand ItemClickCommand
        {
            get => (ICommand)GetValue(ItemClickCommandProperty);
            set => SetValue(ItemClickCommandProperty, value);
        }

        void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            ItemViews.Follow(oldItems, newItems, OnCollectionChanged);
            Build();
        }

        void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => Build();

        /// <summary>Re-creates the tiles from the current items and template.</summary>
        void Build()
        {
            Children.Clear();
            ColumnDefinitions.Clear();
            int columns = ColumnCount > 0 ? ColumnCount : 1;
            for (int c = 0; c < columns; c++)
                ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            if (ItemsSource == null || ItemTemplate == null)
                return;

            int index = 0;
            foreach (var item in ItemsSource)
            {
                var tile = ItemViews.Tile(ItemTemplate, item, this, () =>
                {
                    var command = ItemClickCommand;
                    if (command != null && command.CanExecute(item))
                        command.Execute(item);
                });
                if (tile == null)
                    continue;
                Children.Add(tile, index % columns, index / columns);
                index++;
            }
        }
    }
}
