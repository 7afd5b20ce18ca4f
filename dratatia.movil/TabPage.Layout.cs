/*
 * Builds the page's visual tree in code, with three sections whose visibility is bound to
 * view-model flags and a bottom bar that binds navigation commands.
 */
using FFImageLoading.Svg.Forms;
using dratatia.movil.Behaviors;
using Syncfusion.ListView.XForms;
using Syncfusion.XForms.Buttons;
using System;
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class TabPage : ContentPage
    {
        /// <summary>
        /// Each validator's IsValid drives a DataTrigger that shows its error label when false.
        /// </summary>
        PhoneNumberValidatorBehavior phoneNumberValidator;
        EmailValidatorBehavior emailValidator;
        StackLayout ContenedorCuartaFila;
        SfListView LstCuartaFila;
        StackLayout ContenedorTerceraFila;
        SfListView LstTerceraFila;
        /// <summary>
        /// Unlike other rows, row zero has no visibility binding.
        /// </summary>
        StackLayout ContenedorFilaCero;
        SfListView LstFilaCero;
        StackLayout ContenedorPrimeraFila;
        SfListView LstPrimeraFila;
        StackLayout ContenedorSegundaFila;
        SfListView LstSegundaFila;

        void InitializeComponent()
        {
            BackgroundColor = Color.White;

            var titleView = new StackLayout
            {
                Padding = new Thickness(0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };
            titleView.Children.Add(new SvgCachedImage
            {
                HeightRequest = 15,
                HorizontalOptions = LayoutOptions.Start,
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://dratatia.movil.Styles.logo.svg"),
                VerticalOptions = LayoutOptions.Center
            });
            titleView.Children.Add(new SvgCachedImage
            {
                Margin = new Thickness(0, 0, 15, 0),
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Source = (ImageSource)new FFImageLoading.Forms.ImageSourceConverter().ConvertFromInvariantString("resource://dratatia.movil.Styles.logo_menu.svg"),
                VerticalOptions = LayoutOptions.Center
            });
            NavigationPage.SetTitleView(this, titleView);

            var contenido = new StackLayout();

            // Menú principal
            var menuContenedor = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            menuContenedor.SetBinding(VisualElement.IsVisibleProperty, "BtnHomeIsVisible");
            var menuLista = new SfListView
            {
                IsScrollingEnabled = true,
                ItemSize = 200,
                SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple,
                LayoutManager = new GridLayout { SpanCount = 2 }
            };
            menuLista.SetBinding(ItemTappedCommandSfListView.ItemTappedCommandProperty, "MenuSelectedCommand");
            menuLista.SetBinding(SfListView.ItemsSourceProperty, "Items");
            menuLista.ItemTemplate = CrearFondoTemplate();
            menuContenedor.Children.Add(menuLista);
            contenido.Children.Add(menuContenedor);

            // Perfil
            var perfilContenedor = new StackLayout { VerticalOptions = LayoutOptions.FillAndExpand };
            perfilContenedor.SetBinding(VisualElement.IsVisibleProperty, "BtnPerfilIsVisible");
            var perfilGrid = new Grid();
            var perfilFondoGrid = new Grid
            {
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = 120 },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            var fondo = new BoxView();
            Grid.SetRow(fondo, 1);
            fondo.SetDynamicResource(VisualElement.BackgroundColorProperty, "BasePageColorZendabex");
            perfilFondoGrid.Children.Add(fondo);

            var perfilScroll = new ScrollView();
            Grid.SetRow(perfilScroll, 0);
            Grid.SetRowSpan(perfilScroll, 2);
            var perfilScrollGrid = new Grid { Padding = new Thickness(0, 0, 0, 10), RowSpacing = 0 };
            var tarjetasGrid = new Grid
            {
                Margin = 20,
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star },
                    new RowDefinition { Height = GridLength.Star }
                }
            };
            var tarjeta = new Frame { CornerRadius = 5, HasShadow = false, VerticalOptions = LayoutOptions.Start };
            Grid.SetRow(tarjeta, 0);
            tarjeta.SetDynamicResource(Frame.BorderColorProperty, "BackgroundLight");
            var tarjetaGrid = new Grid
            {
                ColumnSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };

            var avatarGrid = new Grid();
            var avatarContenedor = new StackLayout
            {
                Margin = 10,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(avatarContenedor, 0);
            var avatar = new CircleCachedImage
            {
                BorderSize = Device.RuntimePlatform == Device.iOS ? 15d : 8d,
                HeightRequest = 100,
                Source = "avatar",
                WidthRequest = 100
            };
            avatar.SetDynamicResource(CircleCachedImage.BorderColorProperty, "SecundaryColor");
            avatarContenedor.Children.Add(avatar);
            avatarGrid.Children.Add(avatarContenedor);
            avatarGrid.Children.Add(new SfButton
            {
                Margin = new Thickness(45, 90, 0, 0),
                BackgroundColor = Color.Black,
                BorderWidth = 0,
                CornerRadius = new Thickness(15),
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Start,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 30,
                Content = CrearIconoEditar()
            });
            tarjetaGrid.Children.Add(avatarGrid);

            var datosPersonales = new StackLayout
            {
                Padding = new Thickness(0, 0, 10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = true,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(datosPersonales, 1);
            var encabezadoDatos = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            var tituloDatos = new Label
            {
                Margin = new Thickness(0, 15, 0, 0),
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "DATOS PERSONALES"
            };
            tituloDatos.SetDynamicResource(Label.TextColorProperty, "TitleColor");
            encabezadoDatos.Children.Add(tituloDatos);
            encabezadoDatos.Children.Add(new SfButton
            {
                BackgroundColor = Color.Black,
                BorderWidth = 0,
                CornerRadius = new Thickness(15),
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.Start,
                IsVisible = false,
                VerticalOptions = LayoutOptions.End,
                WidthRequest = 30,
                Content = CrearIconoEditar()
            });
            datosPersonales.Children.Add(encabezadoDatos);
            var separadorDatos = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center
            };
            separadorDatos.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecundaryColor");
            datosPersonales.Children.Add(separadorDatos);
            datosPersonales.Children.Add(CrearEtiquetaDato("PrimerNombre", "Nombres: {0}"));
            datosPersonales.Children.Add(CrearEtiquetaDato("PrimerApellido", "Apellidos: {0}"));
            datosPersonales.Children.Add(CrearEtiquetaDato("Direccion", "Dirección: {0}"));
            datosPersonales.Children.Add(CrearEtiquetaDato("Telefono", "Celular: {0}"));
            datosPersonales.Children.Add(CrearEtiquetaDato("Email", "Correo: {0}"));
            tarjetaGrid.Children.Add(datosPersonales);

            var editarDatos = new StackLayout
            {
                Padding = new Thickness(0, 0, 10, 10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(editarDatos, 1);
            var tituloEditar = new Label
            {
                Margin = new Thickness(0, 15, 0, 0),
                FontAttributes = FontAttributes.Bold,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = "EDITAR DATOS PERSONALES"
            };
            tituloEditar.SetDynamicResource(Label.TextColorProperty, "TitleColor");
            editarDatos.Children.Add(tituloEditar);
            var separadorEditar = new BoxView
            {
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center
            };
            separadorEditar.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecundaryColor");
            editarDatos.Children.Add(separadorEditar);
            editarDatos.Children.Add(CrearEtiquetaDato("PrimerNombre", "Nombres: {0}"));
            editarDatos.Children.Add(CrearEtiquetaDato("PrimerApellido", "Apellidos: {0}"));

            var direccionFila = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal
            };
            var direccionEtiqueta = CrearEtiquetaDato("Direccion", "Dirección: {0}");
            direccionEtiqueta.HorizontalOptions = LayoutOptions.FillAndExpand;
            direccionEtiqueta.VerticalOptions = LayoutOptions.Center;
            direccionFila.Children.Add(direccionEtiqueta);
            direccionFila.Children.Add(new SfButton
            {
                BackgroundColor = Color.Black,
                BorderWidth = 0,
                CornerRadius = new Thickness(15),
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                WidthRequest = 30,
                Content = CrearIconoEditar()
            });
            editarDatos.Children.Add(direccionFila);

            var celularFila = new StackLayout { Orientation = StackOrientation.Horizontal };
            celularFila.Children.Add(new Label { Text = "Celular:", VerticalOptions = LayoutOptions.Center });
            var celularCampo = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            var celularEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand, Keyboard = Keyboard.Telephone };
            celularEntry.SetBinding(Entry.TextProperty, "Telefono");
            phoneNumberValidator = new PhoneNumberValidatorBehavior();
            celularEntry.Behaviors.Add(phoneNumberValidator);
            celularCampo.Children.Add(celularEntry);
            celularCampo.Children.Add(CrearMensajeError(phoneNumberValidator, "ErrorPleaseEnterValidPhone"));
            celularFila.Children.Add(celularCampo);
            editarDatos.Children.Add(celularFila);

            var correoFila = new StackLayout { Orientation = StackOrientation.Horizontal };
            correoFila.Children.Add(new Label { Text = "Correo:", VerticalOptions = LayoutOptions.Center });
            var correoCampo = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
            var correoEntry = new Entry { HorizontalOptions = LayoutOptions.FillAndExpand, Keyboard = Keyboard.Email };
            correoEntry.SetBinding(Entry.TextProperty, "Email");
            emailValidator = new EmailValidatorBehavior();
            correoEntry.Behaviors.Add(emailValidator);
            correoCampo.Children.Add(correoEntry);
            correoCampo.Children.Add(CrearMensajeError(emailValidator, "ErrorPleaseEnterValidEmail"));
            correoFila.Children.Add(correoCampo);
            editarDatos.Children.Add(correoFila);
            tarjetaGrid.Children.Add(editarDatos);

            tarjeta.Content = tarjetaGrid;
            tarjetasGrid.Children.Add(tarjeta);
            perfilScrollGrid.Children.Add(tarjetasGrid);
            perfilScroll.Content = perfilScrollGrid;
            perfilFondoGrid.Children.Add(perfilScroll);
            perfilGrid.Children.Add(perfilFondoGrid);

            var actualizarBoton = new SfButton
            {
                Margin = 15,
                CornerRadius = new Thickness(25),
                HeightRequest = 50,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsVisible = false,
                Text = "Actualizar",
                VerticalOptions = LayoutOptions.End
            };
            actualizarBoton.SetDynamicResource(SfButton.BackgroundColorProperty, "PrimaryColor");
            perfilGrid.Children.Add(actualizarBoton);
            perfilContenedor.Children.Add(perfilGrid);
            contenido.Children.Add(perfilContenedor);

            // Núcleo familiar
            var nucleoContenedor = new StackLayout { VerticalOptions = LayoutOptions.CenterAndExpand };
            nucleoContenedor.SetBinding(VisualElement.IsVisibleProperty, "BtnNucleoIsVisible");
            var nucleoGrid = new Grid();
            var nucleoFondo = new StackLayout
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var nucleoCentro = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            var nucleoMarco = new Frame
            {
                Margin = 5,
                BackgroundColor = Color.FromHex("#F5FBFD"),
                BorderColor = Color.FromHex("#F1F2F3"),
                CornerRadius = 10
            };
            var nucleoInterior = new StackLayout();
            var nucleoEncabezado = new StackLayout { Margin = 10 };
            var nucleoTitulo = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                HorizontalOptions = LayoutOptions.Center,
                Text = "Núcleo Familiar"
            };
            nucleoTitulo.SetDynamicResource(Label.TextColorProperty, "TitleColor");
            nucleoEncabezado.Children.Add(nucleoTitulo);
            var nucleoSeparador = new BoxView { HeightRequest = 2, HorizontalOptions = LayoutOptions.Fill };
            nucleoSeparador.SetDynamicResource(BoxView.ColorProperty, "SecundaryColor");
            nucleoEncabezado.Children.Add(nucleoSeparador);
            nucleoInterior.Children.Add(nucleoEncabezado);

            var nucleoScroll = new ScrollView();
            var filas = new StackLayout();

            ContenedorCuartaFila = new StackLayout();
            ContenedorCuartaFila.SetBinding(VisualElement.IsVisibleProperty, "CuartaFilaIsVisible");
            LstCuartaFila = new SfListView();
            ConfigurarListaNucleos(LstCuartaFila, "CuartaFilaNucleos", CrearCuartaFilaTemplate());
            ContenedorCuartaFila.Children.Add(LstCuartaFila);
            filas.Children.Add(ContenedorCuartaFila);

            ContenedorTerceraFila = new StackLayout();
            ContenedorTerceraFila.SetBinding(VisualElement.IsVisibleProperty, "TerceraFilaIsVisible");
            LstTerceraFila = new SfListView();
            ConfigurarListaNucleos(LstTerceraFila, "TerceraFilaNucleos", CrearTerceraFilaTemplate());
            ContenedorTerceraFila.Children.Add(LstTerceraFila);
            filas.Children.Add(ContenedorTerceraFila);

            ContenedorFilaCero = new StackLayout();
            LstFilaCero = new SfListView();
            ConfigurarListaNucleos(LstFilaCero, "FilaCeroNucleos", new DataTemplate(LoadFilaCeroTemplate));
            ContenedorFilaCero.Children.Add(LstFilaCero);
            filas.Children.Add(ContenedorFilaCero);

            ContenedorPrimeraFila = new StackLayout();
            ContenedorPrimeraFila.SetBinding(VisualElement.IsVisibleProperty, "PrimeraFilaIsVisible");
            LstPrimeraFila = new SfListView();
            ConfigurarListaNucleos(LstPrimeraFila, "PrimeraFilaNucleos", new DataTemplate(LoadPrimeraFilaTemplate));
            ContenedorPrimeraFila.Children.Add(LstPrimeraFila);
            filas.Children.Add(ContenedorPrimeraFila);

            ContenedorSegundaFila = new StackLayout();
            ContenedorSegundaFila.SetBinding(VisualElement.IsVisibleProperty, "SegundaFilaIsVisible");
            LstSegundaFila = new SfListView();
            ConfigurarListaNucleos(LstSegundaFila, "SegundaFilaNucleos", new DataTemplate(LoadSegundaFilaTemplate));
            ContenedorSegundaFila.Children.Add(LstSegundaFila);
            filas.Children.Add(ContenedorSegundaFila);

            nucleoScroll.Content = filas;
            nucleoInterior.Children.Add(nucleoScroll);
            nucleoMarco.Content = nucleoInterior;
            nucleoCentro.Children.Add(nucleoMarco);
            nucleoFondo.Children.Add(nucleoCentro);
            nucleoGrid.Children.Add(nucleoFondo);
            nucleoContenedor.Children.Add(nucleoGrid);
            contenido.Children.Add(nucleoContenedor);

            // Barra de navegación
            var barraNavegacion = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.EndAndExpand
            };
            barraNavegacion.SetDynamicResource(VisualElement.BackgroundColorProperty, "PrimaryColor");
            barraNavegacion.Children.Add(CrearBotonNavegacion("IrHomeCommand", LayoutOptions.StartAndExpand, "home.png"));
            barraNavegacion.Children.Add(CrearBotonNavegacion("IrPerfilCommand", LayoutOptions.CenterAndExpand, "perfil.png"));
            barraNavegacion.Children.Add(CrearBotonNavegacion("IrNucleoCommand", LayoutOptions.EndAndExpand, "nucleo.png"));
            contenido.Children.Add(barraNavegacion);

            Content = contenido;

            Image CrearIconoEditar()
            {
                return new Image
                {
                    HeightRequest = 15,
                    HorizontalOptions = LayoutOptions.Center,
                    Source = "ic_edit.png",
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = 15
                };
            }

            Label CrearEtiquetaDato(string path, string formato)
            {
                var etiqueta = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    LineBreakMode = LineBreakMode.TailTruncation
                };
                etiqueta.SetBinding(Label.TextProperty, new Binding(path, stringFormat: formato));
                return etiqueta;
            }

            RoundedLabel CrearMensajeError(object validador, string clave)
            {
                var mensaje = new RoundedLabel
                {
                    IsVisible = false,
                    Style = (Style)Application.Current.Resources["ValidationEntryErrorStyle"]
                };
                mensaje.SetBinding(RoundedLabel.TextProperty, ((IMarkupExtension<Binding>)new TranslateExtension { Key = clave }).ProvideValue(null));
                var disparador = new DataTrigger(typeof(RoundedLabel))
                {
                    Binding = new Binding("IsValid", source: validador),
                    Value = "false"
                };
                disparador.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = true });
                mensaje.Triggers.Add(disparador);
                return mensaje;
            }

            void ConfigurarListaNucleos(SfListView lista, string itemsPath, DataTemplate plantilla)
            {
                lista.SetBinding(ItemTappedCommandSfListView.ItemTappedCommandProperty, "SeleccionarNucleoCommand");
                lista.AutoFitMode = AutoFitMode.DynamicHeight;
                lista.BackgroundColor = Color.Transparent;
                lista.HorizontalOptions = LayoutOptions.Center;
                lista.IsScrollingEnabled = true;
                lista.SetBinding(SfListView.ItemsSourceProperty, itemsPath);
                lista.Orientation = Syncfusion.ListView.XForms.Orientation.Horizontal;
                lista.SelectionBackgroundColor = Color.FromHex("#04B4CC");
                lista.SelectionMode = Syncfusion.ListView.XForms.SelectionMode.Multiple;
                lista.ItemTemplate = plantilla;
            }

            SfButton CrearBotonNavegacion(string comando, LayoutOptions posicion, string icono)
            {
                var boton = new SfButton
                {
                    BackgroundColor = Color.Transparent,
                    BorderWidth = 0,
                    HeightRequest = 80,
                    HorizontalOptions = posicion,
                    WidthRequest = 80,
                    Content = new Image
                    {
                        HeightRequest = 40,
                        HorizontalOptions = LayoutOptions.Center,
                        Source = icono,
                        VerticalOptions = LayoutOptions.Center,
                        WidthRequest = 40
                    }
                };
                boton.SetBinding(SfButton.CommandProperty, comando);
                return boton;
            }
        }
    }
}
