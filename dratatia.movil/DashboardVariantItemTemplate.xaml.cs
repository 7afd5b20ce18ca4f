/*
 * A dashboard item template whose layout is loaded from its paired XAML markup.
 */
using UXDivers.Grial;
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class DashboardVariantItemTemplate : DashboardItemTemplateBase
    {
        public DashboardVariantItemTemplate()
        {
            // Creates the controls declared in the XAML so they exist before display.
            InitializeComponent();
        }
        protected override void OnTapped()
        {

        }
    } 
}
