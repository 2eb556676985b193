/*
 * Fluent builder that stores authentication data and a logger, then creates payment or guest
 * clients that share both. Each Get method throws ArgumentNullException if either setter was
 * skipped or given null, so both setters must be called first. Each call returns a new client.
 */
using System;
using Calrevel.Iiko.Pos.Clients;
using Calrevel.Iiko.Pos.Interfaces;
using Calrevel.Iiko.Pos.Models;
using Serilog;

namespace Calrevel.Iiko.Pos
{
    public class IikoPosClientBuilder
    {
        private IikoPosAuthenticateData _authData;
        private ILogger                 _logger;

        public IikoPosClientBuilder SetAuthenticateData(IikoPosAuthenticateData authData)
        {
            _authData = authData;
            return this;
        }

        public IikoPosClientBuilder SetLogger(ILogger logger)
        {
            _logger = logger;
            return this;
        }

        public Interfaces.IPaymentClient GetPaymentClient()
        {
            if (_authData == null) throw new ArgumentNullException(nameof(_authData));
            if (_logger == null) throw new ArgumentNullException(nameof(_logger));
            return new PaymentClient(_authData, _logger);
        }

        public IGuestClient GetGuestClient()
        {
            if (_authData == null) throw new ArgumentNullException(nameof(_authData));
            if (_logger == null) throw new ArgumentNullException(nameof(_logger));
            return new GuestClient(_authData, _logger);
        }
    }
}
