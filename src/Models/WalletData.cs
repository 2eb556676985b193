/*
 * One guest wallet. GuestClient.GetBalance matches Id against the requested wallet id and returns
 * Balance.
 */
using System;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class WalletData
    {
        [JsonProperty("balance")]
        public decimal Balance { get; set; }

        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("isInteger")]
        public bool IsInteger { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
