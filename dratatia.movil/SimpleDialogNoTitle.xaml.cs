/*
 * Titleless popup page from compiled XAML that removes itself from the popup stack when its close
 * handler runs.
 */
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SimpleDialogNoTitle : PopupPage
    {
        public SimpleDialogNoTitle()
        {
            InitializeComponent();
        }

        void OnClose(object sender, EventArgs e)
        {
            // Pops the topmost popup with animation, without awaiting the task.
            PopupNavigation.Instance.PopAsync(true);
        }
    }
}
