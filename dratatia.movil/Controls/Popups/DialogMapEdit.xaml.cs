/*
 * Shows a map popup on which the user picks a location. Construction starts centering the map on
 * the device position, or on a fixed default region when location permission or lookup fails.
 * Accepting stores the map's center in AppSettings.CoordenadasUsuarioEdicion and broadcasts a
 * DireccionEditada message; cancelling clears that setting. Both buttons close the popup through
 * PopupNavigation.
 */
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Xamarin.Forms.GoogleMaps;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using dratatia.movil.Helpers;

namespace dratatia.movil.Controls.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DialogMapEdit : PopupPage
    {
        public DialogMapEdit()
        {
            InitializeComponent();
            // This async void call is not awaited, so the constructor returns before the map is
            // positioned, and its exceptions are handled only inside the method.
            MostrarUbicacion();
        }

        private async void MostrarUbicacion()
        {
            var defaultLat = -0.970428;
            var defaultLong = -78.689607;
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    // Without permission the map shows the default point with a 200 km radius
                    // before the permission helper runs, and the popup stays open.
                    MapGoogle.MoveToRegion(
                       MapSpan.FromCenterAndRadius(
                           new Position(defaultLat, defaultLong), Distance.FromMeters(200000)), true);
                    await UtilCrossPlataform.ValidarPermisoConfiguracion(Permission.Location);
                    return;
                }
                else
                {
                    var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                    MapGoogle.MoveToRegion(
                    MapSpan.FromCenterAndRadius(
                        new Position(location.Latitude, location.Longitude), Distance.FromMeters(80)), true);
                }
            }
            catch (FeatureNotEnabledException ex)
            {
                // When the location service is off, the popup closes after the alert instead of
                // showing the default region.
                await DisplayAlert("Alerta", "Debe habilitar el GPS para obtener su ubicación", "Aceptar");
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
                MapGoogle.MoveToRegion(
                   MapSpan.FromCenterAndRadius(
                       new Position(defaultLat, defaultLong), Distance.FromMeters(200000)), true);
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
                await UtilCrossPlataform.ValidarPermisoConfiguracion(Permission.Location);
            }
        }
        private async void btnAceptar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The camera target is the point at the map's center, so the user selects a
                // location by panning the map beneath it.
                Position coordenadas = MapGoogle.CameraPosition.Target;
                // double.ToString() follows the current culture, so the text is
                // "latitude;longitude", for example "1.5;2.25", and some cultures write a comma as
                // the decimal separator.
                AppSettings.CoordenadasUsuarioEdicion = $"{coordenadas.Latitude.ToString()};{coordenadas.Longitude.ToString()}";
                // Subscribers must use the <string, bool> overload with message name
                // DireccionEditada, and they receive true as the argument.
                MessagingCenter.Send<string, bool>("DireccionEditada", "DireccionEditada", true);
                await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
            }
        }

        private void btnCancelar_Clicked(object sender, EventArgs e)
        {
            try
            {
                AppSettings.CoordenadasUsuarioEdicion = string.Empty;
                // PopAsync is not awaited here, so the handler returns before the closing
                // animation ends.
                Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync(true);
            }
            catch (Exception ex)
            {
            }
        }


    }
}
