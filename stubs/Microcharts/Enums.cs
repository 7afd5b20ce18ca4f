// Stand-in for the Microcharts library (not served here): only its Orientation and PointMode
// enums are used (as values of the app's chart wrappers).
namespace Microcharts
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    public enum PointMode
    {
        None,
        Square
    }
}
