/*
 * Handles a password-recovery request. The command checks the entered Cedula locally in a fixed
 * order and, if it passes, posts a recovery notification request and shows the server's message.
 * Both success and any exception end with LogOut. PanelLoading is raised for the whole attempt and
 * lowered on the early returns and again in finally.
 */
using dratatia.movil.Models;
using dratatia.movil.Services.Authentication;
using dratatia.movil.Validations;
using dratatia.movil.ViewModels.Base;
using System;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace dratatia.movil.ViewModels.Logins
{
	public class RecuperarContrasenaViewModel : ViewModelBase
    {
        private string _cedula;
        public string Cedula
        {
            get { return _cedula; }
            set
            {
                _cedula = value;
                OnPropertyChanged("Cedula");
            }
        }


        private bool _panelLoading;
        public bool PanelLoading
        {
            get { return _panelLoading; }
            set
            {
                _panelLoading = value;
                OnPropertyChanged("PanelLoading");
            }

        }

        /// <summary>
        /// Built per instance from AppSettings.AuthenticationEndPoint when the view model is
        /// created, so later changes to that setting do not reach an existing instance.
        /// </summary>
        protected readonly string urlNotificacionCorreo = AppSettings.AuthenticationEndPoint + "authenticate/envioNotificacion";


        
        public RecuperarContrasenaViewModel()
        {
            
        }


        public  ICommand SolicitarRecuperacionCommand
        {
            get
            {
                return new Command(SolicitarRecuperacion);
            }
        }

        private async void SolicitarRecuperacion() {
            try {
                PanelLoading = true;
                // Trimming writes back through the setter, so the bound field shows the trimmed
                // text and every later check and the request use it.
                Cedula = Cedula?.Trim();
                if (Cedula == string.Empty || Cedula == null) {
                    await dialogService.ShowAlertAsync("Cédula requerida", "Alerta", "Aceptar");
                    this.PanelLoading = false;
                    return;
                }
                if (this.Cedula.Any(c => char.IsLetter(c))) {
                    await dialogService.ShowAlertAsync("La cédula no puede contener letras", "Alerta", "Aceptar");
                    this.PanelLoading = false;
                    return;
                }
                // Exactly ten characters are required because VerificaCedula reads indexes 0
                // through 9.
                if (Cedula.Length != 10) {/* Longitud incorrecta*/
                    await dialogService.ShowAlertAsync("Longitud incorrecta", "Alerta", "Aceptar");
                    this.PanelLoading = false;
                    return;
                }
                if (!VerificaCedula(Cedula.ToCharArray())) {
                    await dialogService.ShowAlertAsync("Cedula Incorrecta", "Alerta", "Aceptar");
                    this.PanelLoading = false;
                    return;
                }
                

                // Unlike the checks above, this return does not lower PanelLoading itself; the
                // finally block still does.
                if (!Helpers.UtilCrossPlataform.VerificarConexion())
                {
                    await dialogService.ShowAlertAsync("Verifique su conexión de internet", "Error", "Aceptar");
                    return;
                }
                var notReq = new NotificacionRequest
                {
                    documento = Cedula,
                    tipoNotificacion = "recuperacion",
                    empresaAplicacionId = AppSettings.EmpAppId.ToString()
                };
                // Sends the trimmed Cedula, the literal type "recuperacion" and the app id as
                // text; the response Mensaje is shown unchanged.
                var res = await requestService.PostAsync<NotificacionRequest, NotificacionResponse>(urlNotificacionCorreo, notReq, "");

                await dialogService.ShowAlertAsync(res.Mensaje, "Recuperación de contraseña", "Aceptar");
                await LogOut();
            }catch (Exception e)
            {
                
                await dialogService.ShowAlertAsync(await ObtenerMensaje(e.Message), "Error", "Aceptar");
                await LogOut();

            }finally
            {
                PanelLoading = false;
            }


        }
        /// <summary>
        /// Computes a check digit from the first nine digits and compares it with the tenth. Digits
        /// at even indexes are doubled, with 9 subtracted when the product exceeds 9, and digits at
        /// odd indexes are added unchanged. The check digit is 10 minus the sum mod 10, or 0 when
        /// the sum is a multiple of 10. Example: for 1234567897 the even terms are 2, 6, 1, 5, 9 =
        /// 23 and the odd digits are 2+4+6+8 = 20. The total 43 mod 10 is 3, so the check digit is
        /// 7, which matches. int.Parse throws on any non-digit character.
        /// </summary>
        public static bool VerificaCedula(char[] validarCedula)
        {
            int total = 0;/*Variable para la suma*/
            int par = 0;/*vaiable para los pares*/
            int impar = 0;/*variable para los impares*/
            int veri;/*validacion*/
            for (int i = 0; i < 9; i = i + 2)
            {
                total = 2 * (int.Parse(validarCedula[i].ToString()));/*se valida el numero par entero del vector validarCedula*/
                if (total > 9)
                { total = total - 9; }
                par = par + total;
            }
            for (int i = 1; i < 9; i = i + 2)
            {
                impar = impar + (int.Parse(validarCedula[i].ToString()));
            }


            total = par + impar;

            if (total % 10 != 0)
            {
                veri = 10 - ((total) % 10);
            }
            else { veri = 0; }
            if (veri == (int.Parse(validarCedula[9].ToString())))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    }
}
