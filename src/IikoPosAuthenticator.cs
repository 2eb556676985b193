using Calrevel.Iiko.Pos.Extensions;
using Calrevel.Iiko.Pos.Models;
using RestSharp;
using RestSharp.Authenticators;
using Serilog;
using System;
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
        /// The token and its time are static, so every authenticator instance in the process shares
        /// one token regardless of which server or credentials it was built with.
        /// </summary>
        private static string AuthToken;
        private static DateTime LastAuthTime;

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
                if (string.IsNullOrWhiteSpace(AuthToken)
                    || LastAuthTime.AddMinutes(8) < DateTime.Now)
                {
                    // Login goes through a separate client without an authenticator, otherwise
                    // fetching the token would recurse into this method. A non-OK reply is returned,
                    // not thrown, so that the checks below read its status.
                    var authClient = new RestClient(BaseUri);
                    var authRequest = new RestRequest(LoginRoute)
                        .AddParameter(UserNameParametrKey, AuthData.Login)
                        .AddParameter(PasswordParametrKey, AuthData.Password);
                    var response = authClient.Execute<object>(authRequest, Logger, throwOnError: false);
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
                            throw new Exception("Authentication failed.");
                        }
                    }

                    // The token and time are set only after an OK reply, so a failed login keeps
                    // the previous token.
                    AuthToken = content;
                    LastAuthTime = DateTime.Now;
                }

                request.AddHeader(AccessTokenHeaderKey, AuthToken)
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
