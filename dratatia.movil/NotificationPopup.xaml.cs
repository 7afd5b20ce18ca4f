/*
 * A popup page that holds a bindable message string and closes itself by popping the top entry
 * from the popup navigation stack.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NotificationPopup : PopupPage
	{
        /// <summary>
        /// Registered as a bindable property so XAML bindings can read and update the message
        /// shown.
        /// </summary>
        public static BindableProperty MessageProperty = BindableProperty.Create(
                    "Message", typeof(string), typeof(NotificationPopup), "");

        public string Message
        {
            set { SetValue(MessageProperty, value); }
            get { return (string)GetValue(MessageProperty); }
        }

        public NotificationPopup ()
		{
			InitializeComponent ();
		}

        private void OnClose(object sender, System.EventArgs e)
        {
            // Pops whichever popup is on top of the stack, which is this page when its close
            // control fires.
            Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
        }
    }
}
