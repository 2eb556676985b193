/*
 * JSON model of one marketing campaign listed in PaymentsData.Infos, with its wallet, payment
 * limits and per-wallet details.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class ApplicableMarketingCampaignInfo
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Stays null when the key is absent or null.
        /// </summary>
        [JsonProperty("exchangeRate")]
        public int? ExchangeRate { get; set; }

        [JsonProperty("needVerifyGuest")]
        public bool NeedVerifyGuest { get; set; }

        [JsonProperty("order")]
        public int Order { get; set; }

        [JsonProperty("paymentLimit")]
        public PaymentLimit PaymentLimit { get; set; }

        [JsonProperty("programName")]
        public string ProgramName { get; set; }

        [JsonProperty("programType")]
        public int ProgramType { get; set; }

        /// <summary>
        /// Kept as an untyped object, so any JSON shape deserializes.
        /// </summary>
        [JsonProperty("refill")]
        public Object Refill { get; set; }

        [JsonProperty("walletId")]
        public Guid WalletId { get; set; }

        [JsonProperty("walletInfos")]
        public ReadOnlyCollection<WalletInfo> WalletInfos { get; set; }
    }
}
