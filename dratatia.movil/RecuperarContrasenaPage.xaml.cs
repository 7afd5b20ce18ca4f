/*
 * Xamarin.Forms page with build-time compiled XAML, loaded when the page is constructed.
 */
namespace dratatia.movil
{
	[global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
	public partial class RecuperarContrasenaPage : global::Xamarin.Forms.ContentPage
	{
		public RecuperarContrasenaPage()
		{
			// Builds the controls declared in the page's XAML; the constructor does nothing else.
			InitializeComponent();
		}
	}
}
