// Stands in for the UXDivers Grial UI kit (not served here): Button and RowButton, with only the members
// that dratatia.movil uses.
using System;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>A Xamarin.Forms Button with Grial's text and image placement properties (they only style it).</summary>
    public class Button : Xamarin.Forms.Button
    {
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(
            nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(Button), TextAlignment.Center);

        public static readonly BindableProperty TextAlignmentProperty = BindableProperty.Create(
            nameof(TextAlignment), typeof(TextAlignment), typeof(Button), TextAlignment.Center);

        public static readonly BindableProperty ImagePositionProperty = BindableProperty.Create(
            nameof(ImagePosition), typeof(ButtonContentLayout.ImagePosition), typeof(Button),
            ButtonContentLayout.ImagePosition.Left);

        public TextAlignment HorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
            set => SetValue(HorizontalTextAlignmentProperty, value);
        }

        public TextAlignment TextAlignment
        {
            get => (TextAlignment)GetValue(TextAlignmentProperty);
            set => SetValue(TextAlignmentProperty, value);
        }

        public ButtonContentLayout.ImagePosition ImagePosition
        {
            get => (ButtonContentLayout.ImagePosition)GetValue(ImagePositionProperty);
            set => SetValue(ImagePositionProperty, value);
        }
    }

    /// <summary>
    /// A tappable row: its Content followed by an optional FunctionButton. A tap on the row raises Clicked;
    /// the other properties only style it.
    /// </summary>
    public class RowButton : ContentView
    {
        public static readonly BindableProperty FunctionButtonProperty = BindableProperty.Create(
            nameof(FunctionButton), typeof(View), typeof(RowButton), null);

        public static readonly BindableProperty DisabledProperty = BindableProperty.Create(
            nameof(Disabled), typeof(bool), typeof(RowButton), false);

        public static readonly BindableProperty MaximumBadgeValueProperty = BindableProperty.Create(
            nameof(MaximumBadgeValue), typeof(int), typeof(RowButton), 0);

        public static readonly BindableProperty FunctionColorProperty = BindableProperty.Create(
            nameof(FunctionColor), typeof(Color), typeof(RowButton), Color.Default);

        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(
            nameof(FontFamily), typeof(string), typeof(RowButton), null);

        public static readonly BindableProperty BackgroundImageProperty = BindableProperty.Create(
            nameof(BackgroundImage), typeof(ImageSource), typeof(RowButton), null);

        public static readonly BindableProperty AllCornerRadiusProperty = BindableProperty.Create(
            nameof(AllCornerRadius), typeof(double), typeof(RowButton), 0d);

        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(
            nameof(BorderWidth), typeof(double), typeof(RowButton), 0d);

        public static readonly BindableProperty FixedImageSizeProperty = BindableProperty.Create(
            nameof(FixedImageSize), typeof(bool), typeof(RowButton), false);

        public event EventHandler Clicked;

        public RowButton()
        {
            ControlTemplate = new ControlTemplate(() =>
            {
                var row = new Grid { ColumnSpacing = 0 };
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                row.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                row.Children.Add(new ContentPresenter(), 0, 0);
                var function = new ContentView();
                function.SetBinding(ContentView.ContentProperty, new TemplateBinding(nameof(FunctionButton)));
                row.Children.Add(function, 1, 0);
                return row;
            });
            var tap = new TapGestureRecognizer();
            tap.Tapped += (s, e) => Clicked?.Invoke(this, EventArgs.Empty);
            GestureRecognizers.Add(tap);
        }

        public View FunctionButton
        {
            get => (View)GetValue(FunctionButtonProperty);
            set => SetValue(FunctionButtonProperty, value);
        }

        public bool Disabled
        {
            get => (bool)GetValue(DisabledProperty);
            set => SetValue(DisabledProperty, value);
        }

        public int MaximumBadgeValue
        {
            get => (int)GetValue(MaximumBadgeValueProperty);
            set => SetValue(MaximumBadgeValueProperty, value);
        }

        public Color FunctionColor
        {
            get => (Color)GetValue(FunctionColorProperty);
            set => SetValue(FunctionColorProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        public ImageSource BackgroundImage
        {
            get => (ImageSource)GetValue(BackgroundImageProperty);
            set => SetValue(BackgroundImageProperty, value);
        }

        public double AllCornerRadius
        {
            get => (double)GetValue(AllCornerRadiusProperty);
            set => SetValue(AllCornerRadiusProperty, value);
        }

        public double BorderWidth
        {
            get => (double)GetValue(BorderWidthProperty);
            set => SetValue(BorderWidthProperty, value);
        }

        public bool FixedImageSize
        {
            get => (bool)GetValue(FixedImageSizeProperty);
            set => SetValue(FixedImageSizeProperty, value);
        }
    }
}
