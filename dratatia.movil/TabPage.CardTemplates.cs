/*
 * Builds, in code, the card layouts for three rows of a tab page. Each is a fixed-width vertical
 * stack with an SVG-capable cached avatar and bold centered labels, all bound to properties of
 * whatever BindingContext the returned view later gets. Each builder gives its stack a private
 * NameScope holding the stack and its children, so those children can be found by name. Each
 * builder also hooks a row-specific SizeChanged handler on the page. The three rows differ only in
 * the relationship label, which row zero lacks, and in avatar height, which is 90 on the first two
 * rows and 70 on the second row.
 */
using Autofac;
using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using dratatia.movil.Converters;
using dratatia.movil.Helpers;
using dratatia.movil.Services;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class TabPage : ContentPage
    {
        /// <summary>
        /// Builds the row-zero card: an avatar over a name label, with no relationship label. A new
        /// instance is built on every call, so callers can create one card per item.
        /// </summary>
        private View LoadFilaCeroTemplate()
        {
            var filaCero = new StackLayout
            {
                StyleId = "FilaCero",
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 150
            };
            var imgAvatar = new SvgCachedImage
            {
                StyleId = "ImgAvatar",
                HeightRequest = 90,
                HorizontalOptions = LayoutOptions.Center
            };
            var lbNombreCompleto = new Label
            {
                StyleId = "LbNombreCompleto",
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };

            // A fresh scope per call lets each card reuse the same child names, such as ImgAvatar,
            // without clashing with other cards. Lookups by name start from the card's own scope.
            var nameScope = new NameScope();
            NameScope.SetNameScope(filaCero, nameScope);
            ((INameScope)nameScope).RegisterName("FilaCero", filaCero);
            ((INameScope)nameScope).RegisterName("ImgAvatar", imgAvatar);
            ((INameScope)nameScope).RegisterName("LbNombreCompleto", lbNombreCompleto);

            // Subscribed before the card is laid out, so the handler sees the first size pass as
            // well as later ones.
            filaCero.SizeChanged += FilaCero_SizeChanged;

            // No source is set here, so the avatar stays empty until the bound
            // ImagenRelacionFamiliar property provides one.
            imgAvatar.SetBinding(CachedImage.SourceProperty, "ImagenRelacionFamiliar");
            filaCero.Children.Add(imgAvatar);

            // Children are added in order, so the name label always renders below the avatar.
            lbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");
            filaCero.Children.Add(lbNombreCompleto);

            return filaCero;
        }

        /// <summary>
        /// Builds the first-row card: an avatar, then a relationship label, then a name label. It
        /// registers four names in its scope, one more than row zero.
        /// </summary>
        private View LoadPrimeraFilaTemplate()
        {
            var primeraFila = new StackLayout
            {
                StyleId = "PrimeraFila",
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 150
            };
            var imgAvatar = new SvgCachedImage
            {
                StyleId = "ImgAvatar",
                HeightRequest = 90,
                HorizontalOptions = LayoutOptions.Center
            };
            var lbRelacionFamiliar = new Label
            {
                StyleId = "LbRelacionFamiliar",
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var lbNombreCompleto = new Label
            {
                StyleId = "LbNombreCompleto",
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };

            var nameScope = new NameScope();
            NameScope.SetNameScope(primeraFila, nameScope);
            ((INameScope)nameScope).RegisterName("PrimeraFila", primeraFila);
            ((INameScope)nameScope).RegisterName("ImgAvatar", imgAvatar);
            ((INameScope)nameScope).RegisterName("LbRelacionFamiliar", lbRelacionFamiliar);
            ((INameScope)nameScope).RegisterName("LbNombreCompleto", lbNombreCompleto);

            primeraFila.SizeChanged += PrimeraFila_SizeChanged;

            imgAvatar.SetBinding(CachedImage.SourceProperty, "ImagenRelacionFamiliar");
            primeraFila.Children.Add(imgAvatar);

            lbRelacionFamiliar.SetBinding(Label.TextProperty, "RelacionFamiliar");
            // A dynamic resource, unlike a fixed color, makes the label's color follow the
            // SecundaryColor resource entry if that entry is replaced while the card is shown.
            lbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
            primeraFila.Children.Add(lbRelacionFamiliar);

            lbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");
            primeraFila.Children.Add(lbNombreCompleto);

            return primeraFila;
        }

        /// <summary>
        /// Builds the second-row card with the same structure and bindings as the first row. Only
        /// the avatar height, the StyleId and registered name of the stack, and the SizeChanged
        /// handler differ.
        /// </summary>
        private View LoadSegundaFilaTemplate()
        {
            var segundaFila = new StackLayout
            {
                StyleId = "SegundaFila",
                Margin = new Thickness(5),
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 150
            };
            // The avatar is 70 high rather than the 90 used by the other two rows. The stack width
            // stays at 150, so only the vertical space shrinks.
            var imgAvatar = new SvgCachedImage
            {
                StyleId = "ImgAvatar",
                HeightRequest = 70,
                HorizontalOptions = LayoutOptions.Center
            };
            var lbRelacionFamiliar = new Label
            {
                StyleId = "LbRelacionFamiliar",
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };
            var lbNombreCompleto = new Label
            {
                StyleId = "LbNombreCompleto",
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Center
            };

            var nameScope = new NameScope();
            NameScope.SetNameScope(segundaFila, nameScope);
            ((INameScope)nameScope).RegisterName("SegundaFila", segundaFila);
            ((INameScope)nameScope).RegisterName("ImgAvatar", imgAvatar);
            ((INameScope)nameScope).RegisterName("LbRelacionFamiliar", lbRelacionFamiliar);
            ((INameScope)nameScope).RegisterName("LbNombreCompleto", lbNombreCompleto);

            // This card gets its own handler, separate from those of the other rows, so size
            // changes on second-row cards can be handled apart from them.
            segundaFila.SizeChanged += SegundaFila_SizeChanged;

            imgAvatar.SetBinding(CachedImage.SourceProperty, "ImagenRelacionFamiliar");
            segundaFila.Children.Add(imgAvatar);

            lbRelacionFamiliar.SetBinding(Label.TextProperty, "RelacionFamiliar");
            lbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
            segundaFila.Children.Add(lbRelacionFamiliar);

            // The name label is added last, below the relationship label, matching the order used
            // on the first row.
            lbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");
            segundaFila.Children.Add(lbNombreCompleto);

            return segundaFila;
        }
    }
}
