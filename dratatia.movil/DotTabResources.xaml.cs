/*
 * Code-behind for a XAML resource dictionary whose constructor loads its markup-defined resources.
 */
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
	public partial class DotTabResources : ResourceDictionary
    {
		public DotTabResources()
		{
			InitializeComponent();
		}
	}
}
