using Calrevel.Iiko.Pos.Extensions;
using Calrevel.Iiko.Pos.Models;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace Calrevel.Iiko.Pos
{
    internal class IikoPosAuthenticator : IAuthenticator
    {
        private const string LoginRoute = "api/v2/getAccessToken";
        private const string UserNameParametrKey = "userName";
        private const string PasswordParametrKey = "password";
        private const string AccessTokenHeaderKey = "AccessToken";
        private const string ContentTypeHeaderKey = "Content-Type";
        private const string ContentTypeHeaderValue = "application/json";

        private readonly ILogger Logger;
        private readonly Uri BaseUri;
        private readonly IikoPosAuthenticateData AuthData;
        /// <summary>
        /// Tokens and their login times are static and kept per server and login, so every
        /// authenticator in the process for one account shares its token and no server gets another's.
        /// </summary>
        private static readonly ConcurrentDictionary<(Uri, string), (string Token, DateTime Time)> AuthTokens = new();

        public IikoPosAuthenticator(Uri baseUri,
            IikoPosAuthenticateData authData,
            ILogger logger = null)
        {
            Logger = logger;
            AuthData = authData;
            BaseUri = baseUri;
        }

        public ValueTask Authenticate(RestClient client,
            RestRequest request)
        {
            try
            {
                // A token is reused for eight minutes after it was fetched; an empty or whitespace
                // token forces a fresh login.
                var key = (BaseUri, AuthData.Login);
                AuthTokens.TryGetValue(key, out var auth);
                if (string.IsNullOrWhiteSpace(auth.Token)
                    || auth.Time.AddMinutes(8) < DateTime.Now)
                {
                    // Login goes through a separate client without an authenticator, otherwise
                    // fetching the token would recurse into this method. A non-OK reply is returned,
                    // not thrown, so that the checks below read its status. It is not logged by the
                    // helper, as its query holds the password; the catches below log its failures.
                    using var authClient = new RestClient(BaseUri);
                    var authRequest = new RestRequest(LoginRoute)
                        .AddParameter(UserNameParametrKey, AuthData.Login)
                        .AddParameter(PasswordParametrKey, AuthData.Password);
                    var response = authClient.Execute<object>(authRequest, null, throwOnError: false);
                    // The reply body is the bare token in JSON quotes; stripping every quote
                    // leaves the raw token string.
                    var content = response.Content?.Replace("\"", string.Empty);
                    if (response.StatusCode != HttpStatusCode.OK)
                    {
                        // Only a non-OK reply mentioning "wrong" is reported as bad credentials;
                        // any other failure becomes a generic exception.
                        if (content?.ToLower().Contains("wrong") == true)
                        {
                            throw new AuthenticationException("Wrong pos user name or password.");
                        }
                        else
                        {
                            throw new Exception("Authentication failed.", response.ErrorException);
                        }
                    }

                    // The token and time are set only after an OK reply, so a failed login keeps
                    // the previous token.
                    auth = (content, DateTime.Now);
                    AuthTokens[key] = auth;
                }

                request.AddHeader(AccessTokenHeaderKey, auth.Token)
                    .AddHeader(ContentTypeHeaderKey, ContentTypeHeaderValue);

                return default;
            }
            catch (AuthenticationException ex)
            {
                Logger?.Warning("Wrong user name {Login} or password", AuthData.Login);

                // Failures are returned as a faulted task rather than thrown, so the caller sees
                // them when awaiting.
                return new ValueTask(Task.FromException(ex));
            }
            catch (Exception ex)
            {
                Logger?.Error(ex, ex.Message);

                return new ValueTask(Task.FromException(ex));
            }
        }
    }
}
