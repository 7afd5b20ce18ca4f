// Stands in for the UXDivers Grial UI kit (not served here): Checkbox and CheckChangedEventArgs, with only
// the members that dratatia.movil uses.
using System;
using System.Globalization;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>Carries the new state of a Checkbox.</summary>
    public class CheckChangedEventArgs : EventArgs
    {
        public CheckChangedEventArgs(bool isChecked)
        {
            Checked = isChecked;
        }

        public bool Checked { get; }
    }

    /// <summary>
    /// A check box followed by its Content: the box is a label, "[x]" when checked and "[ ]" when not, that
    /// a tap toggles unless the check box is disabled or input transparent.
    /// </summary>
    public class Checkbox : ContentView
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(
            nameof(IsChecked), typeof(bool), typeof(Checkbox), false, BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((Checkbox)b).CheckChanged?.Invoke(b, new CheckChangedEventArgs((bool)n)));

        public event EventHandler<CheckChangedEventArgs> CheckChanged;

        public Checkbox()
        {
            ControlTemplate = new ControlTemplate(() =>
            {
                var box = new Label { VerticalTextAlignment = TextAlignment.Center };
                box.SetBinding(Label.TextProperty, new TemplateBinding(nameof(IsChecked), converter: new BoxTextConverter()));
                var tap = new TapGestureRecognizer();
                tap.Tapped += (s, e) =>
                {
                    if (IsEnabled && !InputTransparent)
                        IsChecked = !IsChecked;
                };
                box.GestureRecognizers.Add(tap);

                var layout = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
                layout.Children.Add(box);
                layout.Children.Add(new ContentPresenter { VerticalOptions = LayoutOptions.Center });
                return layout;
            });
        }

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }

        sealed class BoxTextConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
                => value is bool isChecked && isChecked ? "[x]" : "[ ]";

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
                => throw new NotSupportedException();
        }
    }
}
