/*
 * Code-behind for a compiled-XAML signup page that is shown modally and dismisses itself through
 * its close handler.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using FFImageLoading.Cache;
using FFImageLoading;
using FFImageLoading.Transformations;

namespace dratatia.movil
{	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FullBackgroundSignupPage : ContentPage
	{
		
        public FullBackgroundSignupPage ()
		{
			InitializeComponent();
		}

        async void OnCloseButtonClicked(object sender, EventArgs args)
        {
            // Pops the top modal page, so this page must have been opened with PushModalAsync for
            // closing to work.
            await Navigation.PopModalAsync();
        }
    }
}
