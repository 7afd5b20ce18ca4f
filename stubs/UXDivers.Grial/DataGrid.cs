// Stands in for the UXDivers Grial UI kit (not served here): DataGrid, DataGridColumn,
// DataGridSeparatorVisibility and DataGridVerticalAlignment, with only the members that dratatia.movil's
// styles set (the app uses them only as Style targets).
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>Which separators a DataGrid draws.</summary>
    public enum DataGridSeparatorVisibility
    {
        None
    }

    /// <summary>Where a DataGrid cell puts its content vertically.</summary>
    public enum DataGridVerticalAlignment
    {
        Center
    }

    /// <summary>A data grid; the app only styles it.</summary>
    public class DataGrid : View
    {
        public static readonly BindableProperty SelectedBackgroundColorProperty = BindableProperty.Create(
            nameof(SelectedBackgroundColor), typeof(Color), typeof(DataGrid), Color.Default);

        public static readonly BindableProperty HeaderRowBackgroundColorProperty = BindableProperty.Create(
            nameof(HeaderRowBackgroundColor), typeof(Color), typeof(DataGrid), Color.Default);

        public static readonly BindableProperty GridSeparatorVisibilityProperty = BindableProperty.Create(
            nameof(GridSeparatorVisibility), typeof(DataGridSeparatorVisibility), typeof(DataGrid), DataGridSeparatorVisibility.None);

        public static readonly BindableProperty HeaderSeparatorVisibilityProperty = BindableProperty.Create(
            nameof(HeaderSeparatorVisibility), typeof(DataGridSeparatorVisibility), typeof(DataGrid), DataGridSeparatorVisibility.None);

        public Color SelectedBackgroundColor
        {
            get => (Color)GetValue(SelectedBackgroundColorProperty);
            set => SetValue(SelectedBackgroundColorProperty, value);
        }

        public Color HeaderRowBackgroundColor
        {
            get => (Color)GetValue(HeaderRowBackgroundColorProperty);
            set => SetValue(HeaderRowBackgroundColorProperty, value);
        }

        public DataGridSeparatorVisibility GridSeparatorVisibility
        {
            get => (DataGridSeparatorVisibility)GetValue(GridSeparatorVisibilityProperty);
            set => SetValue(GridSeparatorVisibilityProperty, value);
        }

        public DataGridSeparatorVisibility HeaderSeparatorVisibility
        {
            get => (DataGridSeparatorVisibility)GetValue(HeaderSeparatorVisibilityProperty);
            set => SetValue(HeaderSeparatorVisibilityProperty, value);
        }
    }

    /// <summary>A DataGrid column; the app only styles it (header, cells, sorting, width, bound path).</summary>
    public class DataGridColumn : BindableObject
    {
        public static readonly BindableProperty IsSortableProperty = BindableProperty.Create(
            nameof(IsSortable), typeof(bool), typeof(DataGridColumn), false);

        public static readonly BindableProperty SortIconsFontFamilyProperty = BindableProperty.Create(
            nameof(SortIconsFontFamily), typeof(string), typeof(DataGridColumn), null);

        public static readonly BindableProperty AscendingSortIconTextProperty = BindableProperty.Create(
            nameof(AscendingSortIconText), typeof(string), typeof(DataGridColumn), null);

        public static readonly BindableProperty DescendingSortIconTextProperty = BindableProperty.Create(
            nameof(DescendingSortIconText), typeof(string), typeof(DataGridColumn), null);

        public static readonly BindableProperty ColumnWidthProperty = BindableProperty.Create(
            nameof(ColumnWidth), typeof(GridLength), typeof(DataGridColumn), GridLength.Star);

        public static readonly BindableProperty HeaderTextProperty = BindableProperty.Create(
            nameof(HeaderText), typeof(string), typeof(DataGridColumn), null);

        public static readonly BindableProperty HeaderTextColorProperty = BindableProperty.Create(
            nameof(HeaderTextColor), typeof(Color), typeof(DataGridColumn), Color.Default);

        public static readonly BindableProperty HeaderTextAlignmentProperty = BindableProperty.Create(
            nameof(HeaderTextAlignment), typeof(TextAlignment), typeof(DataGridColumn), TextAlignment.Start);

        public static readonly BindableProperty HeaderFontSizeProperty = BindableProperty.Create(
            nameof(HeaderFontSize), typeof(double), typeof(DataGridColumn), 14d);

        public static readonly BindableProperty HeaderFontFamilyProperty = BindableProperty.Create(
            nameof(HeaderFontFamily), typeof(string), typeof(DataGridColumn), null);

        public static readonly BindableProperty HeaderPaddingProperty = BindableProperty.Create(
            nameof(HeaderPadding), typeof(Thickness), typeof(DataGridColumn), default(Thickness));

        public static readonly BindableProperty CellTextColorProperty = BindableProperty.Create(
            nameof(CellTextColor), typeof(Color), typeof(DataGridColumn), Color.Default);

        public static readonly BindableProperty CellPaddingProperty = BindableProperty.Create(
            nameof(CellPadding), typeof(Thickness), typeof(DataGridColumn), default(Thickness));

        public static readonly BindableProperty CellFontSizeProperty = BindableProperty.Create(
            nameof(CellFontSize), typeof(double), typeof(DataGridColumn), 14d);

        public static readonly BindableProperty CellTextAlignmentProperty = BindableProperty.Create(
            nameof(CellTextAlignment), typeof(TextAlignment), typeof(DataGridColumn), TextAlignment.Start);

        public static readonly BindableProperty CellVerticalAlignmentProperty = BindableProperty.Create(
            nameof(CellVerticalAlignment), typeof(DataGridVerticalAlignment), typeof(DataGridColumn), DataGridVerticalAlignment.Center);

        public static readonly BindableProperty BindingPathProperty = BindableProperty.Create(
            nameof(BindingPath), typeof(string), typeof(DataGridColumn), null);

        public static readonly BindableProperty CellTemplateProperty = BindableProperty.Create(
            nameof(CellTemplate), typeof(DataTemplate), typeof(DataGridColumn), null);

        public bool IsSortable
        {
            get => (bool)GetValue(IsSortableProperty);
            set => SetValue(IsSortableProperty, value);
        }

        public string SortIconsFontFamily
        {
            get => (string)GetValue(SortIconsFontFamilyProperty);
            set => SetValue(SortIconsFontFamilyProperty, value);
        }

        public string AscendingSortIconText
        {
            get => (string)GetValue(AscendingSortIconTextProperty);
            set => SetValue(AscendingSortIconTextProperty, value);
        }

        public string DescendingSortIconText
        {
            get => (string)GetValue(DescendingSortIconTextProperty);
            set => SetValue(DescendingSortIconTextProperty, value);
        }

        public GridLength ColumnWidth
        {
            get => (GridLength)GetValue(ColumnWidthProperty);
            set => SetValue(ColumnWidthProperty, value);
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }

        public Color HeaderTextColor
        {
            get => (Color)GetValue(HeaderTextColorProperty);
            set => SetValue(HeaderTextColorProperty, value);
        }

        public TextAlignment HeaderTextAlignment
        {
            get => (TextAlignment)GetValue(HeaderTextAlignmentProperty);
            set => SetValue(HeaderTextAlignmentProperty, value);
        }

        public double HeaderFontSize
        {
            get => (double)GetValue(HeaderFontSizeProperty);
            set => SetValue(HeaderFontSizeProperty, value);
        }

        public string HeaderFontFamily
        {
            get => (string)GetValue(HeaderFontFamilyProperty);
            set => SetValue(HeaderFontFamilyProperty, value);
        }

        public Thickness HeaderPadding
        {
            get => (Thickness)GetValue(HeaderPaddingProperty);
            set => SetValue(HeaderPaddingProperty, value);
        }

        public Color CellTextColor
        {
            get => (Color)GetValue(CellTextColorProperty);
            set => SetValue(CellTextColorProperty, value);
        }

        public Thickness CellPadding
        {
            get => (Thickness)GetValue(CellPaddingProperty);
            set => SetValue(CellPaddingProperty, value);
        }

        public double CellFontSize
        {
            get => (double)GetValue(CellFontSizeProperty);
            set => SetValue(CellFontSizeProperty, value);
        }

        public TextAlignment CellTextAlignment
        {
            get => (TextAlignment)GetValue(CellTextAlignmentProperty);
            set => SetValue(CellTextAlignmentProperty, value);
        }

        public DataGridVerticalAlignment CellVerticalAlignment
        {
            get => (DataGridVerticalAlignment)GetValue(CellVerticalAlignmentProperty);
            set => SetValue(CellVerticalAlignmentProperty, value);
        }

        public string BindingPath
        {
            get => (string)GetValue(BindingPathProperty);
            set => SetValue(BindingPathProperty, value);
        }

        public DataTemplate CellTemplate
        {
            get => (DataTemplate)GetValue(CellTemplateProperty);
            set => SetValue(CellTemplateProperty, value);
        }
    }
}
