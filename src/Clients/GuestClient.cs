/*
 * Looks up a guest's loyalty wallets through the POS HTTP API and reads the balance of one chosen
 * wallet. GetBalance calls GetWallets, which posts the credential and search scope through the
 * shared Execute extension. A missing response or missing data therefore throws before any wallet
 * is inspected.
 */
using System;
using System.Linq;
using Calrevel.Iiko.Pos.Base;
using Calrevel.Iiko.Pos.Enums;
using Calrevel.Iiko.Pos.Exceptions;
using Calrevel.Iiko.Pos.Extensions;
using Calrevel.Iiko.Pos.Interfaces;
using Calrevel.Iiko.Pos.Models;
using RestSharp;
using Serilog;

namespace Calrevel.Iiko.Pos.Clients
{
    internal class GuestClient : IikoPosClientBase, IGuestClient
    {
        public GuestClient(IikoPosAuthenticateData authData, ILogger logger) : base(authData, logger)
        {
        }

        /// <summary>
        /// Throws WalletIdNotFoundException when the guest has no wallets or none with walletId.
        /// With several matching ids the first one wins. Example: wallets {A, balance 10} and {B,
        /// balance 25} with walletId B return 25.
        /// </summary>
        public decimal GetBalance(string credential, SearchScopeMode searchScope, Guid walletId)
        {
            // Data is non-null here because Execute is called with throwOnError left true, which
            // throws on null Data.
            var wallets = GetWallets(credential, searchScope).Data;

            if (wallets.Wallets == null || !wallets.Wallets.Any())
                throw new WalletIdNotFoundException("The guest cannot redeem points. wallet list is empty.");

            var wallet = wallets.Wallets.FirstOrDefault(item => item.Id == walletId);

            if (wallet == null)
                throw new WalletIdNotFoundException($"The guest is not allowed to write off points under the {walletId} program. Not found in the list.");

            Logger.Information("Guest {Credential} can get {Balance} points from wallet {WalletId}", credential, wallet.Balance, walletId);
            return wallet.Balance;
        }

        public RestResponse<UserWalletsData> GetWallets(string credential, SearchScopeMode searchScope)
        {
            // The anonymous objects produce the JSON body
            // {"request":{"data":{"credential":…,"searchScope":…}}}, and their property names
            // become the keys.
            var restRequest = new RestRequest("//api/v2/guests/userWallets", Method.Post)
                             .AddJsonBody(new
                              {
                                  request = new
                                  {
                                      data = new
                                      {
                                          credential,
                                          searchScope
                                      }
                                  }
                              });

            return RestClient.Execute<UserWalletsData>(restRequest, Logger);
        }
    }
}
