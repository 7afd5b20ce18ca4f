// Stand-in for Plugin.Permissions (not served here): this device grants every permission.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
    public enum Permission
    {
        Location
    }

    public enum PermissionStatus
    {
        Denied,
        Granted
    }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);

        bool OpenAppSettings();
    }
}

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        static readonly Lazy<IPermissions> actual = new Lazy<IPermissions>(() => new PermissionsImplementation());

        public static IPermissions Current => actual.Value;

        sealed class PermissionsImplementation : IPermissions
        {
            /// <summary>
            /// Always reports Granted without asking the platform, unlike Plugin.Permissions, which
            /// returns the permission's actual status on the device.
            /// </summary>
            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) =>
                Task.FromResult(PermissionStatus.Granted);

            /// <summary>
            /// Every requested permission comes back Granted with no system prompt shown.
            /// </summary>
            public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions) =>
                Task.FromResult(permissions.Distinct().ToDictionary(p => p, p => PermissionStatus.Granted));

            // The phone would open the app's settings; here the request is only printed.
            public bool OpenAppSettings()
            {
                Console.WriteLine("[ajustes] configuración de la aplicación");
                return true;
            }
        }
    }
}
