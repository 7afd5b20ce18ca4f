/*
 * Builds, in code, the read-only layouts the page uses to show a schedule: which weekdays are
 * checked, a bold name over a wrapped description, and start/end pairs for working hours and
 * breaks. Each template is a static DataTemplate whose lambda runs each time the template creates
 * content, so every use gets fresh views whose bindings resolve against that content's
 * BindingContext. The weekday grid and both time ranges are built by shared helper methods, which
 * set a binding path and a grid column on each view.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Plugin.Calendar.Models;

namespace dratatia.movil.Views.Horario
{
    public partial class HorarioNoAtencionPage : ContentPage
    {
        #region templates
        /// <summary>
        /// Seven equal star columns give each weekday one seventh of the width; DiaAtencionCheckbox
        /// puts day i in column i, Monday at 0 through Sunday at 6, so the column numbers must stay
        /// in step with the bound day paths.
        /// </summary>
        static readonly DataTemplate _diasAtencionTemplate = new DataTemplate(() =>
        {
            return new Grid
            {
                ColumnSpacing = 5,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) } ,
                },

                Children =
                {
                    DiaAtencionCheckbox(0, "DiasAtencion.Lunes"),
                    DiaAtencionCheckbox(1, "DiasAtencion.Martes"),
                    DiaAtencionCheckbox(2, "DiasAtencion.Miercoles"),
                    DiaAtencionCheckbox(3, "DiasAtencion.Jueves"),
                    DiaAtencionCheckbox(4, "DiasAtencion.Viernes"),
                    DiaAtencionCheckbox(5, "DiasAtencion.Sabado"),
                    DiaAtencionCheckbox(6, "DiasAtencion.Domingo")
                }
            };
        });

        /// <summary>
        /// Name is bold at the platform's Medium size and Description wraps at Small size; the
        /// 15-unit left padding indents both.
        /// </summary>
        static readonly DataTemplate _nombreDescripcionTemplate = new DataTemplate(() =>
        {
            var nombre = new Label { FontAttributes = FontAttributes.Bold, FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)) };
            nombre.SetBinding(Label.TextProperty, "Name");
            var descripcion = new Label { FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)), LineBreakMode = LineBreakMode.WordWrap };
            descripcion.SetBinding(Label.TextProperty, "Description");
            return new StackLayout
            {
                Padding = new Thickness(15, 0, 0, 0),
                Children =
                {
                    nombre,
                    descripcion
                }
            };
        });

        /// <summary>
        /// Makes one checkbox bound to a nested path such as DiasAtencion.Lunes and pinned to the
        /// given column; IsEnabled is false, so it only mirrors the bound value and the user can't
        /// toggle it.
        /// </summary>
        static UXDivers.Grial.Checkbox DiaAtencionCheckbox(int column, string path)
        {
            UXDivers.Grial.Checkbox checkbox = new UXDivers.Grial.Checkbox { VerticalOptions = LayoutOptions.Start, IsEnabled = false };
            checkbox.SetBinding(UXDivers.Grial.Checkbox.IsCheckedProperty, path);
            Grid.SetColumn(checkbox, column);
            return checkbox;
        }
        #endregion

        /// <summary>
        /// Both range templates share one builder and differ only in the object whose Inicio and
        /// Fin they read.
        /// </summary>
        private static readonly DataTemplate HorarioAtencionTemplate =
            new DataTemplate(() => CrearRangoHorario("HorarioAtencion.Inicio", "HorarioAtencion.Fin"));

        private static readonly DataTemplate HorarioDescansoTemplate =
            new DataTemplate(() => CrearRangoHorario("HorarioDescanso.Inicio", "HorarioDescanso.Fin"));

        /// <summary>
        /// Two equal columns put the start label on the left and the end label on the right, each
        /// getting half the width less the 10-unit gap. Only the start label truncates at its tail
        /// when too long; the end label sets no line break mode.
        /// </summary>
        private static Grid CrearRangoHorario(string inicioPath, string finPath)
        {
            var grid = new Grid
            {
                ColumnSpacing = 10,
                RowSpacing = 0
            };
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var inicio = new Label
            {
                FontSize = 14,
                LineBreakMode = LineBreakMode.TailTruncation
            };
            inicio.SetBinding(Label.TextProperty, inicioPath);
            Grid.SetColumn(inicio, 0);
            grid.Children.Add(inicio);

            var fin = new Label
            {
                FontSize = 14
            };
            fin.SetBinding(Label.TextProperty, finPath);
            Grid.SetColumn(fin, 1);
            grid.Children.Add(fin);

            return grid;
        }
    }
}
