/*
 * Code-behind for a content view whose layout is built from compiled XAML by its constructor.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil {
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class MainMenuItemTemplate : ContentView {
    public MainMenuItemTemplate() {
      InitializeComponent();
    }
  }
}
