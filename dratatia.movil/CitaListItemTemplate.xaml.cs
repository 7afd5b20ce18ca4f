/*
 * Code-behind for a reusable list-item ContentView whose layout comes from its paired XAML,
 * compiled at build time.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using UXDivers.Grial;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitaListItemTemplate : ContentView
    {
        public CitaListItemTemplate()
        {
            // Builds the elements declared in the XAML; named controls stay null until it runs.
            InitializeComponent();
        }

        private void SubsecuenteBtn_Clicked(object sender, EventArgs e)
        {

        }

        private void InterconsultaBtn_Clicked(object sender, EventArgs e)
        {

        }
    }
}
