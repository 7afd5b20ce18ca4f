/*
 * Reusable Xamarin.Forms view whose content is declared in XAML.
 */
using Xamarin.Forms.Xaml;
namespace dratatia.movil
{
	public partial class BrandBlock : Xamarin.Forms.ContentView
	{
		public BrandBlock()
		{
			// Builds the XAML-declared children; must run before they are used.
			InitializeComponent ();
		}
	}
}
