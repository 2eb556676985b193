/*
 * Sets up the shared parts of every POS client: it builds the server address, attaches an
 * authenticator that adds the access token header to requests, and hands derived clients a
 * RestClient that serializes JSON with Newtonsoft.
 */
using Calrevel.Iiko.Pos.Models;
using RestSharp;
using RestSharp.Serializers.NewtonsoftJson;
using System;

namespace Calrevel.Iiko.Pos.Base
{
    internal abstract class IikoPosClientBase
    {
        private const int DefaultPort = 7001;

        public Serilog.ILogger Logger
        {
            get;
            set;
        }

        public RestClient RestClient
        {
            get;
            set;
        }

        protected IikoPosClientBase(IikoPosAuthenticateData authData, Serilog.ILogger logger)
        {
            Logger = logger;

            var uriBuilder = new UriBuilder(authData.Server);

            uriBuilder.Port = authData.Port ?? DefaultPort;
            
            var baseUri = uriBuilder.Uri;

            var iikoAuthenticator = new IikoPosAuthenticator(baseUri, authData, Logger);

            RestClient = new RestClient(baseUri)
            {
                Authenticator = iikoAuthenticator
            }.UseNewtonsoftJson();
        }
    }
}
