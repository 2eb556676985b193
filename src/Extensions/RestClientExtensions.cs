/*
 * Runs a RestSharp request synchronously and turns a missing response, missing data or a recorded
 * transport error into an exception. Every call, successful or not, is logged through Serilog with
 * the request and response as indented JSON. The finally block builds that entry from the
 * request's parameters and whatever response exists. It logs at Error level when the response
 * carries an exception and at Information level otherwise.
 */
using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using RestSharp;
using Serilog;

namespace Calrevel.Iiko.Pos.Extensions
{
    internal static class RestClientExtensions
    {
        /// <summary>
        /// Blocks on ExecuteAsync, so a caller on a single-threaded synchronization context can
        /// deadlock. Throws on a null response; unless throwOnError is false, also on null Data or
        /// any ErrorException, so a returned response then always has Data.
        /// </summary>
        public static RestResponse<T> Execute<T>(this RestClient client, RestRequest request, ILogger logger = null, bool throwOnError = true) where T : class
        {
            if (client  == null) throw new ArgumentNullException(nameof(client));
            if (request == null) throw new ArgumentNullException(nameof(request));

            // Declared outside the try so the finally block can log whatever was received,
            // including a response that then fails a check.
            RestResponse<T> response = null;

            try
            {
                response = client.ExecuteAsync<T>(request).GetAwaiter().GetResult();
                if (response == null) throw new WebException("Response is null.");
                // With throwOnError false, a response with null Data or an ErrorException is
                // returned unchanged, but it is still logged in finally.
                if (!throwOnError) return response;
                if (response.Data == null) throw new WebException("The server did not respond correctly to the request.");
                // Data is checked first, so a transport failure that also leaves Data null is
                // reported as the WebException above rather than as this ErrorException.
                if (response.ErrorException != null) throw response.ErrorException;
                return response;
            }
            catch (Exception exception)
            {
                // When ExecuteAsync threw or returned null, a response holding the exception is
                // built so that finally logs it at Error level. An existing response is kept as
                // is, so its own ErrorException decides the level.
                response ??= new RestResponse<T>
                {
                    ErrorException = exception,
                    ErrorMessage   = exception.Message
                };

                // Rethrows the original exception with its stack; the assignment above only feeds
                // the log.
                throw;
            }
            finally
            {
                // Parameters are grouped by type into name-to-value maps, and only the first URL
                // segment's value is kept. A body added with AddJsonBody has a different parameter
                // type, so it does not appear here.
                var body = new
                {
                    Resource         = request.Resource,
                    GetParameters    = request.Parameters?.Where(i => i.Type == ParameterType.GetOrPost).ToDictionary(item => item.Name, item => item.Value),
                    QueryParameters  = request.Parameters?.Where(i => i.Type == ParameterType.QueryString).ToDictionary(item => item.Name, item => item.Value),
                    UrlSegment       = request.Parameters?.Where(i => i.Type == ParameterType.UrlSegment).ToDictionary(item => item.Name, item => item.Value).FirstOrDefault().Value,
                };

                // A body that is not JSON, such as a plain-text error or an HTML page, is logged as text.
                object data;
                try
                {
                    // Parsing the content lets it nest as JSON inside the logged response rather
                    // than appear as one escaped string.
                    data = JsonConvert.DeserializeObject(response?.Content ?? string.Empty);
                }
                catch (JsonException)
                {
                    data = response?.Content;
                }

                // A header that comes more than once, such as Set-Cookie, is logged with its values joined.
                var responseSettings = new
                {
                    StatusCode    = response?.StatusCode,
                    Data          = data,
                    Headers       = response?.Headers?.GroupBy(item => item.Name).ToDictionary(group => group.Key, group => string.Join(", ", group.Select(item => item.Value))),
                    ErrorMessage  = response?.ErrorMessage,
                    ResponseStatus = response?.ResponseUri,
                };

                // response is never null here: the try either assigned it or the catch built one,
                // and the argument checks that can throw sit outside the try.
                if (response!.ErrorException != null)
                    logger?.Error(response.ErrorException, "{Method} {Path}{Query}\n\nRequest: {Request}\n\nResponse: {Response}",
                        request.Method.ToString().ToUpper(),
                        client.BuildUri(request).AbsolutePath,
                        client.BuildUri(request).Query,
                        JsonConvert.SerializeObject(body, Formatting.Indented),
                        JsonConvert.SerializeObject(responseSettings, Formatting.Indented));
                else
                    logger?.Information("{Method} {Path}{Query}\n\nRequest: {Request}\n\nResponse: {Response}",
                        request.Method.ToString().ToUpper(),
                        client.BuildUri(request).AbsolutePath,
                        client.BuildUri(request).Query,
                        JsonConvert.SerializeObject(body, Formatting.Indented),
                        JsonConvert.SerializeObject(responseSettings, Formatting.Indented));
            }
        }
    }
}
