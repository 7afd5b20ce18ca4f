using System.Collections.Generic;
using System.Threading.Tasks;

namespace dratatia.movil.Services.Request
{
    /// <summary>
    /// Interfaz del servicio de peticiones REST
    /// </summary>
    public interface IRequestService
    {
        /// <summary>
        /// Método para realizar una petición GET
        /// </summary>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <param name="flag">Indicador que envían las llamadas; no altera la petición</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        Task<TResult> GetAsync<TResult>(string uri, string token, bool flag);

        /// <summary>
        /// Método para realizar una petición GET con parámetros de consulta
        /// </summary>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="parameters">Parámetros que se añaden a la dirección como consulta</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <param name="flag">Indicador que envían las llamadas; no altera la petición</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        Task<TResult> GetAsync<TResult>(string uri, Dictionary<string, string> parameters, string token, bool flag = false);

        /// <summary>
        /// Método para realizar una petición POST
        /// </summary>
        /// <typeparam name="TRequest">Tipo del cuerpo de la petición</typeparam>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="data">Cuerpo de la petición</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        Task<TResult> PostAsync<TRequest, TResult>(string uri, TRequest data, string token);

        /// <summary>
        /// Método para realizar una petición POST cuya respuesta es del mismo tipo que el cuerpo
        /// </summary>
        /// <typeparam name="TResult">Tipo del cuerpo y de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="data">Cuerpo de la petición</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        Task<TResult> PostAsync<TResult>(string uri, TResult data, string token);

        /// <summary>
        /// Método para realizar una petición DELETE con cuerpo
        /// </summary>
        /// <typeparam name="TRequest">Tipo del cuerpo de la petición</typeparam>
        /// <typeparam name="TResult">Tipo de la respuesta</typeparam>
        /// <param name="uri">Dirección del servicio</param>
        /// <param name="data">Cuerpo de la petición</param>
        /// <param name="token">Token de autenticación, vacío para una petición anónima</param>
        /// <returns>Devuelve la respuesta deserializada</returns>
        Task<TResult> DeleteAsync<TRequest, TResult>(string uri, TRequest data, string token);
    }
}
