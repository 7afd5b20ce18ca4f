using FFImageLoading.Forms;
using FFImageLoading.Svg.Forms;
using dratatia.movil.Cache;
using dratatia.movil.Helpers;
using dratatia.movil.Language;
using dratatia.movil.Models;
using dratatia.movil.ModelsRequest;
using dratatia.movil.ModelsResponse;
using dratatia.movil.Services;
using dratatia.movil.Views.Navigation.Popups;
using dratatia.movil.Views.Navigation.Sidemenu;
using dratatia.movil.Views.Navigation.Tabs.Tabinformation;
using dratatia.movil.Views.Paciente;
using dratatia.movil.Views.Paciente.InformacionSaludSalud;
using dratatia.movil.Views.Paciente.InformacionSaludSalud.MedicamentosPorPaciente;
using dratatia.movil.Views.Paciente.InformacionSaludSalud.VacunasPorPaciente;
using dratatia.movil.Views.Paciente.SintomasEnfermedades.DiarioGrafico;
using dratatia.movil.Views.Paciente.TelemedicinaSignos.SignosVitales.GraficoSignos;
using dratatia.movil.Views.Paciente.TelemedicinaSignos.Teleinterconsulta;
using dratatia.movil.Views.PantallaRegistro.AtencionSalud.AtencionSalud;
using dratatia.movil.Views.PantallaRegistro.SignosVitales.ListaSignos.GraficoSignos;
using Rg.Plugins.Popup.Events;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SignosVitales = dratatia.movil.Views.Paciente.TelemedicinaSignos.SignosVitales.SignosVitales;

