/*
 * Guest lookups by credential within a search scope: the raw wallets response, and the balance of
 * one wallet picked by id.
 */
using Calrevel.Iiko.Pos.Enums;
using Calrevel.Iiko.Pos.Models;
using RestSharp;
using System;

namespace Calrevel.Iiko.Pos.Interfaces
{
    public interface IGuestClient
    {
        RestResponse<UserWalletsData> GetWallets(string credential, SearchScopeMode searchScope);
        decimal GetBalance(string credential, SearchScopeMode searchScope, Guid walletId);
    }
}
