/*
 * Content view whose layout is declared in its XAML.
 */
using Xamarin.Forms;
namespace dratatia.movil 
{
    public partial class PerformanceDashboardScorecardTemplate : global::Xamarin.Forms.ContentView 
    {
		
		public PerformanceDashboardScorecardTemplate () 
		{
			// Loads the XAML-declared child elements into this view.
			InitializeComponent ();
		}
    }
}
