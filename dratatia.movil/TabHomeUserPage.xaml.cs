/*
 * Builds a home tab of horizontal card rows and sizes each row from its cards' measured sizes as
 * they lay out. The constructor gives each row a DataTemplate. Cards get their data only through
 * bindings to ImagenRelacionFamiliar, RelacionFamiliar and NombreCompleto on each item. The page
 * also uses MessagingCenter: it sends start and stop messages for a long-running task, shows
 * incoming tick and cancel messages in the ticket label, and, while visible, turns an edited map
 * location into the profile address. The resize handlers and the message handlers write into the
 * named views that InitializeComponent creates.
 */
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabHomeUserPage : ContentPage
    {
        public TabHomeUserPage()
        {
            // This must run first, because every list view and container touched below is only
            // created by InitializeComponent.
            InitializeComponent();

            // Notification tile template. LstFilaCero receives TemplateFilaCero further down, so
            // this template is replaced before the page is shown.
            Xamarin.Forms.DataTemplate TemplateNotificacion = new DataTemplate(() =>
            {
                DashboardAppNotificationItemTemplate appNotification = new DashboardAppNotificationItemTemplate();
                appNotification.HeightRequest = 145;
                appNotification.WidthRequest = 145;
                return appNotification;
            });
            LstFilaCero.ItemTemplate = TemplateNotificacion;



            // One DataTemplate can serve several rows, because its factory builds a new item view
            // for each item rather than sharing one.
            Xamarin.Forms.DataTemplate TemplateDashboard = new DataTemplate(() =>
            {

                DashboardVariantItemTemplate dashboardItem = new DashboardVariantItemTemplate();
                dashboardItem.BackgroundColor = Color.Transparent;
                dashboardItem.HeightRequest = 145;
                // A dynamic resource keeps the text color in step with the DashboardTextColor
                // resource if it is replaced at run time; a one-time lookup would not.
                dashboardItem.SetDynamicResource(DashboardItemTemplateBase.TextColorProperty, "DashboardTextColor");
                dashboardItem.WidthRequest = 145;
                dashboardItem.ShowBackgroundColor = false;
                dashboardItem.ShowBackgroundImage = true;
                dashboardItem.ShowiconColoredCircleBackground = false;


                return dashboardItem;
            });

            // LstPrimeraFila's template is replaced by TemplateFilaPrimero further down, so only
            // the second and third rows keep this dashboard template.
            LstPrimeraFila.ItemTemplate = TemplateDashboard;
            LstSegundaFila.ItemTemplate = TemplateDashboard;
            LstTerceraFila.ItemTemplate = TemplateDashboard;

            Xamarin.Forms.DataTemplate TemplateFilaCero = new DataTemplate(() =>
            {
                // Each call of this factory builds a new card, so every item gets its own avatar,
                // name label and SizeChanged subscription.
                FFImageLoading.Svg.Forms.SvgCachedImage ImgAvatar = new FFImageLoading.Svg.Forms.SvgCachedImage()
                {
                    HeightRequest = 90,
                    HorizontalOptions = LayoutOptions.Center
                };
                ImgAvatar.SetBinding(CachedImage.SourceProperty, "ImagenRelacionFamiliar");

                Label LbNombreCompleto = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                LbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");

                Xamarin.Forms.StackLayout FilaCero = new StackLayout
                {
                    Margin = new Thickness(5),
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 150,
                    Children = {
                        ImgAvatar,
                        LbNombreCompleto
                    }
                };
                // Every card in the row reports to the same handler, so the last card to change
                // size sets the row's height and width.
                FilaCero.SizeChanged += FilaCero_SizeChanged;
                return FilaCero;
            });
            LstFilaCero.ItemTemplate = TemplateFilaCero;


            // This card is the row-zero card with a relationship label placed between the avatar
            // and the name.
            Xamarin.Forms.DataTemplate TemplateFilaPrimero = new DataTemplate(() =>
            {
                FFImageLoading.Svg.Forms.SvgCachedImage ImgAvatar = new FFImageLoading.Svg.Forms.SvgCachedImage()
                {
                    HeightRequest = 90,
                    HorizontalOptions = LayoutOptions.Center
                };
                ImgAvatar.SetBinding(CachedImage.SourceProperty, "ImagenRelacionFamiliar");

                Label LbRelacionFamiliar = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                LbRelacionFamiliar.SetBinding(Label.TextProperty, "RelacionFamiliar");
                // The relationship line takes its color from the SecundaryColor resource, so it
                // stands apart from the plain name label below it.
                LbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");

                Label LbNombreCompleto = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                LbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");

                Xamarin.Forms.StackLayout PrimeraFila = new StackLayout
                {
                    Margin = new Thickness(5),
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 150,
                    Children = {
                        ImgAvatar,
                        LbRelacionFamiliar,
                        LbNombreCompleto
                    }
                };
                // As in row zero, each card's resize rewrites ContenedorPrimeraFila's height and
                // LstPrimeraFila's width.
                PrimeraFila.SizeChanged += PrimeraFila_SizeChanged;
                return PrimeraFila;
            });
            LstPrimeraFila.ItemTemplate = TemplateFilaPrimero;

            LstCuartaFila.ItemTemplate = CrearPlantillaPaciente();
            // These subscriptions are made once for each page instance, unlike the address
            // subscription, which follows OnAppearing and OnDisappearing.
            HandleReceivedMessages();
        }

        void HandleReceivedMessages()
        {
            // The message name is nameof(TickedMessage), the string "TickedMessage", so senders
            // must publish under exactly that name.
            MessagingCenter.Subscribe<TickedMessage>(this, nameof(TickedMessage), message =>
            {
                // A message can arrive off the UI thread, and the label may only be changed on the
                // main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    ticket.Text = message.Message;
                });
            });
            MessagingCenter.Subscribe<CancelledMessage>(this, nameof(CancelledMessage), message =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // A cancel replaces the last tick text with the fixed word, so the label shows
                    // whichever message came last.
                    ticket.Text = "Cancelled";
                });
            });
        }

        /// <summary>
        /// The row height is the card's parts plus margins, and the list width is the card width
        /// times the card count. For example, avatar 90, name 20, margin 5+5 plus 10 gives a height
        /// of 130; width 150 × 1 + 5 + 5 gives 160.
        /// </summary>
        private void FilaCero_SizeChanged(object sender, EventArgs e)
        {
            // This multiplier is the number of cards the row's width is sized for; this row holds
            // one.
            int cantidadMiembros = 1;
            StackLayout tarjetaMiembro = (StackLayout)sender;
            SvgCachedImage svgCachedImage = (SvgCachedImage)tarjetaMiembro.FindByName("ImgAvatar");
            double alturaImagenAvatar = svgCachedImage.Height;
            Label nombreLabel = (Label)tarjetaMiembro.FindByName("LbNombreCompleto");
            double alturaNombreLabel = nombreLabel.Height;

            // The fixed 10 adds extra room on top of the card's own top and bottom margins.
            double margenTotal = tarjetaMiembro.Margin.Top + tarjetaMiembro.Margin.Bottom + 10;

            double alturaTotal = alturaImagenAvatar + alturaNombreLabel + margenTotal;
            // Only one horizontal margin pair is added, whatever the card count.
            double anchoTotal = tarjetaMiembro.Width * cantidadMiembros + tarjetaMiembro.Margin.Left + tarjetaMiembro.Margin.Right;

            ContenedorFilaCero.HeightRequest = alturaTotal;
            LstFilaCero.WidthRequest = anchoTotal;
        }

        /// <summary>
        /// Same as row zero, but the relationship label's height is added too. For example, 90 + 20
        /// + 20 + 20 gives a height of 150.
        /// </summary>
        private void PrimeraFila_SizeChanged(object sender, EventArgs e)
        {
            int cantidadMiembros = 1;
            StackLayout tarjetaMiembro = (StackLayout)sender;
            SvgCachedImage svgCachedImage = (SvgCachedImage)tarjetaMiembro.FindByName("ImgAvatar");
            double alturaImagenAvatar = svgCachedImage.Height;
            Label relacionLabel = (Label)tarjetaMiembro.FindByName("LbRelacionFamiliar");
            double alturaRelacionLabel = relacionLabel.Height;

            Label nombreLabel = (Label)tarjetaMiembro.FindByName("LbNombreCompleto");
            double alturaNombreLabel = nombreLabel.Height;

            double margenTotal = tarjetaMiembro.Margin.Top + tarjetaMiembro.Margin.Bottom + 10;

            double alturaTotal = alturaImagenAvatar + alturaRelacionLabel + alturaNombreLabel + margenTotal;
            double anchoTotal = tarjetaMiembro.Width * cantidadMiembros + tarjetaMiembro.Margin.Left + tarjetaMiembro.Margin.Right;

            ContenedorPrimeraFila.HeightRequest = alturaTotal;
            LstPrimeraFila.WidthRequest = anchoTotal;
        }

        /// <summary>
        /// Sized for two cards side by side. For example, a width of 150 gives 150 × 2 + 5 + 5 =
        /// 310.
        /// </summary>
        private void SegundaFila_SizeChanged(object sender, EventArgs e)
        {
            int cantidadMiembros = 2;
            StackLayout tarjetaMiembro = (StackLayout)sender;
            SvgCachedImage svgCachedImage = (SvgCachedImage)tarjetaMiembro.FindByName("ImgAvatar");
            double alturaImagenAvatar = svgCachedImage.Height;
            Label relacionLabel = (Label)tarjetaMiembro.FindByName("LbRelacionFamiliar");
            double alturaRelacionLabel = relacionLabel.Height;

            Label nombreLabel = (Label)tarjetaMiembro.FindByName("LbNombreCompleto");
            double alturaNombreLabel = nombreLabel.Height;

            double margenTotal = tarjetaMiembro.Margin.Top + tarjetaMiembro.Margin.Bottom + 10;

            double alturaTotal = alturaImagenAvatar + alturaRelacionLabel + alturaNombreLabel + margenTotal;
            double anchoTotal = tarjetaMiembro.Width * cantidadMiembros + tarjetaMiembro.Margin.Left + tarjetaMiembro.Margin.Right;

            ContenedorSegundaFila.HeightRequest = alturaTotal;
            LstSegundaFila.WidthRequest = anchoTotal;
        }

        /// <summary>
        /// Same formula as the second row, two cards wide, but it writes to the third row's
        /// container and list.
        /// </summary>
        private void TerceraFila_SizeChanged(object sender, EventArgs e)
        {
            int cantidadMiembros = 2;
            StackLayout tarjetaMiembro = (StackLayout)sender;
            SvgCachedImage svgCachedImage = (SvgCachedImage)tarjetaMiembro.FindByName("ImgAvatar");
            double alturaImagenAvatar = svgCachedImage.Height;
            Label relacionLabel = (Label)tarjetaMiembro.FindByName("LbRelacionFamiliar");
            double alturaRelacionLabel = relacionLabel.Height;

            Label nombreLabel = (Label)tarjetaMiembro.FindByName("LbNombreCompleto");
            double alturaNombreLabel = nombreLabel.Height;

            double margenTotal = tarjetaMiembro.Margin.Top + tarjetaMiembro.Margin.Bottom + 10;

            double alturaTotal = alturaImagenAvatar + alturaRelacionLabel + alturaNombreLabel + margenTotal;
            double anchoTotal = tarjetaMiembro.Width * cantidadMiembros + tarjetaMiembro.Margin.Left + tarjetaMiembro.Margin.Right;

            ContenedorTerceraFila.HeightRequest = alturaTotal;
            LstTerceraFila.WidthRequest = anchoTotal;
        }

        /// <summary>
        /// Sized for three cards. For example, a width of 150 gives 150 × 3 + 10 = 460; the height
        /// is summed as in the other rows.
        /// </summary>
        private void CuartaFila_SizeChanged(object sender, EventArgs e)
        {
            int cantidadMiembros = 3;
            StackLayout tarjetaMiembro = (StackLayout)sender;
            SvgCachedImage svgCachedImage = (SvgCachedImage)tarjetaMiembro.FindByName("ImgAvatar");
            double alturaImagenAvatar = svgCachedImage.Height;
            Label relacionLabel = (Label)tarjetaMiembro.FindByName("LbRelacionFamiliar");
            double alturaRelacionLabel = relacionLabel.Height;

            Label nombreLabel = (Label)tarjetaMiembro.FindByName("LbNombreCompleto");
            double alturaNombreLabel = nombreLabel.Height;

            double margenTotal = tarjetaMiembro.Margin.Top + tarjetaMiembro.Margin.Bottom + 10;

            double alturaTotal = alturaImagenAvatar + alturaRelacionLabel + alturaNombreLabel + margenTotal;
            double anchoTotal = tarjetaMiembro.Width * cantidadMiembros + tarjetaMiembro.Margin.Left + tarjetaMiembro.Margin.Right;

            ContenedorCuartaFila.HeightRequest = alturaTotal;
            LstCuartaFila.WidthRequest = anchoTotal;
        }

        void Aceptar_Clicked(System.Object sender, System.EventArgs e)
        {
            // The message name string must match the name the subscriber listens on, or the start
            // request is dropped.
            MessagingCenter.Send(new StartLongRunningTaskMessage(), "StartLongRunningTaskMessage");
        }

        void Detener_Clicked(System.Object sender, System.EventArgs e)
        {
            // Same pairing rule as the start message: the name must match the subscriber's name
            // exactly.
            MessagingCenter.Send(new StopLongRunningTaskMessage(), "StopLongRunningTaskMessage");
        }

        /// <summary>
        /// Abre el mapa de edición; la ubicación elegida llega con el mensaje "DireccionEditada"
        /// </summary>
        private async void EditarDireccion_Clicked(object sender, EventArgs e)
        {
            await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(new Controls.Popups.DialogMapEdit());
        }

        /// <summary>
        /// Al elegir la ubicación en el mapa, la dirección del perfil pasa a ser la calle de esas
        /// coordenadas (CoordenadasUsuarioEdicion, con la cultura del dispositivo)
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Subscribing here and unsubscribing in OnDisappearing keeps the handler active only
            // while the page is on screen.
            MessagingCenter.Subscribe<String, bool>("DireccionEditada", "DireccionEditada", async (sender, editada) =>
            {
                // The setting is expected to hold two numbers separated by ';'. A value without
                // ';' makes coordenadas[1] throw IndexOutOfRangeException.
                var coordenadas = AppSettings.CoordenadasUsuarioEdicion.Split(';');
                // The first part and the second part are passed in that order. A part that does
                // not parse throws FormatException inside this async handler.
                var detalle = await Helpers.UtilCrossPlataform.ReverseGeoCoding(double.Parse(coordenadas[0]), double.Parse(coordenadas[1]));
                // The current address is kept if the binding context is another type or if the
                // lookup returns no street.
                if (BindingContext is ViewModels.Navigation.TabHomeUserViewModel vm && !string.IsNullOrEmpty(detalle.Direccion))
                    vm.Direccion = detalle.Direccion;
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The type arguments and message name must match the Subscribe call exactly, or the
            // handler stays registered.
            MessagingCenter.Unsubscribe<String, bool>("DireccionEditada", "DireccionEditada");
        }
    }
}
