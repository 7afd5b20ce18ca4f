/*
 * Code-behind for a content page that builds its compiled XAML and hides the navigation bar.
 */
using System.Resources;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SplashView : ContentPage
    {
		public SplashView()
        {
			InitializeComponent();
			// This setting takes effect only when the page is shown inside a NavigationPage.
			NavigationPage.SetHasNavigationBar(this, false);
		}
    }
}
