// Stands in for the UXDivers Grial UI kit (not served here): GrialNavigationBar, with only the members
// that dratatia.movil uses.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>
    /// The coloured band behind a page's top that continues the navigation bar; it holds no text, and its
    /// properties only style it.
    /// </summary>
    public class GrialNavigationBar : View
    {
        public static readonly BindableProperty UseNavigationPageBarBackgroundColorProperty = BindableProperty.Create(
            nameof(UseNavigationPageBarBackgroundColor), typeof(bool), typeof(GrialNavigationBar), false);

        public static readonly BindableProperty UseNavigationPageBarBackgroundGradientProperty = BindableProperty.Create(
            nameof(UseNavigationPageBarBackgroundGradient), typeof(bool), typeof(GrialNavigationBar), false);

        public static readonly BindableProperty HeightRequestBeyondNativeBarProperty = BindableProperty.Create(
            nameof(HeightRequestBeyondNativeBar), typeof(double), typeof(GrialNavigationBar), 0d);

        public GrialNavigationBar()
        {
            VerticalOptions = LayoutOptions.Start;
        }

        public bool UseNavigationPageBarBackgroundColor
        {
            get => (bool)GetValue(UseNavigationPageBarBackgroundColorProperty);
            set => SetValue(UseNavigationPageBarBackgroundColorProperty, value);
        }

        public bool UseNavigationPageBarBackgroundGradient
        {
            get => (bool)GetValue(UseNavigationPageBarBackgroundGradientProperty);
            set => SetValue(UseNavigationPageBarBackgroundGradientProperty, value);
        }

        public double HeightRequestBeyondNativeBar
        {
            get => (double)GetValue(HeightRequestBeyondNativeBarProperty);
            set => SetValue(HeightRequestBeyondNativeBarProperty, value);
        }
    }
}
