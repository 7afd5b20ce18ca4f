/*
 * Xamarin.Forms page whose content comes entirely from its compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CovidTriagePage : ContentPage
	{
		public CovidTriagePage()
		{
			// Named XAML elements stay null until this runs.
			InitializeComponent();
		}
	}
}
