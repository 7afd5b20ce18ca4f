// Stands in for Xamarin.Essentials.Connectivity on this machine: the phone is on the Internet
// unless a test sets Connectivity.NetworkAccess or the environment variable
// ESSENTIALS_NETWORK=none turns the network off.
using System;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        static NetworkAccess? networkAccess;

        /// <summary>
        /// What the phone's network answers: Internet, or None when ESSENTIALS_NETWORK is "none".
        /// Settable here so that a test can take the phone off the network.
        /// </summary>
        public static NetworkAccess NetworkAccess
        {
            get => networkAccess ?? (string.Equals(Environment.GetEnvironmentVariable("ESSENTIALS_NETWORK"), "none", StringComparison.OrdinalIgnoreCase)
                ? NetworkAccess.None
                : NetworkAccess.Internet);
            set => networkAccess = value;
        }
    }

    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Internet = 4
    }
}