namespace dratatia.movil
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabHomeUserPage : ContentPage
    {
        #region constructor 
        public TabHomeUserPage()
        {
            InitializeComponent();
        }
        #endregion
        #region 
        private bool firstInitPage = true;
        #endregion
        #region 
        private PacientBD _usuarioLogin;
        #endregion
        #region SizeChanged
        /// <summary>
        /// Keeps each family card at a fixed fraction of the measured width, with 150 as the floor.
        /// For example, a width of 870 gives a WidthRequest of 870 / 5.8 = 150. A width of 150 or
        /// less gets 150 directly. Setting WidthRequest can raise SizeChanged again, so this must
        /// settle on a stable value.
        /// </summary>
        private void CuartaFila_SizeChanged(object sender, EventArgs e)
        {
            if (((StackLayout)sender).Width > 150)
                ((StackLayout)sender).WidthRequest = ((StackLayout)sender).Width / 5.8f;
            else
                ((StackLayout)sender).WidthRequest = 150;
        }//fin CuartaFila_SizeChanged
        #endregion
        #region PlantillaPaciente
        /// <summary>
        /// Builds one card per family member: avatar, relationship and full name. The bindings
        /// expect ImagenRelacionFamiliar, RelacionFamiliar and NombreCompleto, which
        /// CargarPacientes fills on each PacientBD.
        /// </summary>
        private DataTemplate CrearPlantillaPaciente()
        {
            return new DataTemplate(() =>
            {
                var cuartaFila = new StackLayout
                {
                    StyleId = "CuartaFila",
                    Margin = new Thickness(5),
                    VerticalOptions = LayoutOptions.Start,
                    WidthRequest = 150
                };
                // The width rule lives in CuartaFila_SizeChanged because the card's final width is
                // only known after layout.
                cuartaFila.SizeChanged += CuartaFila_SizeChanged;

                var imgAvatar = new SvgCachedImage
                {
                    StyleId = "ImgAvatar",
                    HeightRequest = 70,
                    HorizontalOptions = LayoutOptions.Center
                };
                imgAvatar.SetBinding(CachedImage.SourceProperty, "ImagenRelacionFamiliar");
                cuartaFila.Children.Add(imgAvatar);

                var lbRelacionFamiliar = new Label
                {
                    StyleId = "LbRelacionFamiliar",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                lbRelacionFamiliar.SetBinding(Label.TextProperty, "RelacionFamiliar");
                lbRelacionFamiliar.SetDynamicResource(Label.TextColorProperty, "SecundaryColor");
                cuartaFila.Children.Add(lbRelacionFamiliar);

                var lbNombreCompleto = new Label
                {
                    StyleId = "LbNombreCompleto",
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.Center
                };
                lbNombreCompleto.SetBinding(Label.TextProperty, "NombreCompleto");
                cuartaFila.Children.Add(lbNombreCompleto);

                return cuartaFila;
            });
        }
        #endregion
        #region OnAppearing
        /// <summary>
        /// The first visit does the full setup and loads local data. Later visits only refresh the
        /// appointments and reload patients from the server. The spinner and message are shown for
        /// the whole wait on both paths.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (firstInitPage)
            {
                FrameCircularProgress.IsVisible = NLblMsjDownload.IsVisible = true;
                firstInitPage = false;
                #region pongo en visible la opcion telemedina y vista programacion
                // Each pair of containers is set so exactly one is visible. Only the exact string
                // "1" counts as enabled, so null or any other value shows the non-highlighted
                // version.
                if (Constantes.HomeProfile.ProgramarCitaMedica == "1")
                {
                    ProgramarAzulContainer.IsVisible = true;
                    ProgramarContainer.IsVisible = false;
                }
                if (Constantes.HomeProfile.ProgramarCitaMedica != "1")
                {
                    ProgramarContainer.IsVisible = true;
                    ProgramarAzulContainer.IsVisible = false;
                }
                if (Constantes.HomeProfile.Telemedicina == "1")
                {
                    TelemedicinaAzulContainer.IsVisible = true;
                    TelemedicinaContainer.IsVisible = false;
                }
                if (Constantes.HomeProfile.Telemedicina != "1")
                {
                    TelemedicinaContainer.IsVisible = true;
                    TelemedicinaAzulContainer.IsVisible = false;
                }
                #endregion
                #region carga _usuarioLogin
                // This runs outside the try block. A missing auth record or an Id that Guid.Parse
                // rejects throws straight out of OnAppearing.
                var auth = AuthBDRead.GetByEmail(Settings.Email);
                _usuarioLogin = PacientBDRead.GetRecordById(Guid.Parse(auth.Id));
                // When InformacionPaciente is set, the patient selected in the home profile
                // replaces the logged-in account. Telemedicine rules and file lookups then apply
                // to that person.
                if (Constantes.HomeProfile.InformacionPaciente)
                {
                    _usuarioLogin= PacientBDRead.GetRecordById(Guid.Parse(Constantes.HomeProfile.PersonaSaludId));
                }
                #endregion
                // Both loads share one try block. An exception in the appointment lookup also
                // skips GetArchivos, and only the message is logged.
                try
                {
                    ExtraerCitasMedicasNoRealizasPorId();
                    GetArchivos();
                }
                catch (Exception ex)
                {
                    BaseDatos.Metodos.Methods.RegistrarBitacora("TabHomeUserPage.xaml.cs", "OnAppearing", DateTime.Now, null, ex.Message);
                }
                // The spinner stays for a fixed 5 seconds whether or not the loads above finished
                // sooner.
                await Task.Delay(5000);
                FrameCircularProgress.IsVisible = NLblMsjDownload.IsVisible = false;

            }
            else
            {
                FrameCircularProgress.IsVisible = NLblMsjDownload.IsVisible = true;
                // Waits 2 seconds before refreshing. CargarPacientes is async void and is not
                // awaited, so the spinner hides as soon as it starts its first awaited call,
                // before the server data arrives.
                await Task.Delay(2000);
                ExtraerCitasMedicasNoRealizasPorId();
                CargarPacientes();
                FrameCircularProgress.IsVisible = NLblMsjDownload.IsVisible = false;
            }
        }
        #endregion
        #region 
        #region TelemedicinaBtn_Clicked

        private async void TelemedicinaBtn_Clicked(object sender, EventArgs e)
        {
            var accessButton = sender as BaseButtonView;
            // The button disables itself through the Command when executed. TelemedicinaMetodo
            // turns all four controls back on at its end, which blocks repeated taps while
            // navigation or an alert is pending.
            accessButton.Command = new Command(() => { accessButton.IsEnabled = false; });
            await TelemedicinaMetodo();
        }//fin void TelemedicinaBtn_Clicked(object sender, EventArgs e)

        private async void TelemedicinaControlGesture_Tapped(object sender, EventArgs e)
        {
            var accessButton = sender as ControlGesture;
            accessButton.IsEnabled = false;
            await TelemedicinaMetodo();
        }//fin void TelemedicinaControlGesture_Tapped(object sender, EventArgs e)
        private async Task TelemedicinaMetodo()
        {
            // Genero 1 requires age 10 or more and the TeleInterconsulta flag. Genero 2 requires
            // age 18 or more and the GineoObstetra flag. Any other value does nothing except
            // re-enable the controls.
            switch (_usuarioLogin.Genero)
            {
                case 1:
                    if (_usuarioLogin.Edad < 10)
                    {
                        await DisplayAlert("Información", string.Format(AppResources.SoloEpadesMayoresAn, 10), AppResources.ButtonAlertOk);
                    }
                    else
                    {
                        if (Constantes.HomeProfile.TeleInterconsulta == "1")
                        {
                            await Navigation.PushAsync(new DrAndDr(), true);
                        }
                        else
                        {
                            await DisplayAlert("Información", AppResources.TeleinterconsultaNoEstaHabilitado, AppResources.ButtonAlertOk);
                        }
                    }
                break;
                case 2:
                    if (_usuarioLogin.Edad < 18)
                    {
                        await DisplayAlert("Información", string.Format(AppResources.SoloPadeMayoresAny, 18), AppResources.ButtonAlertOk);
                    }
                    else
                    {
                        if (Constantes.HomeProfile.GineoObstetra == "1")
                        {
                            await Navigation.PushAsync(new GineObstreta(), true);
                        }
                        else
                        {
                            await DisplayAlert("Información", AppResources.GineoObstetriciaNoHabilitado, AppResources.ButtonAlertOk);
                        }
                    }
                break;
            }
            // Reached on every branch, after the alert is dismissed or the push completes, so the
            // controls never stay disabled.
            TelemedicinaAzulBtn.IsEnabled = TelemedicinaBtn.IsEnabled = TelemedicinaControlGestureAzul.IsEnabled = TelemedicinaControlGesture.IsEnabled = true;
        }//fin private async Task TelemedicinaMetodo()
        #endregion
        #region FamiliarBtn
        private void FamiliarBtn_Tapped(object sender, TappedEventArgs e)
        {
            var bottomSheet = new BottomSheetPageListaPoblacionSalud();
            Navigation.PushPopupAsync(bottomSheet);
        }

        private void FamiliarTapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            var bottomSheet = new BottomSheetPageListaPoblacionSalud();
            Navigation.PushPopupAsync(bottomSheet);
        }
    #endregion

    private void ArchivosSwiperBaseButtonView_Tapped(object sender, EventArgs e)
        {
            // The handler removes itself after the first close. Without that, reopening the sheet
            // would add another subscription, and each close would push SwiperFileAdjuntosList
            // again.
            void abrirpagina(object s, PopupNavigationEventArgs args)
            {
                Navigation.PushAsync(new SwiperFileAdjuntosList());
                ((BottomSheetPageSwiperFileAdjuntos)s).BottomSheetPageSwiperFileAdjuntosClose -= abrirpagina;
            }
            var bottomSheet = new BottomSheetPageSwiperFileAdjuntos();
            bottomSheet.CenterPopL.IsVisible = true;
            // Cancel only recentres the popup. The list page opens solely through the close event
            // below.
            bottomSheet.RBtnCancelar.Clicked+= (s, evto) => { bottomSheet.CenterPopup(); };
            bottomSheet.BottomSheetPageSwiperFileAdjuntosClose += abrirpagina;
            Navigation.PushPopupAsync(bottomSheet);
            NMsgCentradoPop.IsVisible = true;
       
        }//fin private void ArchivosSwiperBaseButtonView_Tapped(object sender, EventArgs e)

        private void BaseBtnSwiperFile_Tapped(object sender, EventArgs e)
        {
            // Same self-removing pattern as above, but the close opens the selected-file sheet
            // instead of a page.
            void abrirpagina(object s, PopupNavigationEventArgs args)
            {
                Navigation.PushPopupAsync(new BottomSheetPageSwiperFileSeleccionadoObtener());
                ((BottomSheetPageSwiperFileAdjuntos)s).BottomSheetPageSwiperFileAdjuntosClose -= abrirpagina;
            }
            var bottomSheet = new BottomSheetPageSwiperFileAdjuntos();
            bottomSheet.CenterPopL.IsVisible = true;
            bottomSheet.BottomSheetPageSwiperFileAdjuntosClose += abrirpagina;
            Navigation.PushPopupAsync(bottomSheet);
            NMsgCentradoPop.IsVisible = true;
        }
        #endregion 
        #region CitaMedicaAgendadaBaseButtonView_Tapped
        private async void CitaMedicaAgendadaBaseButtonView_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new ProximaCita());
        }//fin void CitaMedicaAgendadaBaseButtonView_Tapped(object sender, EventArgs e)
        #endregion
        #region ExtraerCitasMedicasNoRealizasPorId
        private void ExtraerCitasMedicasNoRealizasPorId()
        {
            // Removes the rows added for a previous upcoming appointment before the card is
            // rebuilt, so refreshes do not stack them.
            EliminarControles();
            IconCitaMedicaTodoAlDia.IsVisible = true;
            var citasMedicas = CitasMedicasReadAgenda.GetRecordCitaMedicaReadAgendaPorPacienteId(Guid.Parse(Constantes.HomeProfile.PersonaSaludId));
            if (citasMedicas.Count > 0)
            {
                LInformacionCitaMedica.Text = AppResources.ProximaCitaMedica;
                CitaMedicaProximaMsgLblContainer.IsVisible = true;
                CitaMedicaProximaContainer.HeightRequest = 20; ;
                // The agenda record with the earliest FechaAtencion is treated as the next
                // appointment.
                var citasMedicasOrdenadas = citasMedicas.OrderBy(p => p.FechaAtencion).ToList().FirstOrDefault();
                RealizarCitasMedicaPendiente(citasMedicasOrdenadas);

            }
            else
            {
                LInformacionCitaMedica.Text = AppResources.SinProximaCitaMedica;
                CitaMedicaProximaMsgLblContainer.IsVisible = false;
                CitaMedicaProximaContainer.HeightRequest = 57;
                // With no pending agenda entry, the card shows how many appointments are dated now
                // or earlier. An empty list shows "0".
                var CitasMedicas = CitasMedicasRead.GetRecordCitaMedicaPorPacienteId(Guid.Parse(Constantes.HomeProfile.PersonaSaludId));
                if (CitasMedicas.Count == 0)
                {
                    NLblCitasMedicasRealizadas.Text = "0";
                    return;
                }
                // Fecha is parsed with the current culture, so a stored format the device culture
                // cannot read throws here.
                var CitasMedicasRealizadas = CitasMedicas.Where(p => DateTime.Parse(p.Fecha) <= DateTime.Now).ToList();
                NLblCitasMedicasRealizadas.Text = CitasMedicasRealizadas.Count + "";
            }
        }
        #endregion
        #region DesignFrameCitaMedicaNoIniciada
        private void EliminarControles()
        {
            // Only acts when the card has exactly 6 children. Removing index 4 twice drops the
            // last two and leaves 4, after which the condition is false for the remaining
            // iterations.
            for (int i = 0; i < CitaMedicaAgendadaBaseButtonView.Content.Children.Count; i++)
            {
                if (CitaMedicaAgendadaBaseButtonView.Content.Children.Count == 6)
                {
                    CitaMedicaAgendadaBaseButtonView.Content.Children.RemoveAt(4);
                    CitaMedicaAgendadaBaseButtonView.Content.Children.RemoveAt(4);
                }
            }
        }
        private void RealizarCitasMedicaPendiente(CitasMedicasReadAgenda citaMedica)
        {
            NLblProximaCitaNombreSolicitudCita.Text = citaMedica.NombreCompletoPaciente;
            NLblProximaCitaMedicaEspecialidad.Text = Convert.ToDateTime(citaMedica.FechaAtencion.ToString()).ToString(Constantes.FormatoFechaMostrarNew);
            NLblProximaCitaMedicaHora.Text = citaMedica.HoraAtencion.ToString();
            // Rebuilds the current time from the registration date format plus hour, minute and
            // second, which drops milliseconds. For an appointment one hour ahead, diferencia is
            // 3,600,000 ms. For a past appointment it is negative.
            var now = DateTime.Parse($"{DateTime.Now.ToString(Constantes.FormatoFechaRegistrar)} {DateTime.Now.Hour.ToString()}:{DateTime.Now.Minute.ToString()}:{DateTime.Now.Second.ToString()}");
            var diferencia =  Convert.ToDateTime(citaMedica.FechaAtencion.ToString()) - now;
            // The returned task is discarded, so a failure while scheduling the reminder does not
            // reach this method.
            _ = DependencyService.Get<ISaveFile>().generarNotificacion(citaMedica.Id, AppResources.RecordatorioCitaMedica, AppResources.RecordatorioCitaMedica, citaMedica.Medio, diferencia.TotalMilliseconds);
            // IdClinica 0 is shown as a virtual appointment. Any other value is shown as in-person
            // with the extra centre message.
            if (citaMedica.IdClinica == 0)
            {
                NImagenMedioAtencion.Source = "iconovirtual.png";
                NLblMedioAtencion.Text = AppResources.MsgAtendidaPor + " " + citaMedica.nombreMedicoAsignado;
                return;
            }
            NImagenMedioAtencion.Source = "IconoPresencial.png";
            NLblMedioAtencion.Text = (AppResources.MsgAtendidaPor + " " + citaMedica.nombreMedicoAsignado+ " " + AppResources.MsgQueAlgunosCentroVacunacion);
        }
        #endregion
        #region GetArchivos
        private void GetArchivos()
        {
            // PerfilId must parse as a Guid. The frame stays hidden when no file record exists for
            // the profile.
            var swiperFile = SwiperFileBDRead.GetPerfilId(Guid.Parse(_usuarioLogin.PerfilId));
            
            if (swiperFile != null)
            {
                FrameSwiperFile.IsVisible = true;

                // The button icon changes only when at least one file is attached. An empty list
                // keeps the default icon.
                if (swiperFile.ListaArchivos.Count>0)
                {
                    BaseBtnSwiperFile.IconText = "\xeb23";
                }
            }
        }//fin void GetArchivos()
        #endregion
        #region CargarPacientes
        /// <summary>
        /// Replaces the local patient table with the server list for the account email. Offline,
        /// empty and failing responses each show their own alert and leave _usuarioLogin unchanged.
        /// </summary>
        private async void CargarPacientes()
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.Internet)
                {
                    List<PacientBD> lstpacientes;

                    var resp = await PacienteRequest.GetPacienteListId(Constantes.Email);
                    if (resp != null && resp.Count > 0)
                    {
                        TiposPacienteResponse resultTiposPaciente;
                        // The local table is cleared before the loop. If a type lookup below
                        // throws, the catch runs with the table already empty and nothing
                        // inserted.
                        PacientBDRead.DeleteAll();
                        lstpacientes = new List<PacientBD>();

                        foreach (var item in resp)
                        {
                            // One request per patient, run one after another, so load time grows
                            // with the number of family members.
                            resultTiposPaciente = await TPaciente_Service.GetListById(item.TipoPaciente);

                            lstpacientes.Add(new PacientBD
                            {
                                Id = item.Id,
                                UsuarioId = item.UsuarioId,
                                NumeroAfiliacion = item.NumeroAfiliacion,
                                FechaRegistro = item.FechaRegistro,
                                EstablecimientoId = item.EstablecimientoId,
                                Establecimiento = item.Establecimiento,
                                PerteneceReserva = item.PerteneceReserva,
                                CentroEducativoId = item.CentroEducativoId,
                                EsDocente = item.EsDocente == true ? 1 : 0,
                                TipoDocenteId = item.TipoDocenteId,
                                Docente = item.EsDocente == true ? !string.IsNullOrEmpty(item.Docente) ? item.Docente : "" : "",
                                TipoPacienteId = item.TipoPaciente,
                                TipoPaciente = resultTiposPaciente.Tipo,
                                TipoDniDni = item.TipoDocumentoIdentidadId,
                                Establecimiento_Docente = item.EsDocente == true ? item.CentroEducativo + " - " + item.NivelEducativo + " - " + item.Grado + " - " + item.Seccion : item.Establecimiento_Docente,
                                Observacion_Establecimiento = string.IsNullOrEmpty(item.ObservacionPaciente) ? null : item.ObservacionPaciente,
                                InstitucionId = item.InstitucionId,
                                Nombres = item.Nombres,
                                Apellidos = item.Apellidos,
                                Edad = item.Edad,
                                Email = item.Email,
                                FechaNacimiento = item.FechaNacimiento,
                                Genero = 1,
                                NumeroDocumentoIdentidad = item.NumeroDocumentoIdentidad,
                                TipoDocumentoIdentidadDescripcion = item.TipoDocumentoIdentidad,
                                TipoDocumentoIdentidadSigla = item.Sigla,
                                TipoDocumentoIdentidad = item.Sigla,
                                TipoDocumentoIdentidadId = item.TipoDocumentoIdentidadId,
                                DescripcionGenero = "item.Generos_Responses.Descripci",
                                SiglaGenero = "item.Generos_Responses.Descripci".Substring(0, 1),
                                EstadoCivilId = item.EstadoCivilId,
                                EstadoCivilDescripcion = "item.List_EstadosCivil_Responses.Descripci",
                                TElefono1 = item.Telefono1,
                                Telefono2 = item.Telefono2,
                                FechaCrea = item.FechaCrea,
                                UsuarioCrea = item.UsuarioCrea,
                                FechaModif = item.FechaModif,
                                UsuarioModif = item.UsuarioModif,
                                FormField = item.FormField,
                                CodigoSeguro = item.CodigoSeguro,
                                Activo = item.Activo,
                                RelacionFamiliar = item.Relacion,
                                ImagenRelacionFamiliar = item.Relacion.ToLower() == "titular" ? "Titular.png" : "Familiares.png",
                                EsPaciente = item.EsPaciente,
                                PerfilId = item.Activo ? Constantes.Id_Perfil_Paciente : Constantes.Id_Perfil_Eps,
                                NombreCompleto = $"{item.Nombres} {item.Apellidos}",
                                Archivo = string.IsNullOrEmpty(item.Archivo) ? Constantes.AvatarAlt : item.Archivo
                            });

                        }

                        // Everything is inserted in one call after the loop, so a failed lookup
                        // leaves no partial list behind.
                        PacientBDRead.InsertAll(lstpacientes);
                        // Re-reads the selected patient from the freshly inserted rows so later
                        // telemedicine checks use the server's age and sex.
                        ActualizarUsuarioLogin();
                        return;
                    }
                    await DisplayAlert(AppResources.TituloAlert, "Respuesta vacia", AppResources.ButtonAlertOk);
                    return;
                }
                await DisplayAlert(AppResources.TituloAlert, AppResources.InstruccionesConexionBd, AppResources.ButtonAlertOk);
            }
            catch (Exception ex)
            {
                BaseDatos.Metodos.Methods.RegistrarBitacora("TabHomeUserPage.xaml.cs", "CargarPacientes", DateTime.Now, null, ex.Message);
                await DisplayAlert(AppResources.TituloAlert, AppResources.ErrorConexionBd, AppResources.ButtonAlertOk);
            }
        }
                #endregion
        #region ActualizarUsuarioLogin
        private void ActualizarUsuarioLogin()
        {
            _usuarioLogin = PacientBDRead.GetRecordById(Guid.Parse(Constantes.HomeProfile.PersonaSaludId));
        }
        #endregion
    }
}
