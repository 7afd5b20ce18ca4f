/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in compiled XAML.
 */
namespace dratatia.movil
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChatValnevanWebPage : ContentPage
    {
        public ChatValnevanWebPage()
        {
            // Builds the controls declared in XAML.
            this.InitializeComponent();
        }
    }
}
