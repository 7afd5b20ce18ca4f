/*
 * Sizes a page's list from a frame: whenever the frame resizes, the list is asked to be as tall as
 * two frames, counting their vertical margins.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RedesPage : ContentPage
    {
        public RedesPage()
        {
            InitializeComponent();
        }

        private void FrmRedes_SizeChanged(object sender, EventArgs e)
        {
            var frame = (Frame)sender;
            var height = frame.Height;
            var margin = frame.Margin.Top + frame.Margin.Bottom;
            // For example, height 100 with top and bottom margins of 10 gives 200 + 40 = 240.
            var total = (height * 2) + (margin * 2);

            LstRedes.HeightRequest = total;
        }
    }
}
