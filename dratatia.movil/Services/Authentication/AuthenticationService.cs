/*
 * Signs a user in against the authentication API and caches the returned token, role ids and user
 * profile in AppSettings, where IsAuthenticated later reads the token back. LoginAsync posts the
 * credentials plus device details through AcquireTokenAsync. It then stores the token and uses it
 * to fetch the user record from the same authentication URI, so the token has to be saved before
 * that second call. Any exception raised along the way is replaced by a
 * ServiceAuthenticationException with no content.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;

using Xamarin.Forms;
using Xamarin.Essentials;

using dratatia.movil.ViewModels.Base;
using dratatia.movil.Models;
using System.Linq;
using dratatia.movil.Services.Request;
using dratatia.movil.Helpers;

namespace dratatia.movil.Services.Authentication
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly IRequestService requestService;
        public bool IsAuthenticated
        {
            get
            {
                // Authentication here means only that a non-empty token is cached; its expiry is
                // not checked.
                return !string.IsNullOrEmpty(AppSettings.Token); 
            }
        }

        /// <summary>
        /// Routes are appended to authUri by plain string concatenation, so the configured endpoint
        /// must end with a slash, or "usuario" would be glued onto its last segment.
        /// </summary>
        private readonly Uri authUri = new Uri(AppSettings.AuthenticationEndPoint);
        private readonly Uri baseUri = new Uri(AppSettings.BaseURL );

        public AuthenticationService()
        {
            // The request service is resolved at construction, so it must already be registered in
            // the locator when this service is created.
            requestService = Locator.Instance.Resolve<IRequestService>();
        }

        public async Task<bool> LoginAsync(string userName, string password, string playerId)
        {
            bool autenticado = false;
            try
            {
                //Login a la API
                TokenModel responseToken = await AcquireTokenAsync(userName, password, playerId);
                // With an empty token, nothing is stored, the profile is not loaded and the result is false.
                if (!string.IsNullOrEmpty(responseToken.Token))
                {
                    //Consumir API para cargar el objeto Usuario
                    string uriMethod = authUri.ToString() + "usuario";

                    AppSettings.Token = responseToken.Token;
                    Application.Current.Properties["_Token"] = responseToken.Token;

                    // Only the first role's RolId is kept; with an empty list the role ids keep
                    // whatever values they had before.
                    if (responseToken.RolUsuarios.Count > 0)
                    {
                        AppSettings.RolId = responseToken.RolUsuarios.FirstOrDefault().RolId;
                        // The id is read from the token's "UsuarioEmpresaAplicacionRolId" claim as
                        // a long and then narrowed to int. A value outside Int32 range makes
                        // Convert.ToInt32 throw, which the catch turns into
                        // ServiceAuthenticationException.
                        AppSettings.UsuarioEmpresaAplicacionRolIdUnico = Convert.ToInt64(
                            UtilCrossPlataform.DecodeJWT(responseToken.Token, "UsuarioEmpresaAplicacionRolId"));
                        AppSettings.UsuarioEmpresaAplicacionRolId = Convert.ToInt32(AppSettings.UsuarioEmpresaAplicacionRolIdUnico);
                    }

                    Usuario userLogin = await requestService.GetAsync<Usuario>(uriMethod, AppSettings.Token, false);
                    if (userLogin != null)
                    {
                        AppSettings.UsuarioId = userLogin.UsuarioId;
                        AppSettings.SetModelo(userLogin);
                        // The same person id is stored as both PersonaId and PacienteId, so the
                        // signed-in user is also treated as the patient.
                        AppSettings.PersonaId = AppSettings.PacienteId = userLogin.PersonaId;
                        AppSettings.EstablecimientoId = userLogin.EstablecimientoId;
                        // Empty or null name parts are skipped before joining, e.g. "Ana", null,
                        // "Ruiz", "" gives "Ana Ruiz".
                        AppSettings.Persona = AppSettings.Paciente = string.Join(" ", new[] { userLogin.PrimerNombre, userLogin.SegundoNombre, userLogin.PrimerApellido, userLogin.SegundoApellido }.Where(n => !string.IsNullOrEmpty(n)));
                        AppSettings.PacientePrimerNombre = userLogin.PrimerNombre;
                        if (userLogin.Medico != null) AppSettings.SetModelo(userLogin.Medico);
                    };

                    // Login counts as successful once a token arrives, even if the profile request
                    // returned null.
                    autenticado = true;
                }
            }
            catch (Exception)
            {
                // The caught exception is dropped, so callers cannot tell rejected credentials
                // from a network failure.
                throw new ServiceAuthenticationException();
            }
            
            return autenticado;
        }

        /// <summary>
        /// This only mirrors IsAuthenticated in a completed task; the server is not contacted.
        /// </summary>
        public Task<bool> UserIsAuthenticatedAndValidAsync()
        {
            if (!IsAuthenticated)
                return Task.FromResult(false);
            
            return Task.FromResult(true);
        }

        #region Private METHODS

        private async Task<TokenModel> AcquireTokenAsync(string loginName, string password, string playerId)
        {
            // read identity values and create request body
            string uriMethod = authUri.ToString() + "authenticate/login";
            var body = new TokenRequest
            {
                UserName = loginName,
                Password = password,
                empAppId = AppSettings.EmpAppId,
                sistemaOperativo = DeviceInfo.Platform.ToString(),
                version = DeviceInfo.VersionString,
                macAddr = UtilCrossPlataform.ObtenerMac(),
                ipAddr = UtilCrossPlataform.ObtenerIp(),
                playerId = playerId
            };

            // The login call is sent with an empty token string because no token exists yet.
            return await requestService.PostAsync<TokenRequest, TokenModel>(uriMethod, body, "");
        }

        private async Task HandleResponse(HttpResponseMessage response)
        {
            // Successful responses pass without the body being read; otherwise the body becomes
            // the exception message.
            if (!response.IsSuccessStatusCode)
            {
                string content = await response.Content.ReadAsStringAsync();

                if (response.StatusCode == System.Net.HttpStatusCode.Forbidden || response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    // A 401 or 403 is raised as a plain Exception, while every other failure
                    // status becomes HttpRequestException.
                    throw new Exception(content);
                }

                throw new HttpRequestException(content);
            }
        }
        #endregion
    }

    /// <summary>
    /// Content is set only by the string constructor; LoginAsync uses the parameterless one, so
    /// Content is null there.
    /// </summary>
    public class ServiceAuthenticationException : Exception
    {
        public string Content { get; }

        public ServiceAuthenticationException()
        { }

        public ServiceAuthenticationException(string content)
        {
            Content = content;
        }
    }
}
