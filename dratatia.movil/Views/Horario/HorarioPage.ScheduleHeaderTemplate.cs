/*
 * Builds the column header for the schedule: a two-row grid with a bold "Atención" title over
 * "Inicio" and "Fin" captions. The bold font family comes from the page's resources, or from the
 * application's resources if the page lacks it.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Horario
{
    public partial class HorarioPage : ContentPage
    {
		private DataTemplate CreateScheduleHeaderTemplate ()
		{
			// The factory runs on each instantiation, so every header gets its own Grid and
			// labels.
			return new DataTemplate (() =>
			{
				var grid = new Grid
				{
					ColumnSpacing = 5d,
					RowSpacing = 0d
				};
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add (new ColumnDefinition { Width = new GridLength (1, GridUnitType.Star) });
				// The title row takes 55% of the height and the caption row 45%.
				grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (0.55, GridUnitType.Star) });
				grid.RowDefinitions.Add (new RowDefinition { Height = new GridLength (0.45, GridUnitType.Star) });

				object boldFontFamily;
				// If neither dictionary holds a string under this key, FontFamily gets null and
				// the label keeps its default font.
				if (!Resources.TryGetValue ("AppBoldFontFamily", out boldFontFamily) && Application.Current != null)
					Application.Current.Resources.TryGetValue ("AppBoldFontFamily", out boldFontFamily);

				var titleLabel = new Label
				{
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalOptions = LayoutOptions.End,
					FontSize = 14d,
					FontFamily = boldFontFamily as string,
					Text = "Atención"
				};
				Grid.SetRow (titleLabel, 0);
				// Spanning both columns centres the title over both captions.
				Grid.SetColumnSpan (titleLabel, 2);
				grid.Children.Add (titleLabel);

				var startLabel = new Label
				{
					FontSize = 12d,
					Text = "Inicio",
					HorizontalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Bold
				};
				Grid.SetRow (startLabel, 1);
				Grid.SetColumn (startLabel, 0);
				grid.Children.Add (startLabel);

				var endLabel = new Label
				{
					FontSize = 12d,
					Text = "Fin",
					HorizontalTextAlignment = TextAlignment.Center,
					FontAttributes = FontAttributes.Bold
				};
				Grid.SetRow (endLabel, 1);
				Grid.SetColumn (endLabel, 1);
				grid.Children.Add (endLabel);

				return grid;
			});
		}
	}
}
