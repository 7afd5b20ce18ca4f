using dratatia.movil.Controls;
using Syncfusion.XForms.Buttons;
using System;
using System.ComponentModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace dratatia.movil
{   
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RegistroUsuarioPage : ContentPage
    {        
        public RegistroUsuarioPage()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Every exception is caught inside, because one escaping an async void method cannot be
        /// caught by its caller.
        /// </summary>
        private async void PosicionInicial()
        {
            double latitud = -0.970428;
            double longitud = -78.689607;

            try
            {
                // Show the wide default area first, so the map has a sensible view while the
                // location request is still pending.
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)));

                var request = new GeolocationRequest(GeolocationAccuracy.Best);
                Location location = await Geolocation.GetLocationAsync(request);
                // If no location is returned, the access here throws and the general catch falls
                // back to the default area.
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
            MessagingCenter.Unsubscribe<string, bool>("RegistroUsuarioPageSender", "Mapa");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the unsubscribe in OnDisappearing, so each return to the page registers
            // only one handler.
            MessagingCenter.Subscribe<string, bool>("RegistroUsuarioPageSender", "Mapa", (sender, arg) =>
            {
                this.PosicionInicial();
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
            this.PosicionInicial();
        }
    }
}
