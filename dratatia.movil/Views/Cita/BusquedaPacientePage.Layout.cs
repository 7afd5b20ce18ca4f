/*
 * Builds the patient search page in code: two search bars, then tabs for personal data, a location
 * picker kept in sync with a map, and appointments with a color legend. The page resources load
 * first so style lookups can find their keys.
 */
using System.Collections.Generic;
using System.Reflection;
using dratatia.movil.Controls;
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    public partial class BusquedaPacientePage : ContentPage
    {
        private Picker CalendarPicker;
        private CustomMap MapView;
        private ListView listViewCitas;

        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            Resources = resources;
            resources.SetAndLoadSource(
                new System.Uri("/Styles/TabControl/AndroidTabResources.xaml;assembly=dratatia.movil", System.UriKind.RelativeOrAbsolute),
                "Styles/TabControl/AndroidTabResources.xaml",
                typeof(BusquedaPacientePage).GetTypeInfo().Assembly,
                null);

            var titleExtension = new TranslateExtension { Key = "psPageTitleBusqueda" };
            SetBinding(TitleProperty, ((IMarkupExtension<Binding>)titleExtension).ProvideValue(null));

            var rootGrid = new Grid();

            var navigationBar = new GrialNavigationBar();
            navigationBar.SetValue(GrialNavigationBar.HeightRequestBeyondNativeBarProperty, 70d);
            navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundColorProperty, true);
            navigationBar.SetValue(GrialNavigationBar.UseNavigationPageBarBackgroundGradientProperty, true);
            rootGrid.Children.Add(navigationBar);

            var contentGrid = new Grid
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                RowSpacing = 0
            };
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70) });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            // Search header
            var searchHeader = new StackLayout
            {
                Padding = new Thickness(5, 0),
                Spacing = 5
            };
            searchHeader.SetValue(UXDivers.Grial.Effects.ApplyIOSSafeAreaAsPaddingProperty, IOSSafeArea.Left | IOSSafeArea.Right);

            var searchGrid = new Grid();
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            searchGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var identificacionSearchBar = new SearchBar
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(SearchBar)),
                Placeholder = "Identificación"
            };
            Grid.SetColumn(identificacionSearchBar, 0);
            identificacionSearchBar.SetBinding(SearchBar.SearchCommandProperty, "SearchIdentificacionCommand");
            identificacionSearchBar.Style = (Style)GetStaticResource("TranslucidSearchBarStyle");
            identificacionSearchBar.SetBinding(SearchBar.TextProperty, "SearchIdentificacionText");
            searchGrid.Children.Add(identificacionSearchBar);

            var codigoSearchBar = new SearchBar
            {
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(SearchBar)),
                Placeholder = "Código Cita"
            };
            Grid.SetColumn(codigoSearchBar, 1);
            codigoSearchBar.SetBinding(SearchBar.SearchCommandProperty, "SearchCodigoCommand");
            codigoSearchBar.Style = (Style)GetStaticResource("TranslucidSearchBarStyle");
            codigoSearchBar.SetBinding(SearchBar.TextProperty, "SearchCodigoText");
            searchGrid.Children.Add(codigoSearchBar);

            searchHeader.Children.Add(searchGrid);
            contentGrid.Children.Add(searchHeader);

            // Tabs
            var tabControl = new TabControl();
            Grid.SetRow(tabControl, 1);
            tabControl.SetValue(TabControl.TabStripHeightProperty, 44d);
            tabControl.Style = (Style)GetStaticResource("AndroidTabStyle");
            tabControl.SetDynamicResource(TabControl.TabContentBackgroundColorProperty, "BasePageColor");
            tabControl.SetDynamicResource(TabControl.TabStripBackgroundColorProperty, "BasePageColorZendabex");
            tabControl.SetValue(TabControl.TabStripPlacementProperty, TabStripPlacement.Top);

            // Personal data tab
            var datosTab = new TabItem();
            datosTab.SetValue(TabItem.TextProperty, "Datos Personales");
            datosTab.SetDynamicResource(TabItem.TextColorProperty, "SecundaryColor");
            datosTab.SetDynamicResource(TabItem.TextColorSelectedProperty, "PrimaryDarkColor");

            var datosScroll = new ScrollView { Padding = new Thickness(10) };

            var datosGrid = new Grid();
            datosGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
            datosGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(7, GridUnitType.Star) });
            for (int row = 0; row < 10; row++)
            {
                datosGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            }

            var imageLayout = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(imageLayout, 0);
            Grid.SetColumnSpan(imageLayout, 2);

            var pacienteImage = new CircleCachedImage();
            pacienteImage.SetDynamicResource(CircleCachedImage.BorderColorProperty, "BasePageColor");
            if (Device.RuntimePlatform == Device.Android)
            {
                pacienteImage.BorderSize = 8d;
            }
            else if (Device.RuntimePlatform == Device.iOS)
            {
                pacienteImage.BorderSize = 15d;
            }
            pacienteImage.HeightRequest = 100d;
            pacienteImage.Source = ImageSource.FromFile("user_01");
            pacienteImage.WidthRequest = 100d;
            imageLayout.Children.Add(pacienteImage);
            datosGrid.Children.Add(imageLayout);

            Label CreateCaptionLabel(string text)
            {
                return new Label { FontAttributes = FontAttributes.Bold, Text = text };
            }

            Label CreateValueLabel(string path)
            {
                var label = new Label();
                label.SetBinding(Label.TextProperty, path);
                return label;
            }

            datosGrid.Children.Add(CreateCaptionLabel("Nombres:"), 0, 1);
            datosGrid.Children.Add(CreateValueLabel("Paciente.PrimerNombre"), 1, 1);
            datosGrid.Children.Add(CreateCaptionLabel("Apellidos:"), 0, 2);
            datosGrid.Children.Add(CreateValueLabel("Paciente.PrimerApellido"), 1, 2);
            datosGrid.Children.Add(CreateCaptionLabel("F. Nacimiento:"), 0, 3);
            datosGrid.Children.Add(CreateValueLabel("Paciente.FechaNacimiento"), 1, 3);
            datosGrid.Children.Add(CreateCaptionLabel("Edad:"), 0, 4);
            datosGrid.Children.Add(CreateValueLabel("Paciente.Edad"), 1, 4);
            datosGrid.Children.Add(CreateCaptionLabel("Teléfonos:"), 0, 5);

            var telefonosLayout = new StackLayout();
            Grid.SetRow(telefonosLayout, 5);
            Grid.SetColumn(telefonosLayout, 1);
            telefonosLayout.SetBinding(BindableLayout.ItemsSourceProperty, "Paciente.Telefono");
            telefonosLayout.Orientation = StackOrientation.Vertical;

            BindableLayout.SetItemTemplate(telefonosLayout, CreateDocumentoTemplate());
            datosGrid.Children.Add(telefonosLayout);

            datosGrid.Children.Add(CreateCaptionLabel("Correo:"), 0, 6);
            datosGrid.Children.Add(CreateValueLabel("Paciente.Email"), 1, 6);

            datosScroll.Content = datosGrid;
            datosTab.SetValue(TabItem.ContentProperty, datosScroll);
            tabControl.Tabs.Add(datosTab);

            // Addresses tab
            var direccionesTab = new TabItem();
            direccionesTab.SetValue(TabItem.TextProperty, "Direcciones");
            direccionesTab.SetDynamicResource(TabItem.TextColorProperty, "SecundaryColor");
            direccionesTab.SetDynamicResource(TabItem.TextColorSelectedProperty, "PrimaryDarkColor");

            var direccionesLayout = new StackLayout { Orientation = StackOrientation.Vertical };

            var direccionGrid = new Grid
            {
                Margin = new Thickness(10),
                Padding = new Thickness(12, 0)
            };
            direccionGrid.SetValue(UXDivers.Grial.Effects.CornerRadiusProperty, 4d);
            direccionGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecundaryLightColor");
            direccionGrid.HeightRequest = 44d;

            var direccionLabel = new Label
            {
                FontSize = 14d,
                HorizontalOptions = LayoutOptions.Start,
                InputTransparent = true,
                Text = "Dirección"
            };
            direccionLabel.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            direccionLabel.VerticalOptions = LayoutOptions.Center;
            direccionGrid.Children.Add(direccionLabel);

            var selectorGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
            selectorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            selectorGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            CalendarPicker = new Picker();
            Grid.SetRow(CalendarPicker, 0);
            Grid.SetColumn(CalendarPicker, 0);
            CalendarPicker.SetValue(PickerProperties.BorderStyleProperty, BorderStyle.Underline);
            CalendarPicker.BackgroundColor = Color.Transparent;
            CalendarPicker.FontSize = 14d;
            CalendarPicker.HorizontalOptions = LayoutOptions.End;
            CalendarPicker.ItemDisplayBinding = new Binding("Description");
            CalendarPicker.SetBinding(Picker.ItemsSourceProperty, "Locations");
            CalendarPicker.SetBinding(Picker.SelectedItemProperty, "SelectedLocation", BindingMode.TwoWay);
            CalendarPicker.TextColor = Color.Transparent;
            CalendarPicker.WidthRequest = 400d;
            selectorGrid.Children.Add(CalendarPicker);

            var ubicacionLabel = new Label();
            Grid.SetRow(ubicacionLabel, 0);
            Grid.SetColumn(ubicacionLabel, 0);
            ubicacionLabel.BindingContext = CalendarPicker;
            ubicacionLabel.FontSize = 14d;
            ubicacionLabel.HorizontalOptions = LayoutOptions.End;
            ubicacionLabel.InputTransparent = true;
            ubicacionLabel.Style = (Style)GetStaticResource("LabelBoldStyle");
            ubicacionLabel.SetBinding(Label.TextProperty, "SelectedItem.Description");
            ubicacionLabel.TextColor = Color.White;
            ubicacionLabel.VerticalOptions = LayoutOptions.Center;
            selectorGrid.Children.Add(ubicacionLabel);

            var desplegarIcono = new Label();
            Grid.SetRow(desplegarIcono, 0);
            Grid.SetColumn(desplegarIcono, 1);
            desplegarIcono.InputTransparent = true;
            desplegarIcono.Style = (Style)GetStaticResource("FontIcon");
            desplegarIcono.Text = "\uE9AB";
            desplegarIcono.SetDynamicResource(Label.TextColorProperty, "InverseTextColor");
            desplegarIcono.VerticalOptions = LayoutOptions.Center;
            selectorGrid.Children.Add(desplegarIcono);

            direccionGrid.Children.Add(selectorGrid);
            direccionesLayout.Children.Add(direccionGrid);

            MapView = new CustomMap();
            MapView.SetBinding(CustomMap.CustomPinsProperty, "Locations");
            MapView.HorizontalOptions = LayoutOptions.FillAndExpand;
            MapView.MapType = MapType.Street;
            MapView.PropertyChanged += MapView_PropertyChanged;
            MapView.SetBinding(CustomMap.SelectedPinProperty, "SelectedLocation");
            MapView.VerticalOptions = LayoutOptions.FillAndExpand;
            direccionesLayout.Children.Add(MapView);

            direccionesTab.SetValue(TabItem.ContentProperty, direccionesLayout);
            tabControl.Tabs.Add(direccionesTab);

            // Appointments tab
            var citasTab = new TabItem();
            citasTab.SetValue(TabItem.TextProperty, "Citas");
            citasTab.SetDynamicResource(TabItem.TextColorProperty, "SecundaryColor");
            citasTab.SetDynamicResource(TabItem.TextColorSelectedProperty, "PrimaryDarkColor");

            var citasGrid = new Grid();
            citasGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            citasGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            listViewCitas = new ListView(ListViewCachingStrategy.RetainElement);
            Grid.SetRow(listViewCitas, 0);
            listViewCitas.HasUnevenRows = true;
            listViewCitas.IsPullToRefreshEnabled = false;
            listViewCitas.ItemTapped += ListViewCitas_ItemTapped;
            listViewCitas.SetBinding(ListView.ItemsSourceProperty, "Citas");

            listViewCitas.ItemTemplate = CrearPlantillaCita();
            citasGrid.Children.Add(listViewCitas);

            var leyendaGrid = new Grid();
            Grid.SetRow(leyendaGrid, 1);
            leyendaGrid.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColorZendabex");
            leyendaGrid.Style = (Style)GetStaticResource("ToolbarStyle");
            leyendaGrid.VerticalOptions = LayoutOptions.End;
            leyendaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            leyendaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            leyendaGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            StackLayout CreateLeyenda(int column, Color iconColor, string text)
            {
                var leyenda = new StackLayout
                {
                    HorizontalOptions = LayoutOptions.Center,
                    Orientation = StackOrientation.Horizontal,
                    Spacing = 0d,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(leyenda, column);

                var icono = new Label { HorizontalTextAlignment = TextAlignment.Center };
                icono.SetDynamicResource(VisualElement.StyleProperty, "FontIconFill");
                icono.Text = "\uE9EA";
                icono.TextColor = iconColor;
                icono.VerticalTextAlignment = TextAlignment.Center;
                icono.WidthRequest = 24d;
                icono.FontSize = new OnIdiom<double> { Phone = 16d, Tablet = 20d };
                leyenda.Children.Add(icono);

                var texto = new Label
                {
                    Margin = new Thickness(6, 0),
                    HorizontalTextAlignment = TextAlignment.Center,
                    Text = text,
                    VerticalTextAlignment = TextAlignment.Center,
                    FontSize = new OnIdiom<double> { Phone = 15d, Tablet = 20d }
                };
                leyenda.Children.Add(texto);

                return leyenda;
            }

            leyendaGrid.Children.Add(CreateLeyenda(0, Color.FromHex("#99FFB3"), "Primera Vez"));
            leyendaGrid.Children.Add(CreateLeyenda(1, Color.FromHex("#99B3FF"), "Subsecuente"));
            leyendaGrid.Children.Add(CreateLeyenda(2, Color.FromHex("#FF73FF"), "Interconsulta"));

            citasGrid.Children.Add(leyendaGrid);
            citasTab.SetValue(TabItem.ContentProperty, citasGrid);
            tabControl.Tabs.Add(citasTab);

            contentGrid.Children.Add(tabControl);
            rootGrid.Children.Add(contentGrid);

            var activityIndicator = new ActivityIndicator { HorizontalOptions = LayoutOptions.CenterAndExpand };
            activityIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            activityIndicator.SetBinding(VisualElement.IsVisibleProperty, "IsBusy");
            activityIndicator.VerticalOptions = LayoutOptions.CenterAndExpand;
            rootGrid.Children.Add(activityIndicator);

            Content = rootGrid;
        }

        /// <summary>
        /// Checks the page's resources, then the application's, and throws KeyNotFoundException
        /// when neither has the key.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return value;
            }
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
