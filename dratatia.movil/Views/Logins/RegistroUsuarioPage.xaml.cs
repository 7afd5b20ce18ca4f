/*
 * Registration page with a Google map that users centre on their own position or on a chosen
 * address. On appearing it subscribes to two MessagingCenter messages keyed by a string sender:
 * "Mapa" centres the map on the device, and "Pines" replaces the map's pins and zooms to the first
 * one. Both subscriptions are removed on disappearing, so handlers don't pile up across visits.
 */
using dratatia.movil.Controls;
using Syncfusion.XForms.Buttons;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Logins
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistroUsuarioPage : ContentPage
    {        
        public RegistroUsuarioPage()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Fire-and-forget: callers don't await it. The map is first set to a 200 km view around
        /// fixed coordinates. It then tries a best-accuracy GPS fix and zooms to 80 m around it.
        /// Any failure returns to the wide view, and only a disabled GPS also shows an alert.
        /// </summary>
        private async void PosicionInicial()
        {
            double latitud = -0.970428;
            double longitud = -78.689607;

            try
            {
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)));

                var request = new GeolocationRequest(GeolocationAccuracy.Best);
                // A null result makes the next line throw, and the general catch then restores the
                // wide view.
                Location location = await Geolocation.GetLocationAsync(request);
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(location.Latitude, location.Longitude), Distance.FromMeters(80)));
                
            }
            catch (FeatureNotEnabledException)
            {
                await DisplayAlert("Alerta", "Debe habilitar el GPS para obtener su ubicación", "Aceptar");
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)));
            }
            catch (Exception )
            {
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)));
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The generic arguments and message names must match Subscribe exactly, or the handler
            // stays registered.
            MessagingCenter.Unsubscribe<string, bool>("RegistroUsuarioPageSender", "Mapa");
            MessagingCenter.Unsubscribe<string, List<Pin>>("RegistroUsuarioPageSender", "Pines");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The bool argument is ignored; any "Mapa" message re-runs the positioning.
            MessagingCenter.Subscribe<string, bool>("RegistroUsuarioPageSender", "Mapa", (sender, arg) =>
            {
                this.PosicionInicial();
            });

            // The address picked from the search results arrives as pins; the map centres on it,
            // so its camera target is the position that Continuar sends.
            MessagingCenter.Subscribe<string, List<Pin>>("RegistroUsuarioPageSender", "Pines", (sender, pines) =>
            {
                MapaGoogle.Pins.Clear();
                pines.ForEach(MapaGoogle.Pins.Add);
                // An empty list throws here after the pins have already been cleared.
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(pines[0].Position, Distance.FromMeters(80)));
            });
        }

        private void MapView_Tap(object sender, Controls.TapEventArgs e)
        {
            
        }

        private void Mapa_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        private void SfButton_Clicked(object sender, EventArgs e)
        {
            // Re-runs the same GPS positioning on demand.
            this.PosicionInicial();
        }
    }
}
