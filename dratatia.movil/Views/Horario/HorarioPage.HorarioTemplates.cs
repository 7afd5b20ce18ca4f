/*
 * Builds the page's item views in code rather than markup. The type template returns a single
 * glyph label whose color is bound to the item's GetHorarioAtencionTipo. The range template
 * returns a two-column grid showing HorarioAtencion.Inicio beside HorarioAtencion.Fin. Each
 * LoadDataTemplate call creates a new view, and its bindings resolve against whatever
 * BindingContext the hosting list assigns.
 */
using Xamarin.Forms;

namespace dratatia.movil.Views.Horario
{
    public partial class HorarioPage : ContentPage
    {
        private sealed partial class HorarioTipoTemplate
        {
            internal object LoadDataTemplate()
            {
                var label = new Label
                {
                    HorizontalTextAlignment = TextAlignment.Start,
                    VerticalOptions = LayoutOptions.StartAndExpand,
                    FontSize = 16,
                    WidthRequest = 24
                };
                // The style is looked up by resource key at runtime and stays linked to that key,
                // so replacing the resource later restyles existing labels.
                label.SetDynamicResource(VisualElement.StyleProperty, "FontIconFill");
                label.Text = "\uE9EA";
                // The bound value sets the text color, so the property must give a Color or a
                // value that converts to one.
                label.SetBinding(Label.TextColorProperty, new Binding("GetHorarioAtencionTipo"));
                return label;
            }
        }

        private sealed class HorarioRangoTemplate
        {
            internal object[] parentValues;
            internal HorarioPage root;

            public HorarioRangoTemplate()
            {
            }

            internal object LoadDataTemplate()
            {
                var grid = new Grid
                {
                    ColumnSpacing = 5,
                    RowSpacing = 0
                };
                // Two equal star columns split the width evenly: 305 units minus 5 spacing leaves
                // 150 per column.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

                var inicioLabel = new Label();
                Grid.SetColumn(inicioLabel, 0);
                inicioLabel.FontSize = 14;
                inicioLabel.SetBinding(Label.TextProperty, new Binding("HorarioAtencion.Inicio"));
                // Only the start time is truncated at its end; the end time keeps the default
                // wrapping.
                inicioLabel.LineBreakMode = LineBreakMode.TailTruncation;
                grid.Children.Add(inicioLabel);

                var finLabel = new Label();
                Grid.SetColumn(finLabel, 1);
                finLabel.FontSize = 14;
                finLabel.SetBinding(Label.TextProperty, new Binding("HorarioAtencion.Fin"));
                grid.Children.Add(finLabel);

                return grid;
            }
        }

        private sealed partial class HorarioDetalleTemplate
        {
            internal object[] parentValues;
            internal HorarioPage root;

            public HorarioDetalleTemplate()
            {
            }
        }
    }
}
