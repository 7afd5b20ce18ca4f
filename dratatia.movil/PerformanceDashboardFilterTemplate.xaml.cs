/*
 * Code-behind for a XAML content view, compiled at build time, with no logic beyond construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PerformanceDashboardFilterTemplate : ContentView
    {
        public PerformanceDashboardFilterTemplate()
        {
            // Builds the elements declared in the paired XAML; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
