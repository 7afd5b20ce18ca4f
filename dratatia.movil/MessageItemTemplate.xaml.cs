/*
 * Code-behind for a reusable view whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace dratatia.movil
{
	[XamlCompilation (XamlCompilationOptions.Compile)]
	public partial class MessageItemTemplate : ContentView
	{
		public MessageItemTemplate ()
		{
			// Creates the controls declared in the paired XAML, so it must run first.
			InitializeComponent ();
		}
	}
}
