/*
 * Builds the data templates that a TabPage uses to show bound items: a background template and a
 * card template for its third and fourth rows. The background template wraps an SVG image bound to
 * BackgroundImage in a margined StackLayout. Both row templates come from CrearFilaTemplate and
 * differ only in the card's name and the size-changed handler attached to it. Each card stacks an
 * avatar, a relationship label and a full-name label bound to the item, and registers them in its
 * own name scope so that handler can look them up.
 */
using FFImageLoading.Svg.Forms;
using dratatia.movil.Behaviors;
using dratatia.movil.Converters;
using dratatia.movil.ViewModels;
using dratatia.movil.ViewModels.Base;
using Rg.Plugins.Popup.Services;
using Syncfusion.XForms.Buttons;
using System;
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class TabPage : ContentPage
    {
        private DataTemplate CrearFondoTemplate()
        {
            // The factory lambda runs once per displayed item, so each item gets its own view tree
            // and the binding path resolves against that item's BindingContext.
            return new DataTemplate(() =>
            {
                var imagenFondo = new SvgCachedImage();
                imagenFondo.SetBinding(SvgCachedImage.SourceProperty, "BackgroundImage");

                var contenedor = new StackLayout
                {
                    Margin = new Thickness(10d)
                };
                contenedor.Children.Add(imagenFondo);
                return contenedor;
            });
        }

        private DataTemplate CrearCuartaFilaTemplate()
        {
            return CrearFilaTemplate("CuartaFila", CuartaFila_SizeChanged);
        }

        private DataTemplate CrearTerceraFilaTemplate()
        {
            return CrearFilaTemplate("TerceraFila", TerceraFila_SizeChanged);
        }

        /// <summary>
        /// nombreFila is used both as the card's StyleId and as its registered name, and
        /// tamanoCambiado is subscribed on each card this template creates.
        /// </summary>
        private DataTemplate CrearFilaTemplate(string nombreFila, EventHandler tamanoCambiado)
        {
            return new DataTemplate(() =>
            {
                var fila = new StackLayout
                {
                    StyleId = nombreFila,
                    Margin = new Thickness(5d),
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 150d
                };
                // VisualElement raises SizeChanged with the card itself as sender, which lets one
                // shared handler tell the cards apart.
                fila.SizeChanged += tamanoCambiado;

                var imgAvatar = new SvgCachedImage
                {
                    StyleId = "ImgAvatar",
                    HeightRequest = 70d,
                    HorizontalOptions = LayoutOptions.Center
                };
                imgAvatar.SetBinding(SvgCachedImage.SourceProperty, "ImagenRelacionFamiliar");
                fila.Children.Add(imgAvatar);

                var lbRelacionFamiliar = new Label
                {
                    StyleId = "LbRelacionFamiliar",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                lbRelacionFamiliar.SetBinding(Label.TextProperty, "RelacionFamiliar");
                // A dynamic resource re-reads the "SecundaryColor" key when the resource changes,
                // unlike the name label, which keeps its default color.
                lbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
                fila.Children.Add(lbRelacionFamiliar);

                var lbNombreCompleto = new Label
                {
                    StyleId = "LbNombreCompleto",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                lbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");
                fila.Children.Add(lbNombreCompleto);

                // Each card gets its own name scope, as the other rows' cards do, so the size
                // handler's FindByName finds this card's avatar and labels.
                var nameScope = new NameScope();
                NameScope.SetNameScope(fila, nameScope);
                ((INameScope)nameScope).RegisterName(nombreFila, fila);
                ((INameScope)nameScope).RegisterName("ImgAvatar", imgAvatar);
                ((INameScope)nameScope).RegisterName("LbRelacionFamiliar", lbRelacionFamiliar);
                ((INameScope)nameScope).RegisterName("LbNombreCompleto", lbNombreCompleto);

                // The card goes back with its name scope already attached, so lookups by name work
                // as soon as it is laid out.
                return fila;
            });
        }
    }
}
