/*
 * Code-behind for a master-detail page built from compiled XAML that can replace its detail page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil {
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class RootMasterDetailPage : MasterDetailPage {
    public RootMasterDetailPage() {
      InitializeComponent();
    }

    private void LaunchPageInDetail(Xamarin.Forms.Page page) {
      this.Detail = page;
      // Closing the master pane after the swap leaves the new detail page visible.
      this.IsPresented = false;
    }
  }
}
