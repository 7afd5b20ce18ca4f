/*
 * Builds two item templates in code for this page. The team-member template places an avatar
 * beside a name and an upper-cased team label; the score template shows a bound score in a ring
 * chart. The team label's converter is fetched through LookupStaticResource, which checks the
 * page's resources before the application's. The template lambda creates new controls each time it
 * runs, and their bindings take their values from that item's binding context.
 */
using Microcharts;
using Xamarin.Forms;
using Xamarin.Plugin.Calendar.Controls;
namespace dratatia.movil.Views.Horario
{
	public partial class HorarioNoAtencionPage : ContentPage
	{
		private DataTemplate CreateTeamMemberTemplate()
		{
			return new DataTemplate(() =>
			{
				var grid = new Grid
				{
					ColumnSpacing = 10,
					RowSpacing = 0
				};
				Grid.SetRow(grid, 0);
				Grid.SetColumn(grid, 0);
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				// Rows split the height 55/45. The name sits at the bottom of row 0 and the team
				// at the top of row 1, so the two lines hug the shared boundary.
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.55, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.45, GridUnitType.Star) });

				var avatar = new AvatarWithStatus
				{
					HeightRequest = 35,
					WidthRequest = 35,
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center
				};
				// The avatar spans both rows of the auto-width column 0, leaving the star column 1
				// the rest of the width.
				Grid.SetRowSpan(avatar, 2);
				avatar.SetBinding(AvatarWithStatus.SourceProperty, new Binding("Avatar"));
				avatar.SetBinding(AvatarWithStatus.StatusProperty, new Binding("Status"));
				grid.Children.Add(avatar);

				var nameLabel = new Label
				{
					FontSize = 14,
					VerticalOptions = LayoutOptions.End,
					LineBreakMode = LineBreakMode.TailTruncation
				};
				Grid.SetColumn(nameLabel, 1);
				nameLabel.SetBinding(Label.TextProperty, new Binding("Name"));
				grid.Children.Add(nameLabel);

				var teamLabel = new Label
				{
					FontSize = 10,
					VerticalOptions = LayoutOptions.Start
				};
				Grid.SetColumn(teamLabel, 1);
				Grid.SetRow(teamLabel, 1);
				// The converter is looked up when the template is instantiated. If the key is
				// missing, the lookup returns null and the binding runs without a converter.
				teamLabel.SetBinding(Label.TextProperty, new Binding("Team", converter: (IValueConverter)LookupStaticResource("ToUpperConverter")));
				grid.Children.Add(teamLabel);

				return grid;
			});
		}

		private DataTemplate CreateScoreTemplate()
		{
			return new DataTemplate(() =>
			{
				var ringChart = new RingChart();
				ringChart.SetBinding(RingChart.ValueProperty, new Binding("Score"));
				// A dynamic resource makes the colour follow later changes to "ComplementColor".
				ringChart.SetDynamicResource(RingChart.ValueColorProperty, "ComplementColor");
				ringChart.SetValue(RingChart.RingChartValueLabelFontSizeProperty, 12d);
				ringChart.SetBinding(RingChart.RingChartValueLabelProperty, new Binding("ScoreLabel"));
				ringChart.SetDynamicResource(RingChart.RingChartTextColorProperty, "ComplementColor");
				return ringChart;
			});
		}

		private object LookupStaticResource(string key)
		{
			// Page resources are checked first, so a page entry wins over an application entry
			// with the same key. If neither has the key, the method returns null.
			if (Resources != null && Resources.TryGetValue(key, out var value))
				return value;
			if (Application.Current != null && Application.Current.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
				return value;
			return null;
		}
	}
}
