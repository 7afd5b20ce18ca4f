/*
 * Builds the item templates a page uses to show days and hour slots, each exposed as a
 * DataTemplate property whose factory creates a fresh Frame-wrapped view for every item it
 * renders. The day template stacks three labels bound to MesTexto, DiaNumero and DiaTexto, and the
 * hour templates show a single label bound to HoraFormato. The selected-hour variant differs from
 * the plain hour templates only in white text and a background taken from a dynamic resource.
 * Bindings are string paths resolved against each item's BindingContext, so the templates hold no
 * state of their own.
 */
using dratatia.movil.Models;
using dratatia.movil.ViewModels;
using dratatia.movil.Views.Cita.Templates;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    public partial class CitaEspecialPage : ContentPage
    {
        /// <summary>
        /// Template Dias
        /// </summary>
        public DataTemplate MenuDias
        {
            // Each read of the property constructs a new DataTemplate, so callers that compare
            // template instances will never see the same object twice.
            get
            {
                // The factory runs once per rendered item and must return a new view tree each
                // time; the labels cannot be shared between items.
                return new DataTemplate(() => {
                    Frame FrameDias;
                    StackLayout Contenedor;
                    Label MesTexto;
                    Label DiaNumero;
                    Label DiaTexto;

                    MesTexto = new Label
                    {
                        HorizontalOptions = LayoutOptions.Center,
                    };
                    // A mistyped or missing property name does not throw in Xamarin.Forms
                    // bindings; the label simply stays empty.
                    MesTexto.SetBinding(Label.TextProperty, "MesTexto");

                    DiaNumero = new Label
                    {
                        FontSize = Device.GetNamedSize(NamedSize.Title, typeof(Label)),
                        FontAttributes = FontAttributes.Bold,
                        HorizontalOptions = LayoutOptions.Center,
                    };
                    // DiaNumero is the emphasized element, using the platform's Title named size,
                    // so its actual point size differs between platforms.
                    DiaNumero.SetBinding(Label.TextProperty, "DiaNumero");

                    DiaTexto = new Label
                    {
                        HorizontalOptions = LayoutOptions.Center,
                    };
                    DiaTexto.SetBinding(Label.TextProperty, "DiaTexto");

                    // Vertical order is month, day number, then day text, following the Children
                    // list order.
                    Contenedor = new StackLayout
                    {
                        Orientation = StackOrientation.Vertical,
                        Children =
                            {
                                MesTexto,
                                DiaNumero,
                                DiaTexto,
                            }
                    };

                    // CornerRadius 0 and a white border give square tiles separated visually by
                    // the 2-unit margin on each side.
                    FrameDias = new Frame
                    {
                        Margin = 2,
                        Padding = new Thickness(25, 25, 25, 25),
                        BackgroundColor = Color.FromHex("DADADA"),
                        BorderColor = Color.White,
                        CornerRadius = 0,
                        HasShadow = false,
                        HorizontalOptions = LayoutOptions.Center,

                        Content = Contenedor
                    };

                    return FrameDias;
                });
            }
        }

        /// <summary>
        /// Template de Horas de Mañana
        /// </summary>
        public DataTemplate MenuHorariosMat
        {
            // This template and MenuHorariosVer build the same layout, so a style change meant for
            // both must be made in both getters.
            get
            {
                return new DataTemplate(() =>
                {
                    Frame FrameHoraMat;
                    Label HoraFormato;

                    HoraFormato = new Label
                    {
                        TextColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                    };
                    // Only HoraFormato is displayed, so the item's other fields have no effect on
                    // this view.
                    HoraFormato.SetBinding(Label.TextProperty, "HoraFormato");

                    FrameHoraMat = new Frame
                    {
                        Margin = 2,
                        Padding = new Thickness(15, 5, 15, 5),
                        BackgroundColor = Color.FromHex("DADADA"),
                        BorderColor = Color.Transparent,
                        CornerRadius = 5,
                        HasShadow = false,
                        HorizontalOptions = LayoutOptions.Center,
                        Content = HoraFormato
                    };

                    return FrameHoraMat;
                });
            }
        }

        /// <summary>
        /// Template de Horas de Mañana seleccionado
        /// </summary>
        public DataTemplate MenuHorariosMatSeleccionado
        {
            // Pairs with MenuHorariosMat and keeps its margin, padding and corner radius, so
            // swapping between them changes only colors, not layout size.
            get
            {
                return new DataTemplate(() => {
                    Frame FrameHoraMat;
                    Label HoraFormato;

                    HoraFormato = new Label
                    {
                        TextColor = Color.White,
                        VerticalOptions = LayoutOptions.Center,
                    };
                    HoraFormato.SetBinding(Label.TextProperty, "HoraFormato");

                    FrameHoraMat = new Frame
                    {
                        Margin = 2,
                        Padding = new Thickness(15, 5, 15, 5),
                        BorderColor = Color.Transparent,
                        CornerRadius = 5,
                        HasShadow = false,
                        HorizontalOptions = LayoutOptions.Center,

                        Content = HoraFormato
                    };
                    // The background follows the SecundaryLightColor resource entry and updates if
                    // that entry changes; without a matching resource in scope, no background
                    // color is applied.
                    FrameHoraMat.SetDynamicResource(VisualElement.BackgroundColorProperty, "SecundaryLightColor");

                    return FrameHoraMat;
                });
            }
        }

        /// <summary>
        /// Template de Horas de Tarde
        /// </summary>
        public DataTemplate MenuHorariosVer
        {
            // Same structure and colors as MenuHorariosMat, bound to the same HoraFormato path, so
            // items for both periods need that property.
            get
            {
                return new DataTemplate(() => {
                    Frame FrameHoraVes;
                    Label HoraFormato;

                    HoraFormato = new Label
                    {
                        TextColor = Color.Black,
                        VerticalOptions = LayoutOptions.Center,
                    };
                    HoraFormato.SetBinding(Label.TextProperty, "HoraFormato");

                    // The black text over the fixed hex background matches the unselected morning
                    // template.
                    FrameHoraVes = new Frame
                    {
                        Margin = 2,
                        Padding = new Thickness(15, 5, 15, 5),
                        BackgroundColor = Color.FromHex("DADADA"),
                        BorderColor = Color.Transparent,
                        CornerRadius = 5,
                        HasShadow = false,
                        HorizontalOptions = LayoutOptions.Center,

                        Content = HoraFormato
                    };

                    return FrameHoraVes;
                });
            }
        }
    }
}
