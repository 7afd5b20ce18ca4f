/*
 * Shows a Google map where the patient marks the point of home isolation with a pin tagged
 * "person", then sends that point to the GeoSeguimiento service. The constructor sets the header
 * text, resolves the request and navigation services from the locator, and starts
 * MostrarUbicacion. With location permission granted, a pin is dropped at the device's position;
 * otherwise the map shows a wide fixed area and the permission helper runs. The "current position"
 * button moves that pin to a fresh fix, and the accept button reverse-geocodes the pin's
 * coordinates and posts them. The "person" pin on the map is the state every step reads or writes.
 */
using System;
using System.Linq;
using dratatia.movil.Helpers;
using dratatia.movil.Models;
using dratatia.movil.Services.Navigation;
using dratatia.movil.Services.Request;
using dratatia.movil.ViewModels;
using dratatia.movil.ViewModels.Base;
using dratatia.movil.ViewModels.Navigation;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

#pragma warning disable XAOSL0006
namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CovidMapaUsuarioPage : ContentPage
    {
        protected readonly IRequestService requestService;
        protected readonly INavigationService navigationService;
        /// <summary>
        /// Built once per page instance by appending the registration route to the GeoSeguimiento
        /// base address from AppSettings.
        /// </summary>
        protected readonly string urlGuardarUbicacion = $"{AppSettings.GeoSeguimiento}GeoSeguimiento/registrarDireccionAislamiento";
        public CovidMapaUsuarioPage()
        {
            InitializeComponent();
            ConfiguracionInicial();
            requestService = Locator.Instance.Resolve<IRequestService>();
            navigationService = Locator.Instance.Resolve<INavigationService>();
            // Started without await because a constructor cannot await, so the constructor returns
            // at its first awaited call while the location lookup continues.
            MostrarUbicacion();
        }

        private void ConfiguracionInicial()
        {
            PanelLoading.IsVisible = false;
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            // The stored first name is passed through UppercaseFirst before being placed in the
            // greeting.
            var primerNombre = UtilCrossPlataform.UppercaseFirst(AppSettings.PacientePrimerNombre);
            string mensaje = $"{primerNombre},  dando cumplimiento al protocolo establecido por el COE, se requiere que permanezcas en aislamiento domiciliario. Por favor, selecciona el punto georeferenciado donde permanecerás, de esta forma te brindaremos servicios personalizados.";
            LbMensaje.Text = mensaje;
        }
        /// <summary>
        /// Async void, so callers cannot await it or see its exceptions; every failure is handled
        /// inside by an alert and navigation to MainViewModel.
        /// </summary>
        private async void GuardarUbicacion(double latitud, double longitud)
        {
            try
            {
                PanelLoading.IsVisible = true;
                DetalleDireccion detalle = await UtilCrossPlataform.ReverseGeoCoding(latitud, longitud);
                // City and street come from the reverse geocode of the same coordinates, and
                // observacion is always sent empty.
                var payload = new UbicacionRequest
                {
                    PersonaId = AppSettings.PersonaId,
                    ciudad = detalle.Ciudad,
                    calle = detalle.Direccion,
                    latitud = latitud,
                    longitud = longitud,
                    observacion = ""
                };
                if (!UtilCrossPlataform.VerificarConexion())
                {
                    await DisplayAlert("Error", "Verifique su conexión de internet", "Aceptar");
                    return;
                }
                // The response body is read as a plain string and shown as-is as the alert text.
                var response = await requestService.PostAsync<UbicacionRequest, string>(urlGuardarUbicacion, payload, AppSettings.Token);
                await DisplayAlert("Alerta", response, "Aceptar");
                // Goes to the tab home first and then to the main view model, in that order.
                await navigationService.NavigateToAsync<TabHomeUserViewModel>();
                await navigationService.NavigateToAsync<MainViewModel>();
                PanelLoading.IsVisible = false;
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "Aceptar");
                // Any failure clears the service-started flag before returning to the main view.
                AppSettings.EsServicioIniciado = false;
                await navigationService.NavigateToAsync<MainViewModel>();
            }
            finally
            {
                PanelLoading.IsVisible = false;
            }
        }
        /// <summary>
        /// With reubicar false a new "person" pin is added; with true the existing one is moved,
        /// and the pins are left untouched if none exists. Both paths recentre the map on an 80 m
        /// radius. Exceptions reach the caller, which treats FeatureNotEnabledException separately.
        /// </summary>
        private async System.Threading.Tasks.Task UbicarPin(bool reubicar = false)
        {
            try
            {
                var locacion = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                if (!reubicar)
                {
                    var ubicacion = new Pin()
                    {
                        Label = "Ubicación actual",
                        Tag = "person",
                        Address = "",
                        Position = new Position(locacion.Latitude, locacion.Longitude)
                    };
                    MapGoogle.Pins.Add(ubicacion);
                }
                else
                {
                    var pin = MapGoogle.Pins.Where(x => x.Tag.ToString() == "person").FirstOrDefault();
                    if (pin != null)
                    {
                        pin.Position = new Position(locacion.Latitude, locacion.Longitude);
                    }
                }
                MapGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(locacion.Latitude, locacion.Longitude), Distance.FromMeters(80)));
            }
            catch (Exception)
            {
                throw;
            }
        }
        private async void MostrarUbicacion()
        {
            // Fixed centre used when permission is missing or the location lookup fails.
            double latitud = -0.970428;
            double longitud = -78.689607;
            try
            {
                Plugin.Permissions.Abstractions.PermissionStatus locationPermissionStatus = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Location);
                if (locationPermissionStatus == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    await UbicarPin();
                    return;
                }
                // A 200000 m radius (200 km) shows a broad area instead of the 80 m street view
                // used when a fix exists.
                MapGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)));
                await UtilCrossPlataform.ValidarPermisoConfiguracion(Permission.Location);
            }
            catch (FeatureNotEnabledException)
            {
                // With GPS disabled only the alert is shown; the map is not moved and no
                // permission prompt runs.
                await DisplayAlert("Alerta", "Debe habilitar el GPS para obtener su ubicación", "Aceptar");
                return;
            }
            catch (Exception)
            {
                MapGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)));
                await UtilCrossPlataform.ValidarPermisoConfiguracion(Permission.Location);
                return;
            }
            finally
            {
                PanelLoading.IsVisible = false;
            }
        }
        private void btnAceptar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Only the "person" pin is saved; if it was never placed, the click does nothing.
                var pin = MapGoogle.Pins.Where(x => x.Tag.ToString() == "person").FirstOrDefault();
                if (pin != null)
                {
                    // Not awaited; GuardarUbicacion reports its own errors.
                    this.GuardarUbicacion(pin.Position.Latitude, pin.Position.Longitude);
                }
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        private async void btnPosicionActual_Clicked(object sender, EventArgs e)
        {
            try
            {
                await this.UbicarPin(true);
            }
            catch (FeatureNotEnabledException)
            {
                await DisplayAlert("Alerta", "Debe habilitar el GPS para obtener su ubicación", "Aceptar");
            }
            catch (Exception)
            {
                // Failures other than disabled GPS go to the permission settings helper.
                await UtilCrossPlataform.ValidarPermisoConfiguracion(Permission.Location);
            }
        }
    }
}
