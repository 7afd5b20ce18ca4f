// Stands in for the UXDivers Grial UI kit (not served here): LinearGradient, GradientColor and
// GrialResourceDictionary, with only the members that dratatia.movil uses.
using System.Collections.Generic;
using Xamarin.Forms;

namespace UXDivers.Grial
{
    /// <summary>A gradient at an Angle (degrees) through its Colors; a resource for Effects.BackgroundGradient.</summary>
    [ContentProperty(nameof(Colors))]
    public class LinearGradient
    {
        public double Angle { get; set; }

        public IList<GradientColor> Colors { get; } = new List<GradientColor>();
    }

    /// <summary>One stop of a LinearGradient: a Color at a Position (0 to 1) with an Opacity.</summary>
    public class GradientColor
    {
        public Color Color { get; set; }

        public double Position { get; set; }

        public double Opacity { get; set; } = 1d;
    }

    /// <summary>Grial's own resources, merged into a page's dictionary.</summary>
    public class GrialResourceDictionary : ResourceDictionary
    {
    }
}
