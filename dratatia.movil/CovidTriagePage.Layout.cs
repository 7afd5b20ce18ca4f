using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using Syncfusion.XForms.Buttons;
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class CovidTriagePage : ContentPage
    {
        /// <summary>
        /// All four panels are always added, and only their IsVisible bindings decide what shows.
        /// If more than one flag is true at once, they stack in this order inside one scroll view.
        /// </summary>
        private void InitializeComponent()
        {
            this.SetBinding(Page.TitleProperty, "Titulo");

            var mainLayout = new StackLayout { Padding = new Thickness(20) };
            mainLayout.Children.Add(CreatePanelInicial());
            mainLayout.Children.Add(CreatePanelPregunta1());
            mainLayout.Children.Add(CreatePanelPregunta2());
            mainLayout.Children.Add(CreatePanelResultado());

            Content = new ScrollView { Content = mainLayout };
        }

        /// <summary>
        /// Welcome panel. Its Continuar button runs IrAPreguntasCommand with no CommandParameter,
        /// so the command gets null.
        /// </summary>
        private View CreatePanelInicial()
        {
            var welcomeLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 5),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = Color.Black
            };
            welcomeLabel.SetBinding(Label.TextProperty, "MensajeBienvenida");

            var startLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 5),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "Empecemos a evaluar tus síntomas",
                TextColor = Color.Black
            };

            var welcomeFrame = new Frame
            {
                Margin = new Thickness(10, 10, 10, 0),
                BorderColor = Color.Transparent,
                HasShadow = false,
                Content = new StackLayout { Children = { welcomeLabel, startLabel } }
            };
            welcomeFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "BackgroundLight");

            var warningLabel = new Label
            {
                Margin = new Thickness(30, 3, 30, 0),
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "El uso responsable de esta aplicación también puede salvar una vida.",
                TextColor = Color.Red
            };

            var continueButton = new SfButton
            {
                Padding = new Thickness(30, 0, 30, 0),
                CornerRadius = new Thickness(20),
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.End,
                Text = "Continuar",
                VerticalOptions = LayoutOptions.End,
                WidthRequest = 150
            };
            continueButton.SetDynamicResource(SfButton.BackgroundColorProperty, "SecundaryLightColor");
            continueButton.SetBinding(SfButton.CommandProperty, "IrAPreguntasCommand");

            var panel = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    new StackLayout
                    {
                        // CenterAndExpand takes the spare height, which pushes the button
                        // (VerticalOptions End) to the bottom of the panel.
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        Children = { welcomeFrame, warningLabel }
                    },
                    continueButton
                }
            };
            panel.SetBinding(VisualElement.IsVisibleProperty, "PanelInicialIsVisible");
            return panel;
        }

        /// <summary>
        /// First question screen. Siguiente sits in the list footer, so it scrolls with the items
        /// and appears after the last Valoracion rather than at a fixed place.
        /// </summary>
        private View CreatePanelPregunta1()
        {
            var image = new SvgCachedImage
            {
                HeightRequest = 75,
                HorizontalOptions = LayoutOptions.Center
            };
            image.SetBinding(CachedImage.SourceProperty, "Imagen");

            var questionLabel = new Label
            {
                Margin = new Thickness(0, 25, 5, 0),
                FontSize = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetRow(questionLabel, 1);
            questionLabel.SetBinding(Label.TextProperty, "NombrePregunta");

            // The parameter is the string "1", not a number, so SiguienteCommand receives a
            // string.
            var nextButton = new SfButton
            {
                CommandParameter = "1",
                CornerRadius = new Thickness(20),
                HeightRequest = 40,
                WidthRequest = 150,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.End,
                Text = "Siguiente"
            };
            nextButton.SetDynamicResource(SfButton.BackgroundColorProperty, "SecundaryLightColor");
            nextButton.SetBinding(SfButton.CommandProperty, "SiguienteCommand");

            var valoracionesList = new ListView
            {
                Margin = new Thickness(20),
                ItemTemplate = CreateQuestionTemplate(),
                Footer = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    Margin = new Thickness(0, 50, 0, 0),
                    Children = { nextButton }
                }
            };
            valoracionesList.SetBinding(ListView.ItemsSourceProperty, "Valoraciones");

            var panel = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { image, questionLabel, valoracionesList }
            };
            panel.SetBinding(VisualElement.IsVisibleProperty, "PanelPregunta1IsVisible");
            return panel;
        }

        /// <summary>
        /// Binds the same Imagen and NombrePregunta paths as the first question panel, so both
        /// panels show the current question. Here the image is twice as tall (150 against 75).
        /// </summary>
        private View CreatePanelPregunta2()
        {
            var image = new SvgCachedImage
            {
                HeightRequest = 150,
                HorizontalOptions = LayoutOptions.Center
            };
            image.SetBinding(CachedImage.SourceProperty, "Imagen");

            var questionLabel = new Label
            {
                Margin = new Thickness(5, 50, 5, 50),
                FontSize = 20,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            questionLabel.SetBinding(Label.TextProperty, "NombrePregunta");

            var answers = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    CreateOpcionButton("SICommand", "SI"),
                    CreateOpcionButton("NOCommand", "NO")
                }
            };

            var panel = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { image, questionLabel, answers }
            };
            panel.SetBinding(VisualElement.IsVisibleProperty, "PanelPregunta2IsVisible");
            return panel;
        }

        /// <summary>
        /// The value is both the caption and the CommandParameter, so the command receives the
        /// literal "SI" or "NO". Changing the text also changes what the command gets.
        /// </summary>
        private static SfButton CreateOpcionButton(string command, string value)
        {
            var button = new SfButton
            {
                Margin = new Thickness(0),
                BackgroundColor = Color.White,
                BorderWidth = 2,
                CommandParameter = value,
                CornerRadius = new Thickness(5),
                FontSize = 16,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = value,
                WidthRequest = 150
            };
            // Outline look: the border and text both take SecundaryLightColor over a fixed white
            // background.
            button.SetDynamicResource(SfButton.BorderColorProperty, "SecundaryLightColor");
            button.SetBinding(SfButton.CommandProperty, command);
            button.SetDynamicResource(SfButton.TextColorProperty, "SecundaryLightColor");
            return button;
        }

        /// <summary>
        /// Result panel. The three message labels all show MensajeResultado and differ only in
        /// their visibility flag. PanelNegativo drives both the advice frame and the OK button, so
        /// they appear together.
        /// </summary>
        private View CreatePanelResultado()
        {
            var resultFrame = new Frame
            {
                Margin = new Thickness(10),
                CornerRadius = 25,
                HasShadow = false,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = new StackLayout
                {
                    Children =
                    {
                        CreateMensajeResultadoLabel("PanelPositivoCorona"),
                        CreateMensajeResultadoLabel("PanelPositivoPotencial"),
                        CreateMensajeResultadoLabel("PanelNegativo")
                    }
                }
            };
            resultFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "BackgroundLight");
            resultFrame.SetDynamicResource(Frame.BorderColorProperty, "SecundaryColor");

            var mensajeDosSpan = new Span();
            mensajeDosSpan.SetBinding(Span.TextProperty, "MensajeResultadoDos");

            // The URL passed to IrPaginaWebCommand is separate from the text shown in the span
            // below, so changing one does not change the other.
            var webTap = new TapGestureRecognizer { CommandParameter = "https://coronavirusecuador.com/" };
            webTap.SetBinding(TapGestureRecognizer.CommandProperty, "IrPaginaWebCommand");

            var webSpan = new Span
            {
                Text = "www.coronavirusecuador.com",
                TextColor = Color.Blue,
                TextDecorations = TextDecorations.Underline
            };
            // Only this span carries the tap, so the rest of the label's text is not a link.
            webSpan.GestureRecognizers.Add(webTap);

            var adviceLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 5),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        mensajeDosSpan,
                        webSpan,
                        new Span { Text = "; y por tu seguridad y la de los demás:" }
                    }
                }
            };

            var stayHomeLabel = new Label
            {
                FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "#QuedateEnCasa",
                TextColor = Color.Black
            };

            var negativeFrame = new Frame
            {
                Margin = new Thickness(10),
                CornerRadius = 25,
                HasShadow = false,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Content = new StackLayout { Children = { adviceLabel, stayHomeLabel } }
            };
            negativeFrame.SetDynamicResource(VisualElement.BackgroundColorProperty, "BackgroundLight");
            negativeFrame.SetDynamicResource(Frame.BorderColorProperty, "SecundaryColor");
            negativeFrame.SetBinding(VisualElement.IsVisibleProperty, "PanelNegativo");

            // Both action panels are built the same way and differ only in the visibility flag
            // they bind.
            var potentialPanel = CreateAccionesPanel("PanelPositivoPotencial");
            var coronaPanel = CreateAccionesPanel("PanelPositivoCorona");

            var okButton = CreateAccionButton("IrMenuPrincipalCommand", "OK", true);
            var okPanel = new StackLayout
            {
                Margin = new Thickness(0, 25, 0, 0),
                Children =
                {
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Vertical,
                        Children = { okButton }
                    }
                }
            };
            okPanel.SetBinding(VisualElement.IsVisibleProperty, "PanelNegativo");

            var panel = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Children = { resultFrame, negativeFrame, potentialPanel, coronaPanel, okPanel }
            };
            panel.SetBinding(VisualElement.IsVisibleProperty, "PanelResultado");
            return panel;
        }

        /// <summary>
        /// Each label gets its own Span bound to MensajeResultado. Its visibility comes from the
        /// given path, so one label per result kind can be shown.
        /// </summary>
        private static Label CreateMensajeResultadoLabel(string visibilityPath)
        {
            var span = new Span();
            span.SetBinding(Span.TextProperty, "MensajeResultado");

            var label = new Label
            {
                Margin = new Thickness(0, 5, 0, 5),
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = Color.Black,
                FormattedText = new FormattedString { Spans = { span } }
            };
            label.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            return label;
        }

        private static View CreateAccionesPanel(string visibilityPath)
        {
            var contactButton = CreateAccionButton("IrMenuPrincipalCommand", "Quiero ser contactado", false);
            contactButton.Margin = new Thickness(0, 15, 0, 0);

            // LlamarCommand gets no CommandParameter, so the number in the caption is not passed
            // to the command.
            var callButton = CreateAccionButton("LlamarCommand", "Llamar al 171", true);
            callButton.Margin = new Thickness(0, 15, 0, 0);

            var panel = new StackLayout
            {
                Children =
                {
                    new StackLayout
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Orientation = StackOrientation.Vertical,
                        Children = { contactButton, callButton }
                    }
                }
            };
            panel.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            return panel;
        }

        /// <summary>
        /// Every action button takes SecundaryLightColor as background. A highlighted button also
        /// gets a 2-wide border and white text, while a plain one keeps the SfButton default text
        /// color.
        /// </summary>
        private static SfButton CreateAccionButton(string command, string text, bool highlighted)
        {
            var button = new SfButton
            {
                CornerRadius = new Thickness(5),
                FontSize = 16,
                HeightRequest = 40,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = text,
                WidthRequest = 200
            };
            button.SetDynamicResource(SfButton.BackgroundColorProperty, "SecundaryLightColor");
            if (highlighted)
            {
                button.BorderWidth = 2;
                button.TextColor = Color.White;
            }
            button.SetBinding(SfButton.CommandProperty, command);
            return button;
        }
    }
}
