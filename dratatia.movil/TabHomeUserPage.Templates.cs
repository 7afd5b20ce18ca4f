/*
 * Builds the per-item views for the page's family-member lists. Each template yields a 150-wide
 * StackLayout with a 70-high SVG avatar above two bold, centered labels. These are bound to
 * ImagenRelacionFamiliar, RelacionFamiliar and NombreCompleto on the item's binding context. The
 * row variants differ only in their StyleId and in which size-change handler of the page they
 * subscribe. The nested template classes read the handler from their root field, so root must be
 * set before LoadDataTemplate runs.
 */
namespace dratatia.movil
{
    using System;

    using FFImageLoading.Forms;
    using FFImageLoading.Svg.Forms;
    using Xamarin.Forms;

    public partial class TabHomeUserPage : ContentPage
    {
        #region PlantillaPaciente
        /// <summary>
        /// The returned DataTemplate calls its factory once per displayed item, so every item gets
        /// its own StackLayout, image and labels and nothing is shared between items.
        /// </summary>
        private DataTemplate CrearPlantillaPaciente()
        {
            return new DataTemplate(() =>
            {
                var cuartaFila = new StackLayout
                {
                    StyleId = "CuartaFila",
                    Margin = new Thickness(5),
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 150
                };
                // Each created row subscribes CuartaFila_SizeChanged on this page, so the handler
                // receives the row as sender, and the row's delegate keeps a reference to the
                // page.
                cuartaFila.SizeChanged += CuartaFila_SizeChanged;

                var imgAvatar = new SvgCachedImage
                {
                    StyleId = "ImgAvatar",
                    HeightRequest = 70,
                    HorizontalOptions = LayoutOptions.Center
                };
                // The path is resolved against whatever BindingContext the item receives; a
                // context without that property leaves the image with no source instead of
                // throwing.
                imgAvatar.SetBinding(CachedImage.SourceProperty, "ImagenRelacionFamiliar");
                cuartaFila.Children.Add(imgAvatar);

                var lbRelacionFamiliar = new Label
                {
                    StyleId = "LbRelacionFamiliar",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                lbRelacionFamiliar.SetBinding(Label.TextProperty, "RelacionFamiliar");
                // A dynamic resource is looked up by key and followed afterwards, so replacing
                // "SecundaryColor" in the resources later recolors labels already on screen; the
                // key must match this spelling exactly.
                lbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
                cuartaFila.Children.Add(lbRelacionFamiliar);

                var lbNombreCompleto = new Label
                {
                    StyleId = "LbNombreCompleto",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                lbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");
                cuartaFila.Children.Add(lbNombreCompleto);

                return cuartaFila;
            });
        }
        #endregion

        private sealed partial class SegundaFilaTemplate
        {
            internal object[] parentValues;

            /// <summary>
            /// Page whose SegundaFila_SizeChanged is subscribed; if it is still null when
            /// LoadDataTemplate runs, building the delegate throws a NullReferenceException before
            /// any view is returned.
            /// </summary>
            internal TabHomeUserPage root;

            /// <summary>
            /// Produces the same avatar, relation and name column as CrearPlantillaPaciente, tagged
            /// "SegundaFila"; the object return type fits the Func&lt;object&gt; that a
            /// DataTemplate constructor accepts.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var fila = new StackLayout { StyleId = "SegundaFila" };
                var imgAvatar = new SvgCachedImage { StyleId = "ImgAvatar" };
                var lbRelacionFamiliar = new Label { StyleId = "LbRelacionFamiliar" };
                var lbNombreCompleto = new Label { StyleId = "LbNombreCompleto" };

                fila.Margin = new Thickness(5.0);
                // Wrapping the method in an explicit EventHandler behaves the same as adding the
                // method group, and it binds to this particular root instance.
                fila.SizeChanged += new EventHandler(root.SegundaFila_SizeChanged);
                fila.VerticalOptions = LayoutOptions.Start;
                fila.WidthRequest = 150.0;

                imgAvatar.HeightRequest = 70.0;
                imgAvatar.HorizontalOptions = LayoutOptions.Center;
                // A new Binding is created on each call, so no binding object is shared between
                // rows.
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

        private sealed class TerceraFilaTemplate
        {
            internal object[] parentValues;

            internal TabHomeUserPage root;

            public TerceraFilaTemplate()
            {
            }

            /// <summary>
            /// Identical layout and bindings to the second row, but tagged "TerceraFila" and
            /// reporting its size changes to TerceraFila_SizeChanged.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var fila = new StackLayout { StyleId = "TerceraFila" };
                var imgAvatar = new SvgCachedImage { StyleId = "ImgAvatar" };
                var lbRelacionFamiliar = new Label { StyleId = "LbRelacionFamiliar" };
                var lbNombreCompleto = new Label { StyleId = "LbNombreCompleto" };

                fila.Margin = new Thickness(5.0);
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

            /// <summary>
            /// Carries the same root and parentValues pair as the row templates, with both left
            /// null until assigned.
            /// </summary>
            public NextTemplate()
            {
            }
        }
    }
}
