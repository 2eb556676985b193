/*
 * JSON model of a wallet entry inside an applicable campaign's WalletInfos.
 */
using System;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class WalletInfo
    {
        /// <summary>
        /// Stays null when the key is absent or null.
        /// </summary>
        [JsonProperty("exchangeRate")]
        public int? ExchangeRate { get; set; }

        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("programType")]
        public int ProgramType { get; set; }

        /// <summary>
        /// Kept as an untyped object, so any JSON shape deserializes.
        /// </summary>
        [JsonProperty("refill")]
        public object Refill { get; set; }
    }
}
