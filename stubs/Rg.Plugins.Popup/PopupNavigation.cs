// Stand-in for Rg.Plugins.Popup's PopupNavigation (not served here): a popup is pushed as a modal
// page of Application.Current.MainPage, so it shows on top of the current page; the popup stack is
// the run of PopupPages on top of the modal stack.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Contracts;

    public static class PopupNavigation
    {
        static readonly Lazy<IPopupNavigation> instancia = new Lazy<IPopupNavigation>(() => new PopupNavigationImpl());

        public static IPopupNavigation Instance => instancia.Value;

        sealed class PopupNavigationImpl : IPopupNavigation
        {
            static INavigation Navegacion =>
                Application.Current?.MainPage?.Navigation
                ?? throw new InvalidOperationException("There is no main page to show the popup over.");

            static IReadOnlyList<PopupPage> PopupStack
            {
                get
                {
                    var modales = Application.Current?.MainPage?.Navigation.ModalStack;
                    if (modales == null)
                        return new List<PopupPage>();
                    return modales.Reverse().TakeWhile(p => p is PopupPage).Cast<PopupPage>().Reverse().ToList();
                }
            }

            public Task PushAsync(PopupPage page, bool animate = true)
            {
                if (page == null)
                    throw new ArgumentNullException(nameof(page));
                if (PopupStack.Contains(page))
                    throw new InvalidOperationException("The page has been pushed already. Pop or remove the page before to push it again");
                return Navegacion.PushModalAsync(page, false);
            }

            public async Task PopAsync(bool animate = true)
            {
                if (PopupStack.Count == 0)
                    throw new InvalidOperationException("No Page in PopupStack");
                await Navegacion.PopModalAsync(false);
            }
        }
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    // The app's files import this namespace but call none of its extensions, so it only has to exist.
    internal static class NamespaceMarker
    {
    }
}
