/*
 * Code-behind for a reusable Xamarin.Forms view whose layout is declared in XAML.
 */
namespace dratatia.movil
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    public partial class OutgoingMessageItemTemplate : ContentView
    {
        public OutgoingMessageItemTemplate()
        {
            this.InitializeComponent();
        }
    }
}
