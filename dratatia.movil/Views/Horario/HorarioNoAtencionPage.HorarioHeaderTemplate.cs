/*
 * Builds the header template for the page's schedule list. The top row holds a bold "Atención"
 * caption spanning both columns, and the row below holds the "Inicio" and "Fin" column titles. The
 * caption's font family is looked up by resource key, first in the page's resources and then in
 * the application's, and is null when neither has it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Horario
{
    public partial class HorarioNoAtencionPage : ContentPage
    {
        private DataTemplate CreateHorarioHeaderTemplate()
        {
            // The factory runs each time the template is inflated, so each header gets its own
            // Grid and labels.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    ColumnSpacing = 5d,
                    RowSpacing = 0d
                };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                // Star heights split the height in proportion: with 100 units, the caption row
                // gets 55 and the titles row gets 45.
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.55, GridUnitType.Star) });
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.45, GridUnitType.Star) });

                var atencionLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalOptions = LayoutOptions.End,
                    FontSize = 14d,
                    FontFamily = FindStringResource("AppBoldFontFamily"),
                    Text = "Atención"
                };
                Grid.SetRow(atencionLabel, 0);
                // Spanning both columns centers the caption over the Inicio and Fin titles.
                Grid.SetColumnSpan(atencionLabel, 2);
                grid.Children.Add(atencionLabel);

                var inicioLabel = new Label
                {
                    FontSize = 12d,
                    Text = "Inicio",
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(inicioLabel, 1);
                Grid.SetColumn(inicioLabel, 0);
                grid.Children.Add(inicioLabel);

                var finLabel = new Label
                {
                    FontSize = 12d,
                    Text = "Fin",
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontAttributes = FontAttributes.Bold
                };
                Grid.SetRow(finLabel, 1);
                Grid.SetColumn(finLabel, 1);
                grid.Children.Add(finLabel);

                return grid;
            });
        }

        private string FindStringResource(string key)
        {
            object value;
            // Page resources are checked first, so a page entry overrides an application entry
            // with the same key.
            if (Resources != null && Resources.TryGetValue(key, out value))
                return value as string;
            if (Application.Current != null && Application.Current.Resources != null
                && Application.Current.Resources.TryGetValue(key, out value))
                return value as string;
            return null;
        }
    }
}
