/*
 * Shows a call screen for one of two numbers, chosen in the constructor from
 * AppSettings.NumeroMarcado, and dials it through LlamarCommand. The emergency variant sets the
 * 911 image, its texts and EmergenciaIsVisible, while the BRILALINNumero variant sets the
 * call-center texts and BrilalinIsVisible. The constructor then sets NumeroMarcado back to
 * BRILALINNumero. A caller that wants the emergency variant, as CovidViewModel does, must
 * therefore set it again before each navigation.
 */
using dratatia.movil.ViewModels.Base;
using System;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Triage
{
    public class LlamarViewModel : ViewModelBase
    {
        /// <summary>
        /// Embedded-resource prefix; only the emergency variant builds an image from it.
        /// </summary>
        private readonly string RUTA = "resource://dratatia.movil.Styles.";
        private string _mensajeUno;
        private string _mensajeDos;
        private string _mensajeTres;
        private string _imagen;
        private string _textoBoton;
        private bool _brilalinIsVisible;
        private bool _emergenciaIsVisible;

        /// <summary>
        /// The number that Llamar dials; it stays null when NumeroMarcado matches neither known
        /// number.
        /// </summary>
        public string numeroActual { get; set; }

        public string MensajeUno
        {
            get => _mensajeUno;
            set
            {
                _mensajeUno = value;
                OnPropertyChanged(nameof(MensajeUno));
            }
        }

        public string MensajeDos
        {
            get => _mensajeDos;
            set
            {
                _mensajeDos = value;
                OnPropertyChanged(nameof(MensajeDos));
            }
        }

        public string MensajeTres
        {
            get => _mensajeTres;
            set
            {
                _mensajeTres = value;
                OnPropertyChanged(nameof(MensajeTres));
            }
        }

        public string Imagen
        {
            get { return _imagen; }
            set
            {
                _imagen = value;
                OnPropertyChanged(nameof(Imagen));
            }
        }


        public string TextoBoton
        {
            get { return _textoBoton; }
            set
            {
                _textoBoton = value;
                OnPropertyChanged(nameof(TextoBoton));
            }
        }

        public bool BrilalinIsVisible
        {
            get { return _brilalinIsVisible; }
            set
            {
                _brilalinIsVisible = value;
                OnPropertyChanged(nameof(BrilalinIsVisible));
            }
        }

        public bool EmergenciaIsVisible
        {
            get { return _emergenciaIsVisible; }
            set
            {
                _emergenciaIsVisible = value;
                OnPropertyChanged(nameof(EmergenciaIsVisible));
            }
        }



        public ICommand LlamarCommand => new Command(Llamar);


        public LlamarViewModel()
        {

            // If NumeroMarcado matches neither number, no branch runs: the texts and numeroActual
            // stay null and both visibility flags stay false.
            if (AppSettings.NumeroMarcado == AppSettings.NumeroEmergencia)
            {
                numeroActual = AppSettings.NumeroEmergencia;
                Imagen = RUTA + "911.svg";
                MensajeUno = "911 Línea de Emergencia";
                MensajeDos = "Comunícate con el Servicio Integrado de Seguridad";
                TextoBoton = "Llamar al 911";


                EmergenciaIsVisible = true;
                BrilalinIsVisible = false;
            }
            else if (AppSettings.NumeroMarcado == AppSettings.BRILALINNumero)
            {
                // This variant sets no Imagen, and it is the only one that sets MensajeTres.
                numeroActual = AppSettings.BRILALINNumero;
                MensajeUno = "Llámenos al 171";
                MensajeDos = "Comunícate con nuestro Call Center para recibir atención personalizada y resolver cualquier duda.";
                MensajeTres = "www.citas.example";
                TextoBoton = "Llamar al 171";

                EmergenciaIsVisible = false;
                BrilalinIsVisible = true;
            }

            // Reset on every construction, whichever branch ran, so the next LlamarViewModel shows
            // the BRILALINNumero variant unless a caller sets the emergency number first.
            AppSettings.NumeroMarcado = AppSettings.BRILALINNumero;
        }



        /// <summary>
        /// Opens the dialer with numeroActual. A device without a dialer gets a specific alert, and
        /// any other error shows its message.
        /// </summary>
        private async void Llamar()
        {
            try
            {
                PhoneDialer.Open(numeroActual);
            }
            catch (FeatureNotSupportedException)
            {
                await dialogService.ShowAlertAsync("La App de marcación no es compatible con este dispositivo", "Error", "Aceptar");
            }
            catch (Exception ex)
            {
                await dialogService.ShowAlertAsync(ex.Message, "Error", "Aceptar");
            }
        }
    }
}
