/*
 * Code-behind for a Xamarin.Forms view whose layout comes from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DashboardCarouselMaintemTemplate : ContentView
	{
		public DashboardCarouselMaintemTemplate ()
		{
			// Builds the XAML-declared content; without it the view stays empty.
			InitializeComponent ();
		}
	}
}
