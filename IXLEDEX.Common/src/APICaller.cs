/*
 * Sends one GET or PUT to a data-sync endpoint through one HttpClient that lives as long as the
 * object, then sorts the reply by status code. Each call of APIValidate rewrites the client's
 * default headers with the API key, a fresh request id, serial, version and CP, so headers from
 * one call do not carry into the next. Replies of 200, 201, 204, 400 and 500 are logged and
 * returned for the caller to inspect. 401, 403, 404 and every other code are logged and then
 * raised as an exception.
 */
using VeldeBex;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace IXLEDEX.Common
{
    public class APICaller
    {

        /// <summary>
        /// Headers are set on this shared client rather than on each request, so calls on one
        /// instance need to run one after another.
        /// </summary>
        HttpClient _client;

        /// <summary>
        /// Holds the latest reply. It starts as an empty message whose status code is 200.
        /// </summary>
        HttpResponseMessage _httpResponse;

        public APICaller()
        {
            _client = new HttpClient();
            _httpResponse = new HttpResponseMessage();
        }

        public HttpResponseMessage APIValidate(string apiKey, string url, string CP, string version, string serial, string method,string jsonString)
        {
            // A whitespace-only value counts as empty, and the message is logged before the throw.
            if (string.IsNullOrWhiteSpace(apiKey) || string.IsNullOrWhiteSpace(url))
            {
                Logger.LogToFile("Either APIKey or URL must not be empty.");
                throw new Exception("Either APIKey or URL must not be empty.");
            }

            Guid requestID = Guid.NewGuid();

            // Clearing first drops the previous call's key and request id, because Add would
            // otherwise append a second value under each header name.
            _client.DefaultRequestHeaders.Accept.Clear();
            _client.DefaultRequestHeaders.Clear();

            // BaseAddress cannot be changed once the client has sent a request, so later calls
            // keep the first URL as base. Each request still goes to the url passed in, and an
            // absolute url overrides the base.
            if (_client.BaseAddress == null)
            {
                _client.BaseAddress = new Uri(url);
            }
            _client.DefaultRequestHeaders.Add("datasync_api_key", apiKey);
            _client.DefaultRequestHeaders.Add("x_request_id", requestID.ToString());
            _client.DefaultRequestHeaders.Add("x_serial", serial);
            _client.DefaultRequestHeaders.Add("x_version", version);
            _client.DefaultRequestHeaders.Add("x_cp", CP);
            // Only the exact uppercase strings GET and PUT send anything, and .Result blocks the
            // thread until the reply arrives. Any other method value sends nothing, and the switch
            // reads whatever _httpResponse already held.
            if (method == "GET")
            {
                _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _httpResponse = _client.GetAsync(url).Result;
            }
            else if (method == "PUT")
            {
                var content = new StringContent(jsonString, Encoding.UTF8, "application/json");
                _httpResponse = _client.PutAsync(url, content).Result;
            }


            switch ((int)_httpResponse.StatusCode)
            {
                case (int)System.Net.HttpStatusCode.Created:
                case (int)System.Net.HttpStatusCode.OK:
                case (int)System.Net.HttpStatusCode.NoContent:
                    //call successful. return information.
                    Logger.LogToFile($"API call response Status : {(int)_httpResponse.StatusCode}");
                    break;

                // A 400 does not throw, so the caller receives the response and must read its body
                // to learn what was rejected.
                case (int)System.Net.HttpStatusCode.BadRequest:
                    Logger.LogToFile($"API call response Status : {(int)_httpResponse.StatusCode}");
                     break;
                case (int)System.Net.HttpStatusCode.Unauthorized:
                    Logger.LogToFile($"API call response Status : {(int)_httpResponse.StatusCode}");
                    throw new Exception($"StatusCode:{(int)_httpResponse.StatusCode}(Unauthorized).The request has not been applied because it lacks valid authentication credentials for the target resource.");

                case (int)System.Net.HttpStatusCode.Forbidden:
                    Logger.LogToFile($"API call response Status : {(int)_httpResponse.StatusCode}");
                    throw new Exception($"StatusCode : {(int)_httpResponse.StatusCode}(Forbidden).Authentication Failed");


                case (int)System.Net.HttpStatusCode.NotFound:
                    Logger.LogToFile($"API call response Status : {(int)_httpResponse.StatusCode}");
                    throw new Exception("The origin server did not find a current representation for the target resource.\nPlease check the URL and try again.");
                case (int)System.Net.HttpStatusCode.InternalServerError:
                    Logger.LogToFile($"API call response Status : {(int)_httpResponse.StatusCode}");
                    break;

                default: //we should never go here, but if we do, there's a problem.

                    Logger.LogToFile($"API call response Status : {(int)_httpResponse.StatusCode}");

                    throw new Exception($"Status:{(int)_httpResponse.StatusCode}.The server is currently unable to handle the request due to a temporary overload or scheduled maintenance.");
            }

            return _httpResponse;
        }
    }
}
