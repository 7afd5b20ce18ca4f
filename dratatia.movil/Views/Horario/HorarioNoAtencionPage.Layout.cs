/*
 * Builds the page in code: it registers tab, grid and column styles, then shows one tab with a
 * calendar bound to the view model's events and a button bound to its navigation command.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;
using System.Windows.Input;
using Xamarin.Plugin.Calendar.Controls;
using UXDivers.Grial;
using dratatia.movil.Services;
using System.Runtime.CompilerServices;
using dratatia.movil.ViewModels;

namespace dratatia.movil.Views.Horario
{
    public partial class HorarioNoAtencionPage : ContentPage
    {
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;
            resources.SetAndLoadSource(
                new Uri("/Styles/TabControl/AndroidTabResources.xaml;assembly=dratatia.movil", UriKind.RelativeOrAbsolute),
                "Styles/TabControl/AndroidTabResources.xaml",
                typeof(HorarioNoAtencionPage).Assembly,
                null);

            resources.Add("HeaderHorarioLaborable", new ControlTemplate(() => CreateHorarioHeaderTemplate().CreateContent()));
            resources.Add("HeaderHorarioNoLaborable", new ControlTemplate(() => CreateHorarioHeaderTemplate().CreateContent()));
            resources.Add("HeaderDiasAtencion", new ControlTemplate(() => CreateDiasAtencionTemplate().CreateContent()));

            var dataGridStyle = new Style(typeof(DataGrid));
            dataGridStyle.Setters.Add(new Setter { Property = DataGrid.SelectedBackgroundColorProperty, Value = Color.FromHex("#20BFE1FF") });
            dataGridStyle.Setters.Add(new Setter { Property = DataGrid.HeaderRowBackgroundColorProperty, Value = new DynamicResource("DataGridHeaderRowBackgroundColor") });
            dataGridStyle.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = new DynamicResource("DataGridBackgroundColor") });
            dataGridStyle.Setters.Add(new Setter { Property = DataGrid.GridSeparatorVisibilityProperty, Value = DataGridSeparatorVisibility.None });
            dataGridStyle.Setters.Add(new Setter { Property = DataGrid.HeaderSeparatorVisibilityProperty, Value = DataGridSeparatorVisibility.None });
            resources.Add(dataGridStyle);

            var baseColumn = new Style(typeof(DataGridColumn));
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.IsSortableProperty, Value = true });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.SortIconsFontFamilyProperty, Value = FindResource("IconsFontFamily") });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.DescendingSortIconTextProperty, Value = "\uE93B" });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.AscendingSortIconTextProperty, Value = "\uE93E" });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength(0.1, GridUnitType.Star) });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextColorProperty, Value = new DynamicResource("DataGridHeaderTextColor") });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextAlignmentProperty, Value = TextAlignment.Center });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderFontSizeProperty, Value = 14d });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderFontFamilyProperty, Value = FindResource("AppBoldFontFamily") });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.CellTextColorProperty, Value = new DynamicResource("DataGridCellTextColor") });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.CellPaddingProperty, Value = new Thickness(14d) });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.CellFontSizeProperty, Value = 14d });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = TextAlignment.Center });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.CellVerticalAlignmentProperty, Value = DataGridVerticalAlignment.Center });
            baseColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderPaddingProperty, Value = new Thickness(4d, 14d) });
            resources.Add("BaseColumn", baseColumn);

            var teamMemberColumn = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            teamMemberColumn.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Name" });
            teamMemberColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = Translate("psTipoAtencion") });
            teamMemberColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextAlignmentProperty, Value = TextAlignment.Start });
            teamMemberColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderPaddingProperty, Value = new Thickness(14d) });
            teamMemberColumn.Setters.Add(new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength(180d) });
            teamMemberColumn.Setters.Add(new Setter { Property = DataGridColumn.CellTemplateProperty, Value = CreateTeamMemberTemplate() });
            resources.Add("TeamMemberColumn", teamMemberColumn);

            var openColumn = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            openColumn.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Open" });
            openColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = Translate("StringOpen") });
            resources.Add("OpenColumn", openColumn);

            var closedColumn = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            closedColumn.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Closed" });
            closedColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = Translate("StringClosed") });
            resources.Add("ClosedColumn", closedColumn);

            var scoreColumn = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            scoreColumn.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = "Score" });
            scoreColumn.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = Translate("StringScore") });
            scoreColumn.Setters.Add(new Setter { Property = DataGridColumn.CellTemplateProperty, Value = CreateScoreTemplate() });
            resources.Add("ScoreColumn", scoreColumn);

            var tipoAtencion = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            tipoAtencion.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = "HorarioAtencionTipo" });
            tipoAtencion.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Tipo Atencion" });
            tipoAtencion.Setters.Add(new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = TextAlignment.Start });
            resources.Add("TipoAtencion", tipoAtencion);

            var horarioLaborable = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            horarioLaborable.Setters.Add(new Setter { Property = DataGridColumn.CellTemplateProperty, Value = HorarioAtencionTemplate });
            resources.Add("HorarioLaborable", horarioLaborable);

            var horarioDescanso = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            horarioDescanso.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Descanso" });
            horarioDescanso.Setters.Add(new Setter { Property = DataGridColumn.CellTemplateProperty, Value = HorarioDescansoTemplate });
            resources.Add("HorarioDescanso", horarioDescanso);

            var diasAtencion = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            diasAtencion.Setters.Add(new Setter { Property = DataGridColumn.ColumnWidthProperty, Value = new GridLength(280d) });
            diasAtencion.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "Días Atención" });
            diasAtencion.Setters.Add(new Setter { Property = DataGridColumn.CellTemplateProperty, Value = _diasAtencionTemplate });
            resources.Add("DiasAtencion", diasAtencion);

            var fechaActivacion = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            fechaActivacion.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = "FechaActivacion" });
            fechaActivacion.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "F. Activación" });
            fechaActivacion.Setters.Add(new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = TextAlignment.Start });
            resources.Add("FechaActivacion", fechaActivacion);

            var fechaBloqueo = new Style(typeof(DataGridColumn)) { BasedOn = baseColumn };
            fechaBloqueo.Setters.Add(new Setter { Property = DataGridColumn.BindingPathProperty, Value = "FechaBloqueo" });
            fechaBloqueo.Setters.Add(new Setter { Property = DataGridColumn.HeaderTextProperty, Value = "F. Bloqueo" });
            fechaBloqueo.Setters.Add(new Setter { Property = DataGridColumn.CellTextAlignmentProperty, Value = TextAlignment.Start });
            resources.Add("FechaBloqueo", fechaBloqueo);

            SetBinding(Page.TitleProperty, Translate("psPageTitleHorarioNoAtencion"));

            var rootGrid = new Grid();
            rootGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "AndroidTabStripBackgroundColor");

            var navigationBar = new GrialNavigationBar();
            navigationBar.SetValue(GrialNavigationBar.HeightRequestBeyondNativeBarProperty, 300d);
            navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundColorProperty, true);
            navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundGradientProperty, true);
            rootGrid.Children.Add(navigationBar);

            var tabControl = new TabControl();
            tabControl.SetValue(TabControl.TabStripPlacementProperty, TabStripPlacement.Top);
            tabControl.SetDynamicResource(TabControl.TabStripBackgroundColorProperty, "AndroidTabStripBackgroundColor");
            tabControl.SetDynamicResource(TabControl.TabContentBackgroundColorProperty, "BasePageColor");
            tabControl.Style = (Style)FindResource("AndroidTabStyle");

            var tabItem = new TabItem();
            tabItem.SetValue(TabItem.IconTextProperty, "\uE92D");
            tabItem.SetValue(TabItem.TextProperty, "No atención");

            var calendar = new Calendar();
            calendar.SetValue(Calendar.MonthProperty, DateTime.Today.Month);
            calendar.SetValue(Calendar.YearProperty, DateTime.Today.Year);
            calendar.SetValue(Calendar.ShowYearPickerProperty, false);
            calendar.VerticalOptions = LayoutOptions.FillAndExpand;
            calendar.HorizontalOptions = LayoutOptions.FillAndExpand;
            calendar.SetBinding(Calendar.CultureProperty, new Binding("CultureApp"));
            calendar.SetBinding(Calendar.EventsProperty, new Binding("Events"));
            calendar.SetValue(Calendar.EventTemplateProperty, _nombreDescripcionTemplate);

            var addButton = new Xamarin.Forms.Button();
            addButton.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsEnabled"));
            addButton.SetBinding(Xamarin.Forms.Button.TextProperty, Translate("psAgregaNuevoHorarioNoAtencion"));
            addButton.Style = (Style)FindResource("PrimaryActionButtonStyle");
            addButton.SetBinding(Xamarin.Forms.Button.CommandProperty, new Binding("NavigateToHorarioNoAtencionCommand"));

            var buttonLayout = new StackLayout
            {
                Padding = new Thickness(20d, 0d, 20d, 20d),
                Spacing = 14d,
                VerticalOptions = LayoutOptions.EndAndExpand,
                HorizontalOptions = LayoutOptions.Fill
            };
            buttonLayout.Children.Add(addButton);

            var contentLayout = new StackLayout();
            contentLayout.Children.Add(calendar);
            contentLayout.Children.Add(buttonLayout);

            var scrollView = new ScrollView { Content = contentLayout };

            var tabGrid = new Grid();
            tabGrid.Children.Add(scrollView);

            tabItem.SetValue(TabItem.ContentProperty, tabGrid);
            tabControl.Tabs.Add(tabItem);
            rootGrid.Children.Add(tabControl);

            Content = rootGrid;
        }

        private static Binding Translate(string key)
        {
            return ((IMarkupExtension<Binding>)new TranslateExtension { Key = key }).ProvideValue(null);
        }

        /// <summary>
        /// Page resources are checked before application resources, and a key found in neither
        /// returns null.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}
