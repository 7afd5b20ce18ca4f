// Stands in for the UXDivers Grial UI kit (not served here): CardView, with only the members that
// dratatia.movil uses.
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>A Grid drawn as a card; CornerRadius only styles it.</summary>
    public class CardView : Grid
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
            nameof(CornerRadius), typeof(double), typeof(CardView), 0d);

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
