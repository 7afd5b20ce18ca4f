/*
 * Adds no members to ViewModelBase, so a page bound to it gets only the base class behaviour.
 */
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Triage;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Navigation
{
    public class NotificationViewModel : ViewModelBase
    {

        public NotificationViewModel()
        {
        }
    }
}
