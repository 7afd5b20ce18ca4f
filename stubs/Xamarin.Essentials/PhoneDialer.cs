// Stands in for Xamarin.Essentials.PhoneDialer on this machine: the phone's dialer prints the
// number it was asked to dial ("[marcando] 171") and keeps it in PhoneDialer.LastNumber.
using System;

namespace Xamarin.Essentials
{
    public static class PhoneDialer
    {
        /// <summary>The last number the app asked to dial, or null.</summary>
        public static string LastNumber { get; private set; }

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            LastNumber = number;
            Console.Out.WriteLine("[marcando] " + number);
        }
    }
}
