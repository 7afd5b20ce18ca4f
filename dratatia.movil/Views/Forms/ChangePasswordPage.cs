using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Forms
{
    /// <summary>
    /// Page to ChangePassword Page
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangePasswordPage : ContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangePasswordPage"/> class.
        /// </summary>
        public ChangePasswordPage()
        {
            // Builds the controls declared in this page's XAML; named elements stay null until it
            // runs.
            InitializeComponent();
        }
    }
}
