namespace dratatia.movil
{
    using System;

    using FFImageLoading.Forms;
    using FFImageLoading.Svg.Forms;
    using Xamarin.Forms;

    public partial class TabHomeUserPage : ContentPage
    {
        private sealed partial class SegundaFilaTemplate
        {
            /// <summary>
            /// Builds one family-member card per call; each call returns a new StackLayout, so
            /// cards never share views. Children go in image, relationship, name order, which is
            /// the top-to-bottom order on screen.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var fila = new StackLayout { StyleId = "SegundaFila" };
                var imgAvatar = new SvgCachedImage { StyleId = "ImgAvatar" };
                var lbRelacionFamiliar = new Label { StyleId = "LbRelacionFamiliar" };
                var lbNombreCompleto = new Label { StyleId = "LbNombreCompleto" };

                fila.Margin = new Thickness(5.0);
                // Every card subscribes the page's handler, so the page gets a SizeChanged event
                // for each card. The handler then runs once per card and once more each time that
                // card is resized.
                fila.SizeChanged += new EventHandler(root.SegundaFila_SizeChanged);
                fila.VerticalOptions = LayoutOptions.Start;
                // The fixed 150 width, plus the 5 margin on each side, makes each card take 160
                // across.
                fila.WidthRequest = 150.0;

                imgAvatar.HeightRequest = 70.0;
                imgAvatar.HorizontalOptions = LayoutOptions.Center;
                // The avatar, relationship and name are bound by property name to the item's
                // binding context, so renaming those properties leaves the card empty without any
                // error.
                imgAvatar.SetBinding(CachedImage.SourceProperty, new Binding("ImagenRelacionFamiliar"));
                fila.Children.Add(imgAvatar);

                lbRelacionFamiliar.FontAttributes = FontAttributes.Bold;
                lbRelacionFamiliar.HorizontalTextAlignment = TextAlignment.Center;
                lbRelacionFamiliar.SetBinding(Label.TextProperty, new Binding("RelacionFamiliar"));
                // A dynamic resource, so the accent colour follows later changes to
                // "SecundaryColor" and the key must match that spelling.
                lbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
                fila.Children.Add(lbRelacionFamiliar);

                lbNombreCompleto.FontAttributes = FontAttributes.Bold;
                lbNombreCompleto.HorizontalTextAlignment = TextAlignment.Center;
                lbNombreCompleto.SetBinding(Label.TextProperty, new Binding("NombreCompleto"));
                fila.Children.Add(lbNombreCompleto);

                return fila;
            }
        }

        private sealed class TerceraFilaTemplate
        {
            internal object[] parentValues;

            internal TabHomeUserPage root;

            public TerceraFilaTemplate()
            {
            }

            /// <summary>
            /// Builds the same card as SegundaFilaTemplate except for the StyleId and the handler.
            /// A layout change made to one must be copied to the other.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var fila = new StackLayout { StyleId = "TerceraFila" };
                var imgAvatar = new SvgCachedImage { StyleId = "ImgAvatar" };
                var lbRelacionFamiliar = new Label { StyleId = "LbRelacionFamiliar" };
                var lbNombreCompleto = new Label { StyleId = "LbNombreCompleto" };

                fila.Margin = new Thickness(5.0);
                // This uses root, so root must be assigned before the template is loaded.
                fila.SizeChanged += new EventHandler(root.TerceraFila_SizeChanged);
                fila.VerticalOptions = LayoutOptions.Start;
                fila.WidthRequest = 150.0;

                imgAvatar.HeightRequest = 70.0;
                imgAvatar.HorizontalOptions = LayoutOptions.Center;
                imgAvatar.SetBinding(CachedImage.SourceProperty, new Binding("ImagenRelacionFamiliar"));
                fila.Children.Add(imgAvatar);

                lbRelacionFamiliar.FontAttributes = FontAttributes.Bold;
                lbRelacionFamiliar.HorizontalTextAlignment = TextAlignment.Center;
                lbRelacionFamiliar.SetBinding(Label.TextProperty, new Binding("RelacionFamiliar"));
                lbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
                fila.Children.Add(lbRelacionFamiliar);

                lbNombreCompleto.FontAttributes = FontAttributes.Bold;
                lbNombreCompleto.HorizontalTextAlignment = TextAlignment.Center;
                lbNombreCompleto.SetBinding(Label.TextProperty, new Binding("NombreCompleto"));
                fila.Children.Add(lbNombreCompleto);

                return fila;
            }
        }

        private sealed partial class NextTemplate
        {
            internal object[] parentValues;

            internal TabHomeUserPage root;

            public NextTemplate()
            {
            }
        }
    }
}
