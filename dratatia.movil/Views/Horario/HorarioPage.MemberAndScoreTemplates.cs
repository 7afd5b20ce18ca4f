/*
 * Builds two item templates for this page in code. The first lays out a member row: a status
 * avatar spans both rows on the left, with the name above an upper-cased team line on the right.
 * The second shows a score as a ring chart. Each DataTemplate runs its factory once per item, so
 * every item gets its own views, and their bindings resolve against that item's binding context.
 * Chart colors follow a dynamic resource.
 */
using FFImageLoading.Transformations;
using Xamanimation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Xamarin.Plugin.Calendar.Controls;
using Xamarin.Plugin.Calendar.Enums;
using Xamarin.Plugin.Calendar.Models;

namespace dratatia.movil.Views.Horario
{
    public partial class HorarioPage : ContentPage
    {
        private DataTemplate BuildMemberItemTemplate()
        {
            // Views are created inside the factory lambda rather than once outside it, because a
            // view instance cannot be shared between several displayed items.
            return new DataTemplate(() =>
            {
                var grid = new Grid
                {
                    ColumnSpacing = 10,
                    RowSpacing = 0,
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                    },
                    RowDefinitions =
                    {
                        new RowDefinition { Height = new GridLength(0.55, GridUnitType.Star) },
                        new RowDefinition { Height = new GridLength(0.45, GridUnitType.Star) }
                    }
                };
                // These attached values only take effect if the grid is placed inside a parent
                // Grid; they do not change how the grid arranges its own children.
                Grid.SetRow(grid, 0);
                Grid.SetColumn(grid, 0);

                var avatar = new AvatarWithStatus
                {
                    HeightRequest = 35,
                    WidthRequest = 35,
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center
                };
                // Spanning both rows keeps the avatar centered against the name and team lines
                // together rather than aligned with just one of them.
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
                // The converter is looked up each time the factory runs, so ToUpperConverter must
                // be reachable from this page by then, and the found object must implement
                // IValueConverter or the cast throws.
                teamLabel.SetBinding(Label.TextProperty, new Binding("Team", converter: (IValueConverter)FindResource("ToUpperConverter")));
                grid.Children.Add(teamLabel);

                return grid;
            });
        }

        private DataTemplate BuildScoreItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var chart = new RingChart();
                chart.SetBinding(RingChart.ValueProperty, new Binding("Score"));
                // A dynamic resource is tracked rather than copied once, so replacing
                // ComplementColor later recolors charts that already exist.
                chart.SetDynamicResource(RingChart.ValueColorProperty, "ComplementColor");
                chart.SetValue(RingChart.RingChartValueLabelFontSizeProperty, 12d);
                chart.SetBinding(RingChart.RingChartValueLabelProperty, new Binding("ScoreLabel"));
                chart.SetDynamicResource(RingChart.RingChartTextColorProperty, "ComplementColor");
                return chart;
            });
        }
    }
}
