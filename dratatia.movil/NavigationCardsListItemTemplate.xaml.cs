/*
 * Code-behind for a XAML-defined Xamarin.Forms view, built in its constructor.
 */
using Xamarin.Forms;

namespace dratatia.movil {
	public partial class NavigationCardsListItemTemplate : ContentView
	{
		public NavigationCardsListItemTemplate()
		{
			this.InitializeComponent();
		}
	}
}
