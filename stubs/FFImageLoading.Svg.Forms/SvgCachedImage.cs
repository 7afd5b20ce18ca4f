// Stand-in for FFImageLoading.Svg.Forms' SvgCachedImage (not served here): a CachedImage whose
// source is an SVG (usually "resource://dratatia.movil.Styles.<name>.svg"). Not drawn on the text
// screen; it still takes part in layout.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
