/*
 * Backs a resource dictionary whose XAML markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UXDivers.Grial;

namespace dratatia.movil
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SegmentedTabResources : ResourceDictionary
	{
		public SegmentedTabResources()
		{
			// Loads the resources declared in XAML; without this call the dictionary stays empty.
			InitializeComponent();
		}
	}
}
