/*
 * Builds the home page's view tree in code. The root is a tab control with three tabs: a menu
 * grid, a profile card stack and an indicators chart with a date picker. A busy indicator is laid
 * over the tabs. Two style dictionaries are loaded from embedded XAML and added to the page
 * resources before any style lookup, because GetStaticResource searches the page's resources first
 * and then the application's. All data reaches the controls through bindings to paths such as
 * Items, Medico, FechasConsulta and Performance on the page's binding context.
 */
using System;
using System.Reflection;
using dratatia.movil.Converters;
using UXDivers.Grial;
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class TabHomeControlPage : ContentPage
    {
        #region private fields
        /// <summary>
        /// Kept as a field because a label is bound to its SelectedItem. The picker's own text is
        /// transparent, so that overlaid label is what shows the chosen date.
        /// </summary>
        Picker CalendarPicker;
        #endregion

        #region public methods
        #endregion

        #region private methods
        /// <summary>
        /// The template selector and converter are created first because they are both registered
        /// as resources and used directly by the menu grid and the picker binding.
        /// </summary>
        private void InitializeComponent()
        {
            var intEnumConverter = new IntEnumConverter();
            var itemTemplateSelector = new BoolMemberTemplateSelector
            {
                MemberName = "IsNotification",
                TrueDataTemplate = new DataTemplate(CreateNotificationItemTemplate),
                FalseDataTemplate = new DataTemplate(CreateMenuItemTemplate)
            };

            var customTabResources = LoadResourceDictionary("Styles/TabControl/CustomTabResources.xaml");
            customTabResources.Add("Selector", itemTemplateSelector);
            customTabResources.Add("intEnumConverter", intEnumConverter);
            var simpleTabResources = LoadResourceDictionary("Styles/TabControl/SimpleTabResources.xaml");

            var titleView = new StackLayout
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };
            titleView.Children.Add(new FFImageLoading.Svg.Forms.SvgCachedImage
            {
                Margin = new Thickness(0, 0, 15, 0),
                HeightRequest = 60,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://dratatia.movil.Styles.logo_menu.svg"),
                VerticalOptions = LayoutOptions.Center
            });
            NavigationPage.SetTitleView(this, titleView);

            Resources.Add(customTabResources);
            Resources.Add(simpleTabResources);

            var mainTabControl = new TabControl
            {
                BackgroundColor = Color.FromRgb(29, 191, 220),
                Style = (Style)GetStaticResource("CustomTabStyle")
            };
            mainTabControl.SetValue(TabControl.TabStripHeightProperty, 44d);
            mainTabControl.SetDynamicResource(TabControl.TabStripBackgroundColorProperty, "ArticleHeaderBackgroundColor");

            // Home tab
            var homeTab = new TabItem();
            homeTab.SetValue(TabItem.IconImageProperty, ImageSource.FromFile("home.png"));

            var homeContent = new Grid();
            homeContent.Children.Add(CreateNavigationBar());

            var homeBackground = new BoxView();
            Grid.SetRow(homeBackground, 1);
            homeBackground.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColorZendabex");

            var menuGrid = new GridView
            {
                Margin = new Thickness(0),
                Padding = new Thickness(15),
                ItemTemplate = itemTemplateSelector,
                WidthRequest = 320
            };
            menuGrid.SetValue(GridView.ColumnCountProperty, 2);
            menuGrid.SetValue(Grid.ColumnSpacingProperty, 15d);
            menuGrid.SetBinding(GridView.ItemClickCommandProperty, "MenuSelectedCommand");
            menuGrid.SetBinding(GridView.ItemsSourceProperty, "Items");
            menuGrid.SetValue(GridView.RowCountProperty, 3);
            menuGrid.SetValue(Grid.RowSpacingProperty, 15d);

            var menuScroll = new ScrollView
            {
                Orientation = ScrollOrientation.Both,
                Content = menuGrid
            };
            Grid.SetRow(menuScroll, 0);
            Grid.SetRowSpan(menuScroll, 2);

            var homeLayout = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 120 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            homeLayout.Children.Add(homeBackground);
            homeLayout.Children.Add(menuScroll);
            homeContent.Children.Add(homeLayout);

            homeTab.SetValue(TabItem.ContentProperty, homeContent);
            mainTabControl.Tabs.Add(homeTab);

            // Profile tab
            var profileTab = new TabItem();
            profileTab.SetValue(TabItem.IconImageProperty, ImageSource.FromFile("perfil.png"));

            var profileContent = new Grid();
            profileContent.Children.Add(CreateNavigationBar());

            var curvedMask = new CurvedMask();
            curvedMask.SetDynamicResource(CurvedMask.MaskColorProperty, "BasePageColorZendabex");

            var profileBackground = new BoxView();
            Grid.SetRow(profileBackground, 1);
            profileBackground.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColorZendabex");

            var avatar = new CircleCachedImage
            {
                BorderSize = Device.RuntimePlatform == Device.iOS ? 15d : Device.RuntimePlatform == Device.Android ? 8d : 0d,
                HeightRequest = 100,
                WidthRequest = 100
            };
            avatar.SetDynamicResource(CircleCachedImage.BorderColorProperty, "BasePageColor");
            avatar.SetBinding(FFImageLoading.Forms.CachedImage.SourceProperty, "Medico.Avatar");

            var avatarLayout = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children = { avatar }
            };
            Grid.SetColumn(avatarLayout, 0);

            var personalDataTitle = new Label
            {
                FontSize = 18,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = (Style)GetStaticResource("LabelBoldStyle"),
                Text = "Datos Personales"
            };
            var personalDataSeparator = new BoxView
            {
                HorizontalOptions = LayoutOptions.Fill,
                Style = (Style)GetStaticResource("Horizontal1ptLineStyle"),
                VerticalOptions = LayoutOptions.Center
            };

            var personalDataLayout = new StackLayout
            {
                Padding = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Children =
                {
                    personalDataTitle,
                    personalDataSeparator,
                    CreateDataLabel("Usuario.PrimerNombre", "Nombres: {0}"),
                    CreateDataLabel("Usuario.PrimerApellido", "Apellidos: {0}"),
                    CreateDataLabel("Usuario.Direccion", "Direccion: {0}"),
                    CreateDataLabel("Usuario.Telefono", "Telefono: {0}"),
                    CreateDataLabel("Usuario.Correo", "Correo: {0}")
                }
            };
            Grid.SetColumn(personalDataLayout, 1);

            var personalDataGrid = new Grid
            {
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            personalDataGrid.Children.Add(avatarLayout);
            personalDataGrid.Children.Add(personalDataLayout);

            var personalDataCard = CreateCard(0, 200);
            personalDataCard.Children.Add(personalDataGrid);

            var serviceCard = CreateIconCard(1, CreateBoundLabel("Medico.Servicio"), CreateBoundLabel("Medico.RazonSocial"));
            var facilityCard = CreateIconCard(2, new Label { Text = "Establecimiento Salud" }, CreateBoundLabel("Medico.EstablecimientoSalud"));

            var cardsGrid = new Grid
            {
                Margin = new Thickness(20),
                RowDefinitions =
                {
                    new RowDefinition { Height = 210 },
                    new RowDefinition { Height = 100 },
                    new RowDefinition { Height = 100 }
                }
            };
            cardsGrid.Children.Add(personalDataCard);
            cardsGrid.Children.Add(serviceCard);
            cardsGrid.Children.Add(facilityCard);

            var cardsContainer = new Grid
            {
                Padding = new Thickness(0, 0, 0, 10),
                RowSpacing = 0
            };
            cardsContainer.Children.Add(cardsGrid);

            var profileScroll = new ScrollView { Content = cardsContainer };
            Grid.SetRow(profileScroll, 0);
            Grid.SetRowSpan(profileScroll, 2);

            var profileLayout = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 120 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            profileLayout.Children.Add(curvedMask);
            profileLayout.Children.Add(profileBackground);
            profileLayout.Children.Add(profileScroll);
            profileContent.Children.Add(profileLayout);

            profileTab.SetValue(TabItem.ContentProperty, profileContent);
            mainTabControl.Tabs.Add(profileTab);

            // Indicators tab
            var indicatorsTab = new TabItem();
            indicatorsTab.SetValue(TabItem.IconTextProperty, "\uE958");
            indicatorsTab.SetValue(TabItem.IconTextColorProperty, Color.White);
            indicatorsTab.SetValue(TabItem.IconTextColorSelectedProperty, Color.White);

            var indicatorsContent = new Grid();
            indicatorsContent.Children.Add(CreateNavigationBar());

            var indicatorsHeader = new Grid
            {
                Margin = new Thickness(20),
                Padding = new Thickness(12, 0),
                HeightRequest = 44
            };
            Grid.SetRow(indicatorsHeader, 0);
            indicatorsHeader.SetValue(UXDivers.Grial.Effects.CornerRadiusProperty, 4d);
            indicatorsHeader.SetDynamicResource(VisualElement.BackgroundColorProperty, "TranslucidWhite");

            var indicatorsTitle = new Label
            {
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start,
                InputTransparent = true,
                Text = "Indicadores",
                VerticalOptions = LayoutOptions.Center
            };
            indicatorsTitle.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            indicatorsHeader.Children.Add(indicatorsTitle);

            var datePickerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto }
                }
            };

            CalendarPicker = new Picker
            {
                BackgroundColor = Color.Transparent,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.End,
                TextColor = Color.Transparent,
                WidthRequest = 400
            };
            Grid.SetRow(CalendarPicker, 0);
            Grid.SetColumn(CalendarPicker, 0);
            CalendarPicker.SetValue(PickerProperties.BorderStyleProperty, BorderStyle.None);
            CalendarPicker.SetBinding(Picker.ItemsSourceProperty, "FechasConsulta");
            CalendarPicker.SetBinding(Picker.SelectedIndexProperty, new Binding("FechaSeleccionada", converter: intEnumConverter));
            datePickerGrid.Children.Add(CalendarPicker);

            var selectedDateLabel = new Label
            {
                BindingContext = CalendarPicker,
                FontSize = 14,
                HorizontalOptions = LayoutOptions.End,
                InputTransparent = true,
                Style = (Style)GetStaticResource("LabelBoldStyle"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(selectedDateLabel, 0);
            Grid.SetColumn(selectedDateLabel, 0);
            selectedDateLabel.SetBinding(Label.TextProperty, "SelectedItem");
            selectedDateLabel.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            datePickerGrid.Children.Add(selectedDateLabel);

            var calendarIcon = new Label
            {
                InputTransparent = true,
                Style = (Style)GetStaticResource("FontIcon"),
                Text = "\uE92D",
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(calendarIcon, 0);
            Grid.SetColumn(calendarIcon, 1);
            calendarIcon.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            datePickerGrid.Children.Add(calendarIcon);

            indicatorsHeader.Children.Add(datePickerGrid);

            var appointmentsChart = new BarChart
            {
                Margin = new Thickness(30, 30, 30, 20),
                HeightRequest = 200
            };
            appointmentsChart.SetValue(ChartViewAdapter.AreaAlphaProperty, 0.1);
            appointmentsChart.SetValue(ChartViewAdapter.DefaultEntryColorProperty, Color.FromRgb(105, 203, 200));
            appointmentsChart.SetValue(ChartViewAdapter.IsAnimatedProperty, false);
            appointmentsChart.SetBinding(BarChart.ItemsSourceProperty, "Performance.Series");
            appointmentsChart.SetValue(ChartViewAdapter.LabelColorProperty, Color.FromRgb(0, 175, 169));
            appointmentsChart.SetValue(ChartViewAdapter.LabelOrientationProperty, Microcharts.Orientation.Vertical);
            appointmentsChart.SetValue(ChartViewAdapter.LabelTextSizeProperty, 8d);
            appointmentsChart.SetBinding(ChartViewAdapter.MaxValueProperty, "Performance.MaxValue");
            appointmentsChart.SetValue(BarChart.PointAreaAlphaProperty, 0.5);
            appointmentsChart.SetValue(ChartViewAdapter.PointModeProperty, Microcharts.PointMode.None);
            appointmentsChart.SetValue(ChartViewAdapter.ShowValueLabelProperty, true);
            appointmentsChart.SetValue(ChartViewAdapter.ValueLabelOrientationProperty, Microcharts.Orientation.Vertical);

            var appointmentsTab = new TabItem();
            appointmentsTab.SetValue(TabItem.TextProperty, "Citas por Tipo");
            appointmentsTab.SetValue(TabItem.ContentProperty, appointmentsChart);

            var indicatorsTabControl = new TabControl
            {
                Style = (Style)GetStaticResource("SimpleTabStyle")
            };
            indicatorsTabControl.SetValue(UXDivers.Grial.Effects.ApplyIOSSafeAreaAsPaddingProperty, IOSSafeArea.Bottom);
            indicatorsTabControl.SetDynamicResource(UXDivers.Grial.Effects.BackgroundGradientProperty, "LightBackgroundGradient");
            indicatorsTabControl.SetValue(TabControl.TabContentBackgroundColorProperty, Color.Transparent);
            indicatorsTabControl.SetValue(TabControl.TabContentHeightProperty, 320d);
            indicatorsTabControl.SetDynamicResource(TabControl.TabStripBackgroundColorProperty, "BasePageColor");
            indicatorsTabControl.SetValue(TabControl.TabStripPlacementProperty, TabStripPlacement.Top);
            indicatorsTabControl.Tabs.Add(appointmentsTab);

            var indicatorsLayout = new StackLayout
            {
                Spacing = 0,
                Children = { indicatorsTabControl }
            };

            var indicatorsScroll = new ScrollView { Content = indicatorsLayout };
            Grid.SetRow(indicatorsScroll, 1);
            indicatorsScroll.SetValue(UXDivers.Grial.Effects.IgnoreIOSSafeAreaOnScrollViewProperty, IOSSafeArea.Left | IOSSafeArea.Right | IOSSafeArea.Bottom);
            indicatorsScroll.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColor");

            var indicatorsGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            indicatorsGrid.Children.Add(indicatorsHeader);
            indicatorsGrid.Children.Add(indicatorsScroll);
            indicatorsContent.Children.Add(indicatorsGrid);

            indicatorsTab.SetValue(TabItem.ContentProperty, indicatorsContent);
            mainTabControl.Tabs.Add(indicatorsTab);

            var busyIndicator = new ActivityIndicator
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            busyIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");

            var pageLayout = new Grid();
            pageLayout.Children.Add(mainTabControl);
            pageLayout.Children.Add(busyIndicator);

            Content = pageLayout;
        }

        /// <summary>
        /// Loads a XAML resource dictionary embedded in this assembly. For example,
        /// "Styles/TabControl/SimpleTabResources.xaml" becomes the URI
        /// "/Styles/TabControl/SimpleTabResources.xaml;assembly=dratatia.movil".
        /// </summary>
        private static ResourceDictionary LoadResourceDictionary(string resourcePath)
        {
            var dictionary = new ResourceDictionary();
            dictionary.SetAndLoadSource(
                new Uri("/" + resourcePath + ";assembly=dratatia.movil", UriKind.RelativeOrAbsolute),
                resourcePath,
                typeof(TabHomeControlPage).GetTypeInfo().Assembly,
                null);
            return dictionary;
        }

        /// <summary>
        /// Looks up the key in the page's resources, then in the application's, and returns null if
        /// neither has it. A cast such as (Style)null then leaves the control with no style.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            return null;
        }

        /// <summary>
        /// Tile for the items whose IsNotification is true.
        /// </summary>
        private object CreateNotificationItemTemplate()
        {
            return new DashboardAppNotificationItemTemplate();
        }

        /// <summary>
        /// Tile for the menu items: background image, icon, badge and title of each item.
        /// </summary>
        private object CreateMenuItemTemplate()
        {
            var dashboardItem = new DashboardVariantItemTemplate();
            dashboardItem.SetDynamicResource(DashboardItemTemplateBase.TextColorProperty, "DashboardTextColor");
            return dashboardItem;
        }

        private static GrialNavigationBar CreateNavigationBar()
        {
            var navigationBar = new GrialNavigationBar();
            navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundColorProperty, true);
            navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundGradientProperty, true);
            return navigationBar;
        }

        /// <summary>
        /// The binding applies the format to the bound value, so "Nombres: {0}" shows the first
        /// name after the prefix. Long text is cut at the end instead of wrapping.
        /// </summary>
        private static Label CreateDataLabel(string path, string format)
        {
            var label = new Label
            {
                HorizontalTextAlignment = TextAlignment.Start,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            label.SetBinding(Label.TextProperty, new Binding(path, stringFormat: format));
            return label;
        }

        private static Label CreateBoundLabel(string path)
        {
            var label = new Label();
            label.SetBinding(Label.TextProperty, path);
            return label;
        }

        /// <summary>
        /// VerticalOptions Start keeps the card at its requested height when the row is taller: 200
        /// in a 210 row, or 80 in a 100 row.
        /// </summary>
        private CardView CreateCard(int row, double height)
        {
            var card = new CardView
            {
                HeightRequest = height,
                Style = (Style)GetStaticResource("ResponsiveLandscapeMarginStyle"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(card, row);
            card.SetValue(CardView.CornerRadiusProperty, 5d);
            return card;
        }

        /// <summary>
        /// Changes the vertical options of the labels passed in, so the top label sits at the start
        /// and the bottom label at the end.
        /// </summary>
        private CardView CreateIconCard(int row, Label topLabel, Label bottomLabel)
        {
            var icon = new Label
            {
                FontSize = 16,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "\uE9EA",
                TextColor = Color.FromRgb(0, 175, 171),
                VerticalOptions = LayoutOptions.Center
            };
            // Values set directly on the label, such as its font size and color, take precedence
            // over the setters of this dynamic style.
            icon.SetDynamicResource(VisualElement.StyleProperty, "FontIconFill");

            var iconLayout = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Children = { icon }
            };
            Grid.SetColumn(iconLayout, 0);

            topLabel.VerticalOptions = LayoutOptions.Start;
            bottomLabel.VerticalOptions = LayoutOptions.End;

            var textLayout = new StackLayout
            {
                Padding = new Thickness(20),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Children = { topLabel, bottomLabel }
            };
            Grid.SetColumn(textLayout, 1);

            var grid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            grid.Children.Add(iconLayout);
            grid.Children.Add(textLayout);

            var card = CreateCard(row, 80);
            card.Children.Add(grid);
            return card;
        }
        #endregion

    }
}
