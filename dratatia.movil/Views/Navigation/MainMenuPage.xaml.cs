using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Navigation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainMenuPage : ContentPage
    {
        /// <summary>
        /// Menú lateral de MainPage. Toma su propio MenuViewModel, porque como Master heredaría
        /// el BindingContext de MainPage (MainViewModel).
        /// </summary>
        public MainMenuPage()
        {
            InitializeComponent();
            BindingContext = Locator.Instance.Resolve<MenuViewModel>();
        }
    }
}
