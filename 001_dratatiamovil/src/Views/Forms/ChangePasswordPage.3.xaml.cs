using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Forms
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
    }
}
