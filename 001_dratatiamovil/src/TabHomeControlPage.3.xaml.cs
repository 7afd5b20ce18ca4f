using dratatia.movil.Controls;
using dratatia.movil.ViewModels;
using dratatia.movil.Helpers;
using dratatia.movil.Views.Navigation.Tabs;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfPicker.XForms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Device = Xamarin.Forms.Device;
namespace dratatia.movil
{
    public partial class TabHomeControlPage : ContentPage
    {
    }
}
