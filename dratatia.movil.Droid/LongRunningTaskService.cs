// The Android head's background task that the patient home starts and stops ("Aceptar" /
// "Detener" in TabHomeUserPage send StartLongRunningTaskMessage / StopLongRunningTaskMessage):
// the isolation tracking. While it runs it reads the device's position every
// AppSettings.MinutosIntervaloTracking minutes and reports it to the home with TickedMessage;
// stopped, it sends CancelledMessage. AppSettings.EsServicioIniciado tells whether it runs.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace dratatia.movil.Droid
{
    public class LongRunningTaskService
    {
        /// <summary>
        /// One service per process, as on the phone; MessagingCenter holds it only weakly.
        /// </summary>
        static readonly LongRunningTaskService Instancia = new LongRunningTaskService();
        static bool suscrito;

        CancellationTokenSource cts;

        /// <summary>
        /// Subscribes (once) the start and stop messages that the home sends.
        /// </summary>
        public static void Suscribir()
        {
            if (suscrito)
                return;
            suscrito = true;
            MessagingCenter.Subscribe<StartLongRunningTaskMessage>(Instancia, "StartLongRunningTaskMessage", message => Instancia.Iniciar());
            MessagingCenter.Subscribe<StopLongRunningTaskMessage>(Instancia, "StopLongRunningTaskMessage", message => Instancia.Detener());
        }

        void Iniciar()
        {
            if (cts != null)
                return;
            cts = new CancellationTokenSource();
            AppSettings.EsServicioIniciado = true;
            _ = Seguir(cts.Token);
        }

        void Detener()
        {
            if (cts == null)
                return;
            cts.Cancel();
            cts = null;
            AppSettings.EsServicioIniciado = false;
            MessagingCenter.Send(new CancelledMessage(), nameof(CancelledMessage));
        }

        async Task Seguir(CancellationToken token)
        {
            try
            {
                while (!token.IsCancellationRequested)
                {
                    string mensaje;
                    try
                    {
                        var locacion = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                        mensaje = string.Format(CultureInfo.InvariantCulture, "{0:HH:mm} Ubicación {1:0.0000}, {2:0.0000}", DateTime.Now, locacion.Latitude, locacion.Longitude);
                    }
                    catch (Exception ex)
                    {
                        mensaje = ex.Message;
                    }
                    if (token.IsCancellationRequested)
                        break;
                    MessagingCenter.Send(new TickedMessage { Message = mensaje }, nameof(TickedMessage));
                    await Task.Delay(TimeSpan.FromMinutes(AppSettings.MinutosIntervaloTracking), token);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
