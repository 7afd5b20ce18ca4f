/*
 * Xamarin.Forms page whose visual content is built from its paired XAML markup.
 */
namespace dratatia.movil {
    public partial class NavigationCardsDescriptionListPage : global::Xamarin.Forms.ContentPage {
        public NavigationCardsDescriptionListPage() {
            // Loads the XAML; named elements stay null before this call.
            this.InitializeComponent();
        }
    }
}
