/*
 * A Xamarin.Forms page built from compiled XAML, with an event handler whose body is empty.
 */
using System;
using UXDivers.Grial;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace dratatia.movil.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardSaludPage : ContentPage
    {
        public DashboardSaludPage()
        {
            // Must run first in the constructor, since named XAML elements stay null until this
            // call builds them.
            InitializeComponent();
        }

        private async void OnDetail(object sender, EventArgs e)
        {
        }

    }
}
