using FFImageLoading.Forms;
using Microcharts;
using dratatia.movil.Helper;
using dratatia.movil.Helper.Constants;
using dratatia.movil.ViewModels.Navigation.Tabs;
using Rg.Plugins.Popup.Services;
using Syncfusion.ListView.XForms;
using Xamanimation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabHomeUserPage : ContentPage
    {

        #region Constructores
        /// <summary>
        /// Builds the item templates for the home lists in code. Templates are assigned in order,
        /// so a later assignment to the same list replaces an earlier one.
        /// </summary>
        public TabHomeUserPage()
        {
            // Must run first, because the named lists referenced below are only set once the XAML
            // has loaded.
            InitializeComponent();

            // Notification tile template. LstFilaCero receives TemplateFilaCero2 further down, so
            // this template is replaced before the page is shown.
            Xamarin.Forms.DataTemplate TemplateFilaCero = new DataTemplate(() =>
            {
                DashboardAppNotificationItemTemplate appNotification = new DashboardAppNotificationItemTemplate();
                appNotification.HeightRequest = 145;
                appNotification.WidthRequest = 145;
                return appNotification;
            });
            LstFilaCero.ItemTemplate = TemplateFilaCero;



            Xamarin.Forms.DataTemplate TemplateFilaUno = new DataTemplate(() =>
            {

                DashboardVariantItemTemplate dashboardItem = new DashboardVariantItemTemplate();
                dashboardItem.BackgroundColor = Color.Transparent;
                dashboardItem.HeightRequest = 145;
                // A dynamic resource rather than a fixed colour, so the tile text follows the
                // theme when "DashboardTextColor" changes.
                dashboardItem.SetDynamicResource(DashboardItemTemplateBase.TextColorProperty, "DashboardTextColor");
                dashboardItem.WidthRequest = 145;
                dashboardItem.ShowBackgroundColor = false;
                dashboardItem.ShowBackgroundImage = true;
                dashboardItem.ShowiconColoredCircleBackground = false;


                return dashboardItem;
            });

            // The same template instance serves three lists. LstPrimeraFila is reassigned to
            // TemplateFilaPrimero below, so only the second and third lists keep this one.
            LstPrimeraFila.ItemTemplate = TemplateFilaUno;
            LstSegundaFila.ItemTemplate = TemplateFilaUno;
            LstTerceraFila.ItemTemplate = TemplateFilaUno;

            Xamarin.Forms.DataTemplate TemplateFilaCero2 = new DataTemplate(() =>
            {
                // Avatar height is fixed at 90 while its width follows the 150-wide card, centred.
                FFImageLoading.Svg.Forms.SvgCachedImage ImgAvatar = new FFImageLoading.Svg.Forms.SvgCachedImage()
                {
                    HeightRequest = 90,
                    HorizontalOptions = LayoutOptions.Center
                };
                // Bindings use property names as strings, so renaming ImagenRelacionFamiliar or
                // NombreCompleto in the item model silently empties the card.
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
                // Each created card subscribes to its own size changes so the handler can resize
                // it after layout.
                FilaCero.SizeChanged += FilaCero_SizeChanged;
                return FilaCero;
            });
            LstFilaCero.ItemTemplate = TemplateFilaCero2;


            // Member card with relation above the name. This template is the one that stays on
            // LstPrimeraFila.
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
                // Relation text takes its colour from the "SecundaryColor" theme key, spelled as
                // the resource is named.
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
                PrimeraFila.SizeChanged += PrimeraFila_SizeChanged;
                return PrimeraFila;
            });
            LstPrimeraFila.ItemTemplate = TemplateFilaPrimero;


        }
        #endregion
    }
}
