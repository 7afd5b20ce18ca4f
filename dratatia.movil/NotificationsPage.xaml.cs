/*
 * Shows the notifications page, loading its XAML layout and binding it to a new
 * NotificationsViewModel.
 */
using Xamarin.Forms;
using Com.OneSignal;

namespace dratatia.movil
{
    public partial class NotificationsPage : ContentPage
    {
        public NotificationsPage()
        {
            InitializeComponent();
            BindingContext = new NotificationsViewModel();
        }
    }
}
