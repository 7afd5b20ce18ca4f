/*
 * Builds, in code, the layout for a break header ("Descanso") and returns it. The grid has two
 * equal-width columns and two rows. A bold title spans the top row, and the "Inicio" and "Fin"
 * labels sit below it, one per column. The title's font family comes from the page resources when
 * present, otherwise from the application resources.
 */
namespace dratatia.movil.Views.Horario
{
    public partial class HorarioPage : global::Xamarin.Forms.ContentPage
    {
        
        /// <summary>
        /// Each call creates and returns a new grid with its three labels, typed as object.
        /// </summary>
        private object LoadDescansoTemplate()
        {
            global::Xamarin.Forms.Grid grid;
            
            grid = new global::Xamarin.Forms.Grid()
            {
                ColumnSpacing = 5d,
                RowSpacing = 0d,
                ColumnDefinitions = 
                {
                        new global::Xamarin.Forms.ColumnDefinition()
                        {
                            Width = new global::Xamarin.Forms.GridLength(1d, global::Xamarin.Forms.GridUnitType.Star)
                        }, 
                        new global::Xamarin.Forms.ColumnDefinition()
                        {
                            Width = new global::Xamarin.Forms.GridLength(1d, global::Xamarin.Forms.GridUnitType.Star)
                        }
                },
                RowDefinitions = 
                {
                        new global::Xamarin.Forms.RowDefinition()
                        {
                            // The star heights split the grid's height 0.55 to 0.45, so a
                            // 100-unit-tall grid gives a 55-unit title row and a 45-unit row for
                            // the labels.
                            Height = new global::Xamarin.Forms.GridLength(0.55d, global::Xamarin.Forms.GridUnitType.Star)
                        }, 
                        new global::Xamarin.Forms.RowDefinition()
                        {
                            Height = new global::Xamarin.Forms.GridLength(0.45d, global::Xamarin.Forms.GridUnitType.Star)
                        }
                }
            };
            
            object fontFamily;
            // The page's own resources win over the application-level dictionary. If neither has
            // the key, the application indexer throws.
            if (!Resources.TryGetValue("AppBoldFontFamily", out fontFamily))
            {
                fontFamily = global::Xamarin.Forms.Application.Current.Resources["AppBoldFontFamily"];
            }
            
            global::Xamarin.Forms.Label breakLabel;
            
            breakLabel = new global::Xamarin.Forms.Label()
            {
                FontAttributes = global::Xamarin.Forms.FontAttributes.Bold,
                FontSize = 14d,
                Text = "Descanso",
                FontFamily = (string)fontFamily,
                HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                VerticalOptions = global::Xamarin.Forms.LayoutOptions.End
            };
            global::Xamarin.Forms.Grid.SetRow(breakLabel, 0);
            // Spanning both columns lets the centered title sit over the middle of the whole grid
            // rather than over the first column.
            global::Xamarin.Forms.Grid.SetColumnSpan(breakLabel, 2);
            grid.Children.Add(breakLabel);
            
            global::Xamarin.Forms.Label startLabel;
            
            startLabel = new global::Xamarin.Forms.Label()
            {
                FontSize = 12d,
                Text = "Inicio",
                HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                FontAttributes = global::Xamarin.Forms.FontAttributes.Bold
            };
            global::Xamarin.Forms.Grid.SetRow(startLabel, 1);
            // Column 0 puts "Inicio" under the left half. "Fin" takes column 1 below, so the two
            // read left to right as start then end.
            global::Xamarin.Forms.Grid.SetColumn(startLabel, 0);
            grid.Children.Add(startLabel);
            
            global::Xamarin.Forms.Label endLabel;
            
            endLabel = new global::Xamarin.Forms.Label()
            {
                FontSize = 12d,
                Text = "Fin",
                HorizontalTextAlignment = global::Xamarin.Forms.TextAlignment.Center,
                FontAttributes = global::Xamarin.Forms.FontAttributes.Bold
            };
            global::Xamarin.Forms.Grid.SetRow(endLabel, 1);
            global::Xamarin.Forms.Grid.SetColumn(endLabel, 1);
            grid.Children.Add(endLabel);
            
            return grid;
        }
    }
}
