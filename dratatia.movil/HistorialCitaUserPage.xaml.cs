/*
 * A Xamarin.Forms page whose only behaviour is building the layout declared in its compiled XAML.
 */
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class HistorialCitaUserPage : ContentPage
	{
		public HistorialCitaUserPage()
		{
			InitializeComponent();
		}
		
	}
}
