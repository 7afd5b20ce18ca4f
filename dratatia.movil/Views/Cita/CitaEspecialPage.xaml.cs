/*
 * Code-behind for a page with a Google map, a day list and two slot lists, LstHorarioM and
 * LstHorarioV. While the page is visible, a "Mapa" message makes the map show a wide fixed region
 * and then zoom to the device's location. Tapping a slot in either list clears the selection in
 * the other list.
 */
using Syncfusion.ListView.XForms;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;

namespace dratatia.movil.Views.Cita
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CitaEspecialPage : ContentPage
    {
        public CitaEspecialPage()
        {
            InitializeComponent();

            // Day and slot templates (normal and selected) are built by the other parts of the
            // class.
            LstDias.ItemTemplate = MenuDias;
            LstDias.SelectedItemTemplate = new DataTemplate(CrearPlantillaDia);
            LstHorarioM.ItemTemplate = MenuHorariosMat;
            LstHorarioM.SelectedItemTemplate = MenuHorariosMatSeleccionado;
            LstHorarioV.ItemTemplate = MenuHorariosVer;
            LstHorarioV.SelectedItemTemplate = new DataTemplate(LoadHoraTemplate);
        }

        /// <summary>
        /// The method is async void, so it must catch its own exceptions. The fixed point at a 200
        /// km radius is shown first and is restored on any failure. A successful fix zooms to 80 m
        /// around the device.
        /// </summary>
        private async void PosicionInicial()
        {
            double latitud = -0.970428;
            double longitud = -78.689607;
            try
            {
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)), true);
                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Best));
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(location.Latitude, location.Longitude), Distance.FromMeters(80)), true);
            }
            catch (FeatureNotEnabledException)
            {
                // When location services are off, the user is alerted before the wide view is
                // restored.
                await DisplayAlert("Alerta", "Debe habilitar el GPS para obtener su ubicación", "Aceptar");
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)), true);
            }
            catch (Exception)
            {
                MapaGoogle.MoveToRegion(MapSpan.FromCenterAndRadius(new Position(latitud, longitud), Distance.FromMeters(200000)), true);
            }
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The string is the subscriber object and the bool argument is ignored. Because this
            // runs on every appearance, OnDisappearing must remove it with the same string and
            // message.
            MessagingCenter.Subscribe<string, bool>("CitaEspecialPageSender", "Mapa", (sender, arg) =>
            {
                PosicionInicial();
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            MessagingCenter.Unsubscribe<string, bool>("CitaEspecialPageSender", "Mapa");
        }

        private void LstHorarioM_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            // Clearing the other list keeps the two slot lists from both showing a selection.
            LstHorarioV.SelectedItem = null;
        }

        private void LstHorarioV_ItemTapped(object sender, Syncfusion.ListView.XForms.ItemTappedEventArgs e)
        {
            LstHorarioM.SelectedItem = null;
        }
    }
}
