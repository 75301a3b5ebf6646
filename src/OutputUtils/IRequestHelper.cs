using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace OutputUtils
{
    /// <summary>
    /// Class to encapsulate common things like easy access to production environment
    /// and helpers for making requests that will return a 200. (Because in some circumstances
    /// we need to allow redirects)
    /// </summary>
    public interface IRequestHelper : IDisposable
    {
        /// <summary>
        /// Authenticates the requests
        /// </summary>
        void AuthenticateRequests( string accessToken );

        /// <summary>
        /// Make a GET Request asynchronously and get the response string
        /// </summary>
        /// <param name="endpoint">Endpoint to call</param>
        /// <returns>String response if call is success else null</returns>
        Task<string> SendGetRequestAsync( string endpoint );

        /// <summary>
        /// Gets the HttpClient being used to send requests
        /// </summary>
        HttpClient GetHttpClient();

        /// <summary>
        /// Get HttpResponseMessage For Given Endpoint
        /// </summary>
        /// <param name="endpoint">Endpoint</param>
        /// <returns>Response</returns>
        Task<HttpResponseMessage> SendGetRequestResponseMessageAsync( string endpoint );
    }
}
