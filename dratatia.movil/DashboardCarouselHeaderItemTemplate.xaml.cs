/*
 * Code-behind for a reusable XAML view whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DashboardCarouselHeaderItemTemplate : ContentView
	{
		public DashboardCarouselHeaderItemTemplate()
		{
			// Builds the children declared in XAML; named elements stay null until this runs.
			InitializeComponent();
		}
	}
}
