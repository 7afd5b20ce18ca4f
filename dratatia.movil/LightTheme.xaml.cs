/*
 * Code-behind for a Xamarin.Forms resource dictionary, filled from its XAML when constructed.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
	public partial class LightTheme : global::Xamarin.Forms.ResourceDictionary
	{
		
		public LightTheme()
		{
			// Without this call the dictionary holds none of the markup's resources.
			InitializeComponent ();
		}
	}
}
