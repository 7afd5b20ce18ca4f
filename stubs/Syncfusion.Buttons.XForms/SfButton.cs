// Stand-in for Syncfusion's SfButton (not served here): a Xamarin.Forms Button (Text, Command,
// CommandParameter, Clicked, colours, border, padding) whose CornerRadius is a Thickness and which
// can hold a View as its Content (an icon); tapping it runs Command and raises Clicked.
using Xamarin.Forms;

namespace Syncfusion.XForms.Buttons
{
    public class SfButton : Button
    {
        public static new readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(Thickness), typeof(SfButton), default(Thickness));

        public static readonly BindableProperty ContentProperty =
            BindableProperty.Create(nameof(Content), typeof(View), typeof(SfButton));

        public new Thickness CornerRadius
        {
            get => (Thickness)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        /// <summary>A view shown in place of the text (not drawn on the text screen).</summary>
        public View Content
        {
            get => (View)GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }
    }
}
