/*
 * A walkthrough step view that builds its layout from compiled XAML and adds no logic beyond its
 * base step template.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamanimation;
using UXDivers.Grial;
using FFImageLoading.Forms;
using FFImageLoading;
using Xamarin.Essentials;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WalkthroughMinimalStepItemTemplate : WalkthroughBaseStepItemTemplate
    {
        public WalkthroughMinimalStepItemTemplate()
		{
            // Builds the controls declared in the paired XAML, so named elements can only be used
            // after this call.
            InitializeComponent();
		}
    }
}
