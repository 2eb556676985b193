/*
 * Sets up the REST client that derived clients share, with token authentication on each request
 * and Newtonsoft.Json serialization.
 */
using Calrevel.Iiko.Pos.Models;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using Serilog;
using System;

namespace Calrevel.Iiko.Pos
{
    internal abstract class IikoPosClientBase
    {
        private const int DefaultPort = 7001;

        public ILogger Logger { get; set; }
        public RestClient RestClient { get; set; }

        protected IikoPosClientBase(IikoPosAuthenticateData authData, ILogger logger)
        {
            Logger = logger;

            var serverUriBuilder = new UriBuilder(authData.Server) { Port = authData.Port ?? DefaultPort };
            var serverUri = serverUriBuilder.Uri;

            RestClient = new RestClient(serverUri)
            {
                Authenticator = new IikoPosAuthenticator(serverUri, authData, Logger)
            }.UseNewtonsoftJson();
        }
    }
}
