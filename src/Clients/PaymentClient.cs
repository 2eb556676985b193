/*
 * Posts an order to the POS getPayments endpoint and derives two values from the reply: a guest
 * category hint taken from one named loyalty program result, and the payment limit for one wallet.
 * Both derived methods call GetPayments in default discount mode, so each costs one request.
 */
using Calrevel.Iiko.Pos.Base;
using Calrevel.Iiko.Pos.Enums;
using Calrevel.Iiko.Pos.Exceptions;
using Calrevel.Iiko.Pos.Extensions;
using Calrevel.Iiko.Pos.Interfaces;
using Calrevel.Iiko.Pos.Models;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;

namespace Calrevel.Iiko.Pos.Clients
{
    internal class PaymentClient : IikoPosClientBase, Interfaces.IPaymentClient
    {
        public PaymentClient(IikoPosAuthenticateData authData, Serilog.ILogger logger) : base(authData, logger) { }

        public string GetGuestCategoryDescription(Guid orderId)
        {
            var payments = GetPayments(orderId, DiscountsMode.Default)?.Data;

            // Yields null whenever the data, loyalty block, results, the matching program or its
            // upsales are missing; the name match ignores case, and only the first upsale's text
            // is used.
            var suggestion = payments?.Loyaty?.ProgramResults?
                .FirstOrDefault(item => item.Name.Equals("Подсказки по категориям", StringComparison.OrdinalIgnoreCase))?.Upsales?.FirstOrDefault()?.SuggestionText;

            Logger.Information("For order {OrderId} guest category description: {SuggestionText}", orderId, suggestion);

            return suggestion;
        }

        public PaymentLimit GetPaymentLimit(Guid orderId, Guid walletId)
        {
            var paymentsData = GetPayments(orderId, DiscountsMode.Default).Data;
            
            // An empty or absent list is reported separately from a wallet that simply has no
            // matching entry below.
            if (paymentsData.Infos == null || !paymentsData.Infos.Any())
            {
                throw new WalletIdNotFoundException("There is no information about the applied marketing companies.");
            }

            var infos = paymentsData.Infos.Where(item => item.WalletId == walletId);

            if (!infos.Any())
            {
                throw new WalletIdNotFoundException($"Wallet id '{walletId}' was not found in the list of programs that worked for the order.");
            }

            // This query is deferred, so each Any, Count and FirstOrDefault call below re-runs
            // both filters over the infos.
            var paymentLimits = infos.Where(item => item.PaymentLimit != null).Select(item => item.PaymentLimit);

            if (!paymentLimits.Any())
            {
                throw new PaymentLimitNotFoundException($"Payment limit not found for bonus program with wallet id '{walletId}'");
            }
            else if (paymentLimits.Count() > 1)
            {
                Logger.Warning("When calculating limits, the POS server gave two identical programs with non-zero limits. Programs: {@Programs}", paymentLimits);

                // With duplicates the largest MaxSum wins: limits of 100 and 250 return the 250
                // one, and this path skips the information log below.
                return paymentLimits.OrderByDescending(item => item.MaxSum).FirstOrDefault();
            }

            var limit = paymentLimits.FirstOrDefault();

            Logger.Information("For order {OrderId} with wallet {WalletId} payment limit: {@PaymentLimit}", orderId, walletId, limit);

            return limit;
        }

        public RestResponse<PaymentsData> GetPayments(Guid orderId, DiscountsMode discountsMode)
        {
            // The anonymous object serializes with the property names orderId and discountsMode.
            var data = new
            {
                orderId,
                discountsMode,
            };

            var request = new RestRequest("api/v2/getPayments", Method.Post).AddJsonBody(data);

            return RestClient.Execute<PaymentsData>(request, Logger);
        }
    }
}
