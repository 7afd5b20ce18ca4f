/*
 * Resource dictionary whose entries are loaded from its paired XAML when constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace dratatia.movil
{
	public partial class DialogsResources : ResourceDictionary
	{
		public DialogsResources()
		{
			InitializeComponent();
		}
	}
}
