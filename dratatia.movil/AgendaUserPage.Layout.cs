/*
 * Builds the appointment-booking screen in code: location and patient header, service, reason and
 * facility combo boxes, then day and morning/afternoon hour lists, all bound by property name to
 * the BindingContext. The loading overlay shares the Grid cell with the content and, added last,
 * covers it.
 */
using dratatia.movil.Behaviors;
using dratatia.movil.Services;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using Syncfusion.XForms.ComboBox;
using System.IO.Compression;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AgendaUserPage : ContentPage
    {
        private SfComboBox cbServicios;
        private SfComboBox cbServiciosCalificacion;
        private SfComboBox cbMotivos;
        private SfComboBox cbEstablecimientoSalud;
        private StackLayout ContenedorDias;
        private StackLayout ContenedorHorasM;
        private StackLayout ContenedorHorasV;
        /// <summary>
        /// Both hour lists send taps to SeleccionarHoraCommand and also to their own ItemTapped
        /// handler.
        /// </summary>
        private SfListView LstHorarioM;
        private SfListView LstHorarioV;

        private void InitializeComponent()
        {
            Title = "AGENDA TU CITA";

            var contenido = new StackLayout();

            // Ciudad / provincia
            var ubicacionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.FromHex("#5A5A5A"),
                VerticalOptions = LayoutOptions.Start
            };
            ubicacionLabel.SetBinding(Label.TextProperty, "NombreCiudadProvincia");

            var ubicacionPanel = new StackLayout
            {
                Padding = new Thickness(10, 5, 10, 5),
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Horizontal
            };
            ubicacionPanel.Children.Add(ubicacionLabel);
            contenido.Children.Add(ubicacionPanel);

            // Paciente, zona y distrito
            var pacientePanel = new StackLayout
            {
                Padding = new Thickness(10, 0, 10, 0),
                BackgroundColor = Color.FromHex("#DADADA"),
                Orientation = StackOrientation.Horizontal
            };

            var pacienteLabel = new Label
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                TextColor = Color.FromHex("#5A5A5A"),
                VerticalOptions = LayoutOptions.Center
            };
            pacienteLabel.SetBinding(Label.TextProperty, "NombrePaciente");
            pacientePanel.Children.Add(pacienteLabel);

            var zonaLabel = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center
            };
            zonaLabel.SetBinding(Label.TextProperty, "NombreZona");

            var zonaFrame = new Frame
            {
                Margin = new Thickness(0, 10, 0, 10),
                Padding = new Thickness(15, 5, 15, 5),
                BackgroundColor = Color.Transparent,
                BorderColor = Color.Transparent,
                CornerRadius = 5f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.End,
                Content = zonaLabel
            };
            pacientePanel.Children.Add(zonaFrame);

            var distritoLabel = new Label
            {
                Padding = new Thickness(0),
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.FromHex("#5A5A5A"),
                VerticalOptions = LayoutOptions.Center
            };
            distritoLabel.SetBinding(Label.TextProperty, "NombreDistrito");
            pacientePanel.Children.Add(distritoLabel);
            contenido.Children.Add(pacientePanel);

            // Combos
            var seleccionPanel = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0)
            };
            seleccionPanel.SetBinding(VisualElement.IsEnabledProperty, "IsEnabled");

            var combosPanel = new StackLayout();
            combosPanel.SetBinding(VisualElement.IsVisibleProperty, "PanelCombosIsVisible");

            cbServicios = new SfComboBox
            {
                BorderColor = Color.Transparent,
                DisplayMemberPath = "Nombre",
                HeightRequest = 40,
                TextSize = 16,
                Watermark = "Selecciona un Servicio",
                ItemTemplate = PlantillaServicios
            };
            cbServicios.SetBinding(ItemSelectedCommandComboBox.ItemSelectedCommandProperty, "SeleccionarServicioCommand");
            cbServicios.SetBinding(SfComboBox.DataSourceProperty, "Servicios");
            cbServicios.SetBinding(SfComboBox.SelectedItemProperty, "ServicioSeleccionado");
            combosPanel.Children.Add(cbServicios);

            var serviciosCalificacionPanel = new StackLayout();
            serviciosCalificacionPanel.SetBinding(VisualElement.IsVisibleProperty, "PanelCombosServicioIsVisible");

            cbServiciosCalificacion = new SfComboBox
            {
                BorderColor = Color.Transparent,
                DisplayMemberPath = "Nombre",
                HeightRequest = 40,
                TextSize = 16,
                Watermark = "Selecciona un Servicio",
                ItemTemplate = PlantillaServiciosCalificacion
            };
            cbServiciosCalificacion.SetBinding(ItemSelectedCommandComboBox.ItemSelectedCommandProperty, "SeleccionarServicioCommand");
            cbServiciosCalificacion.SetBinding(SfComboBox.DataSourceProperty, "ServiciosCalificacion");
            cbServiciosCalificacion.SetBinding(SfComboBox.SelectedItemProperty, "ServicioSeleccionado");
            serviciosCalificacionPanel.Children.Add(cbServiciosCalificacion);
            combosPanel.Children.Add(serviciosCalificacionPanel);

            cbMotivos = new SfComboBox
            {
                BorderColor = Color.Transparent,
                DisplayMemberPath = "Nombre",
                HeightRequest = 50,
                TextSize = 14,
                Watermark = "Selecciona el motivo",
                ItemTemplate = PlantillaMotivos
            };
            cbMotivos.SetBinding(ItemSelectedCommandComboBox.ItemSelectedCommandProperty, "SeleccionarMotivoCommand");
            cbMotivos.SetBinding(SfComboBox.DataSourceProperty, "MotivosServicio");
            cbMotivos.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleMotivosPorServicio");
            combosPanel.Children.Add(cbMotivos);

            var revisionDocumentosPanel = new StackLayout();
            revisionDocumentosPanel.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleRevDocsCalificacion");
            revisionDocumentosPanel.Children.Add(new Label
            {
                HeightRequest = 20,
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                Text = "Para revisar tus documentos",
                TextColor = Color.FromHex("#FF177A")
            });
            combosPanel.Children.Add(revisionDocumentosPanel);

            cbEstablecimientoSalud = new SfComboBox
            {
                BorderColor = Color.Transparent,
                DisplayMemberPath = "NombreEstablecimiento",
                HeightRequest = 40,
                TextSize = 16,
                Watermark = "Selecciona un Establecimiento de Salud",
                ItemTemplate = PlantillaEstablecimientoSalud
            };
            cbEstablecimientoSalud.SetBinding(ItemSelectedCommandComboBox.ItemSelectedCommandProperty, "SeleccionarESCommand");
            cbEstablecimientoSalud.SetBinding(SfComboBox.DataSourceProperty, "EstablecimientosSalud");
            cbEstablecimientoSalud.SetBinding(SfComboBox.SelectedItemProperty, "EstablecimientoSaludSeleccionado");
            combosPanel.Children.Add(cbEstablecimientoSalud);
            seleccionPanel.Children.Add(combosPanel);

            // Reagendamiento
            var reagendamientoPanel = new StackLayout();
            reagendamientoPanel.SetBinding(VisualElement.IsVisibleProperty, "PanelReagendamientoIsVisible");

            var servicioReagendamientoLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 10),
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label))
            };
            servicioReagendamientoLabel.SetBinding(Label.TextProperty, "ServicioReAgendamiento");
            reagendamientoPanel.Children.Add(servicioReagendamientoLabel);

            var establecimientoReagendamientoLabel = new Label
            {
                Margin = new Thickness(0, 0, 0, 10),
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label))
            };
            establecimientoReagendamientoLabel.SetBinding(Label.TextProperty, "EstablecimientoReAgendamiento");
            reagendamientoPanel.Children.Add(establecimientoReagendamientoLabel);
            seleccionPanel.Children.Add(reagendamientoPanel);

            var disponibilidadLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                Text = "Disponibilidad"
            };
            disponibilidadLabel.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
            seleccionPanel.Children.Add(disponibilidadLabel);
            contenido.Children.Add(seleccionPanel);

            // Días y horas
            var disponibilidadPanel = new StackLayout();

            ContenedorDias = new StackLayout();
            ContenedorDias.SetBinding(VisualElement.IsEnabledProperty, "IsEnabled");
            ContenedorDias.SetBinding(VisualElement.IsVisibleProperty, "PanelDiasIsVisible");

            var diasListView = new SfListView
            {
                Margin = new Thickness(4),
                AutoFitMode = AutoFitMode.DynamicHeight,
                BackgroundColor = Color.Transparent,
                HeightRequest = 140,
                HorizontalOptions = LayoutOptions.Center,
                IsScrollingEnabled = true,
                Orientation = Syncfusion.ListView.XForms.Orientation.Horizontal,
                SelectedItemTemplate = PlantillaDiaColorPrincipal,
                ItemTemplate = PlantillaDiaGris
            };
            diasListView.SetBinding(ItemTappedCommandSfListView.ItemTappedCommandProperty, "SeleccionarDiaCommand");
            diasListView.SetDynamicResource(SfListView.FocusBorderColorProperty, "PrimaryColor");
            diasListView.SetBinding(SfListView.ItemsSourceProperty, "DiasDisponibles");
            diasListView.SetDynamicResource(SfListView.SelectionBackgroundColorProperty, "PrimaryColor");
            ContenedorDias.Children.Add(diasListView);
            disponibilidadPanel.Children.Add(ContenedorDias);

            var horasPanel = new StackLayout();
            horasPanel.SetBinding(VisualElement.IsEnabledProperty, "IsEnabled");
            horasPanel.SetBinding(VisualElement.IsVisibleProperty, "PanelHorasIsVisible");

            var mananaPanel = new StackLayout();
            mananaPanel.Children.Add(new Label
            {
                Margin = new Thickness(15, 0, 0, 0),
                Text = "Mañana"
            });

            ContenedorHorasM = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };

            LstHorarioM = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                BackgroundColor = Color.Transparent,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Center,
                IsScrollingEnabled = true,
                Orientation = Syncfusion.ListView.XForms.Orientation.Horizontal,
                SelectionBackgroundColor = Color.FromHex("#DADADA"),
                SelectedItemTemplate = HoraMatSelectedTemplate,
                ItemTemplate = HoraMatTemplate
            };
            LstHorarioM.SetBinding(ItemTappedCommandSfListView.ItemTappedCommandProperty, "SeleccionarHoraCommand");
            LstHorarioM.ItemTapped += LstHorarioM_ItemTapped;
            LstHorarioM.SetBinding(SfListView.ItemsSourceProperty, "HorasDisponiblesMatutino");
            ContenedorHorasM.Children.Add(LstHorarioM);
            mananaPanel.Children.Add(ContenedorHorasM);
            horasPanel.Children.Add(mananaPanel);

            var tardePanel = new StackLayout();
            tardePanel.Children.Add(new Label
            {
                Margin = new Thickness(15, 0, 0, 0),
                Text = "Tarde"
            });

            ContenedorHorasV = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal
            };

            LstHorarioV = new SfListView
            {
                AutoFitMode = AutoFitMode.Height,
                BackgroundColor = Color.Transparent,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.Center,
                IsScrollingEnabled = true,
                Orientation = Syncfusion.ListView.XForms.Orientation.Horizontal,
                SelectionBackgroundColor = Color.FromHex("#DADADA"),
                SelectedItemTemplate = HoraVesSelectedTemplate,
                ItemTemplate = HoraVesTemplate
            };
            LstHorarioV.SetBinding(ItemTappedCommandSfListView.ItemTappedCommandProperty, "SeleccionarHoraCommand");
            LstHorarioV.ItemTapped += LstHorarioV_ItemTapped;
            LstHorarioV.SetBinding(SfListView.ItemsSourceProperty, "HorasDisponiblesVespertino");
            ContenedorHorasV.Children.Add(LstHorarioV);
            tardePanel.Children.Add(ContenedorHorasV);
            horasPanel.Children.Add(tardePanel);
            disponibilidadPanel.Children.Add(horasPanel);

            contenido.Children.Add(new ScrollView { Content = disponibilidadPanel });

            // Cargando
            var cargandoPanel = new StackLayout
            {
                BackgroundColor = Color.Black,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Opacity = 0.5,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cargandoPanel.SetBinding(VisualElement.IsVisibleProperty, "PanelLoading");

            var indicadorPanel = new StackLayout
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            indicadorPanel.Children.Add(new ActivityIndicator
            {
                IsRunning = true,
                Color = Color.White
            });
            indicadorPanel.Children.Add(new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Subtitle, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                Text = "Espera...",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.Center
            });
            cargandoPanel.Children.Add(indicadorPanel);

            var grid = new Grid();
            grid.Children.Add(contenido);
            grid.Children.Add(cargandoPanel);

            Content = grid;
        }
	}
}
