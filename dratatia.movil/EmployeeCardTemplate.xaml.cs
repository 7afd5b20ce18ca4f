/*
 * Xamarin.Forms view whose layout comes from its paired XAML markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    public partial class EmployeeCardTemplate : ContentView
    {
        public EmployeeCardTemplate()
        {
            // Loads the XAML-defined child elements; must run before using them.
            InitializeComponent();
        }
    }
}
