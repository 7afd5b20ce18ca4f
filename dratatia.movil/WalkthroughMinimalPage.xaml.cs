/*
 * Hands this walkthrough page's Close and MoveNext to its view model as callbacks.
 */
using Xamarin.Forms;

namespace dratatia.movil
{
    public partial class WalkthroughMinimalPage : WalkthroughBasePage
    {
        public WalkthroughMinimalPage()
        {
            InitializeComponent();

            // The view model invokes these lambdas later.
            BindingContext = new WalkthroughViewModel(()=> Close(), ()=> MoveNext());
        }
    }
}
