using dratatia.movil.Services.Authentication;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace dratatia.movil.Services.Request
{
    /// <summary>
    /// Clase RequestService, realiza las peticiones REST con cuerpo JSON
    /// </summary>
    public class RequestService : IRequestService
    {
        /// <summary>
        /// Cliente HTTP compartido por todas las instancias del servicio
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// Método para realizar una petición GET
        /// </summary>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <param name="flag">Indicador que envían las llamadas; no altera la petición</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        public Task<TResult> GetAsync<TResult>(string uri, string token, bool flag)
        {
            return EnviarAsync<TResult>(HttpMethod.Get, uri, null, token);
        }

        /// <summary>
        /// Método para realizar una petición GET con parámetros de consulta
        /// </summary>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="parameters">Parámetros que se añaden a la dirección como consulta</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <param name="flag">Indicador que envían las llamadas; no altera la petición</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        public Task<TResult> GetAsync<TResult>(string uri, Dictionary<string, string> parameters, string token, bool flag = false)
        {
            string consulta = string.Join("&", parameters.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? string.Empty)));
            string direccion = consulta.Length == 0 ? uri : uri + (uri.Contains("?") ? "&" : "?") + consulta;

            return EnviarAsync<TResult>(HttpMethod.Get, direccion, null, token);
        }

        /// <summary>
        /// Método para realizar una petición POST
        /// </summary>
        /// <typeparam name="TRequest">Tipo del cuerpo de la petición</typeparam>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="data">Cuerpo de la petición</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        public Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string token)
        {
            return EnviarAsync<TResult>(HttpMethod.Post, uri, data, token);
        }

        /// <summary>
        /// Método para realizar una petición POST cuya respuesta es del mismo tipo que el cuerpo
        /// </summary>
        /// <typeparam name="TResult">Tipo del cuerpo y de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="data">Cuerpo de la petición</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        public Task<TResult> PostAsync<TResult>(string uri, TResult data, string token)
        {
            return EnviarAsync<TResult>(HttpMethod.Post, uri, data, token);
        }

        /// <summary>
        /// Método para realizar una petición DELETE con cuerpo
        /// </summary>
        /// <typeparam name="TRequest">Tipo del cuerpo de la petición</typeparam>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="data">Cuerpo de la petición</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        public Task<TResult> DeleteAsync<TRequest, TResult>(string uri, TRequest data, string token)
        {
            return EnviarAsync<TResult>(HttpMethod.Delete, uri, data, token);
        }

        #region Private METHODS

        /// <summary>
        /// Método que envía la petición y deserializa la respuesta
        /// </summary>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="metodo">Método HTTP</param>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="data">Cuerpo de la petición, null si no lleva cuerpo</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        private async Task<TResult> EnviarAsync<TResult>(HttpMethod metodo, string uri, object data, string token)
        {
            using (var request = new HttpRequestMessage(metodo, uri))
            {
                request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                if (!string.IsNullOrEmpty(token))
                {
                    request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
                }
                if (data != null)
                {
                    request.Content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");
                }

                using (HttpResponseMessage response = await httpClient.SendAsync(request))
                {
                    await HandleResponse(response);

                    string serialized = await response.Content.ReadAsStringAsync();
                    return JsonConvert.DeserializeObject<TResult>(serialized);
                }
            }
        }

        /// <summary>
        /// Método que valida el código de la respuesta
        /// </summary>
        /// <param name="response">Respuesta del servicio</param>
        /// <returns>Devuelve una operación de Task</returns>
        private async Task HandleResponse(HttpResponseMessage response)
        {
            if (!response.IsSuccessStatusCode)
            {
                string content = await response.Content.ReadAsStringAsync();

                // 401 y 403 cierran la sesión en los ViewModels; el resto lleva el cuerpo de la
                // respuesta como mensaje, que ObtenerMensaje interpreta como {"Message":"..."}.
                if (response.StatusCode == HttpStatusCode.Forbidden || response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    throw new ServiceAuthenticationException(content);
                }

                throw new HttpRequestException(content);
            }
        }
        #endregion
    }
}
