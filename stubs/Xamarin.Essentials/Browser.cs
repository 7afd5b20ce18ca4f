// Stands in for Xamarin.Essentials.Browser on this machine: the phone's browser prints the address
// it was asked to open ("[navegador] https://...") and keeps it in Browser.LastUri.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Browser
    {
        /// <summary>The last address the app asked to open, or null.</summary>
        public static string LastUri { get; private set; }

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            LastUri = new Uri(uri).AbsoluteUri;
            Console.Out.WriteLine("[navegador] " + LastUri);
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred = 0
    }
}
