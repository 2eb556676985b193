using RestSharp;
using RestSharp.Authenticators;
using System;
using System.Collections.Concurrent;
using System.Security.Authentication;
using System.Threading.Tasks;
using Calrevel.Iiko.Pos.Extensions;
using Calrevel.Iiko.Pos.Models;

namespace Calrevel.Iiko.Pos.Base
{
    /// <summary>
    /// Adds the POS access token to each request. It fetches a new token when none is cached or the
    /// cached one is more than eight minutes old.
    /// </summary>
    internal class IikoPosAuthenticator : IAuthenticator
	{
		private readonly Serilog.ILogger Logger;
    private readonly Uri BaseUri;
    private readonly IikoPosAuthenticateData AuthData;

		/// <summary>
		/// Tokens and login times are static and kept per server and login, so every client in the
		/// process for one account shares them, and no server gets another's token.
		/// </summary>
		private static readonly ConcurrentDictionary<(Uri, string), (string Token, DateTime Time)> AuthTokens = new();

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="baseUri">Адрес сервера Пос</param>
		/// <param name="authData">Данные для доступа в Пос</param>
		/// <param name="logger">Логгер, написанный на SeriLog</param>
		public IikoPosAuthenticator(Uri baseUri, IikoPosAuthenticateData authData, Serilog.ILogger logger = null)
		{
			Logger = logger;

			AuthData = authData;
      BaseUri = baseUri;
		}

		private const string LoginRoute = "api/v2/getAccessToken";

    private const string UserNameParametrKey = "userName";
    private const string PasswordParametrKey = "password";

    private const string AccessTokenHeaderKey = "AccessToken";

    private const string ContentTypeHeaderKey = "Content-Type";
    private const string ContentTypeHeaderValue = "application/json";

    /// <summary>
    /// Выполняет аутентификацию с учётной записью, указанной в конструкторе.
    /// </summary>
    /// <param name="client">Ресурс получения ответа</param>
    /// <param name="request">Запрос</param>
    public ValueTask Authenticate(RestClient client, RestRequest request)
		{
			ValueTask valueTask;

      using var loginClient = new RestClient(BaseUri);

      try
      {
        // For example, a token obtained at 10:00 is reused until 10:08. After that, the next
        // request logs in again.
        var key = (BaseUri, AuthData.Login);
        AuthTokens.TryGetValue(key, out var auth);
        if (string.IsNullOrWhiteSpace(auth.Token) || auth.Time.AddMinutes(8) < DateTime.Now)
				{
					var loginRequest = new RestRequest(LoginRoute, Method.Get)
						.AddParameter(UserNameParametrKey, AuthData.Login, true)
						.AddParameter(PasswordParametrKey, AuthData.Password, true);

					var loginResponse = loginClient.Execute<object>(loginRequest, null, throwOnError: false);
					// The token arrives as a JSON string, so its quotes are stripped to get the
					// raw value.
					var token = loginResponse.Content?.Replace("\"", string.Empty);

          // A non-OK reply that mentions "wrong" is treated as bad credentials. Any other
          // transport error is rethrown as it is.
          if (loginResponse.StatusCode != System.Net.HttpStatusCode.OK && token?.ToLower().Contains("wrong") == true)
            throw new AuthenticationException("Wrong pos user name or password.");
          else if (loginResponse.ErrorException != null)
            throw loginResponse.ErrorException;

					// The token is cached only after the checks pass, so a failed login leaves the
					// cached token and time unchanged.
					auth = (token, DateTime.Now);

					AuthTokens[key] = auth;
        }

        request.AddHeader(AccessTokenHeaderKey, auth.Token).AddHeader(ContentTypeHeaderKey, ContentTypeHeaderValue);
        valueTask = new ValueTask();
      }
      catch(AuthenticationException ex)
      {
        Logger?.Warning("Wrong user name {Login} or password", AuthData.Login);
        valueTask = new ValueTask(Task.FromException(ex));
      }
			catch (Exception ex)
			{
				Logger?.Error(ex, ex.Message);
				valueTask = new ValueTask(Task.FromException(ex));
			}

			return valueTask;
		}
	}
}
