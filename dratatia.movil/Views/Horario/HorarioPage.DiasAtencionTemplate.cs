/*
 * Builds a data template whose views are a fixed two-row grid: a bold title spanning five equal
 * columns above five single-letter day labels, one per column. The title's font family comes from
 * a resource lookup that checks the page's resources first, then the application's, and yields
 * null when neither holds the key.
 */
using dratatia.movil.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UXDivers.Grial;
using dratatia.movil.ViewModels;
using dratatia.movil.ViewModels.Base;

using Syncfusion.SfSchedule.XForms;
namespace dratatia.movil.Views.Horario
{
	public partial class HorarioPage : ContentPage
	{
		private DataTemplate CreateDiasAtencionTemplate()
		{
			// The factory runs each time the template is instantiated, so every use gets its own
			// grid and labels instead of sharing one instance.
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					ColumnSpacing = 5,
					RowSpacing = 0,
					WidthRequest = 230,
					Padding = new Thickness(10, 0, 10, 0)
				};

				for (int column = 0; column < 5; column++)
				{
					grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				}
				// The star weights split the height 55 to 45, giving the title row slightly more
				// room than the day row.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.55, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.45, GridUnitType.Star) });

				var title = new Label
				{
					FontAttributes = FontAttributes.Bold,
					HorizontalTextAlignment = TextAlignment.Center,
					VerticalOptions = LayoutOptions.End,
					FontSize = 14,
					FontFamily = FindResource("AppBoldFontFamily") as string,
					Text = "Dias Atencion"
				};
				Grid.SetRow(title, 0);
				Grid.SetColumnSpan(title, 5);
				grid.Children.Add(title);

				// Array order maps directly to columns, so the two "M" entries land in columns 1
				// and 2.
				string[] days = { "L", "M", "M", "J", "V" };
				for (int column = 0; column < days.Length; column++)
				{
					var dayLabel = new Label
					{
						FontSize = 12,
						Text = days[column],
						HorizontalTextAlignment = TextAlignment.Center,
						FontAttributes = FontAttributes.Bold
					};
					Grid.SetRow(dayLabel, 1);
					Grid.SetColumn(dayLabel, column);
					grid.Children.Add(dayLabel);
				}

				return grid;
			});
		}

		private object FindResource(string key)
		{
			// Page resources take precedence over application resources when both define the same
			// key.
			if (Resources != null && Resources.TryGetValue(key, out var value))
			{
				return value;
			}
			if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
			{
				return value;
			}
			// A null result makes the "as string" cast leave FontFamily null, so the title keeps
			// the default font.
			return null;
		}
	}
}
