/*
 * Builds a data template for a header with a bold title above seven equal columns of weekday
 * initials, where the last initial is not bold. Each time the template is used, it creates a new
 * grid and new labels. The title's font family is found by resource key, first in the page's own
 * resources and then in the application's.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Horario
{
    public partial class HorarioNoAtencionPage : ContentPage
    {
        private DataTemplate CreateDiasAtencionTemplate()
        {
            // The factory runs once for each header it produces, so every header gets its own
            // grid, because one view cannot belong to two parents.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    ColumnSpacing = 5,
                    RowSpacing = 0,
                    WidthRequest = 280,
                    Padding = new Thickness(5, 0, 5, 0)
                };

                for (int column = 0; column < 7; column++)
                {
                    grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                }
                // Row heights are proportional, so the title row takes 55% of the grid's height
                // and the day row takes 45%.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.55, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.45, GridUnitType.Star) });

                var title = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.End,
                    FontSize = 14,
                    FontFamily = GetResourceString("AppBoldFontFamily"),
                    Text = "Dias Atencion"
                };
                Grid.SetRow(title, 0);
                // Spanning all seven columns centres the title over the whole header instead of
                // over the first column only.
                Grid.SetColumnSpan(title, 7);
                grid.Children.Add(title);

                string[] days = { "L", "M", "M", "J", "V", "S", "D" };
                for (int column = 0; column < days.Length; column++)
                {
                    var dayLabel = new Label
                    {
                        FontSize = 12,
                        Text = days[column],
                        HorizontalTextAlignment = TextAlignment.Center
                    };
                    // Columns 0 to 5 are bold, and column 6, the final "D", keeps normal weight.
                    if (column < 6)
                    {
                        dayLabel.FontAttributes = FontAttributes.Bold;
                    }
                    Grid.SetRow(dayLabel, 1);
                    Grid.SetColumn(dayLabel, column);
                    grid.Children.Add(dayLabel);
                }

                return grid;
            });
        }

        /// <summary>
        /// Page-level resources take precedence, and the application dictionary is used only when
        /// the key is missing there. A value that is not a string makes the cast throw.
        /// </summary>
        private string GetResourceString(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return (string)value;
            }
            return (string)Application.Current.Resources[key];
        }
    }
}
