/*
 * JSON model of what one marketing campaign yields: discounts, upsale suggestions, free products,
 * combos, manual conditions, a certificate flag and external discount codes.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class LoyaltyProgramResult
    {
        /// <summary>
        /// Filled from the JSON key "marketingCampaignId", not from "id".
        /// </summary>
        [JsonProperty("marketingCampaignId")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// LoyaltyOperation has no members, so only the number of discounts survives
        /// deserialization; the same holds for FreeProducts.
        /// </summary>
        [JsonProperty("discounts")]
        public ReadOnlyCollection<LoyaltyOperation> Discounts { get; set; }

        [JsonProperty("upsales")]
        public ReadOnlyCollection<Upsale> Upsales { get; set; }

        [JsonProperty("freeProducts")]
        public ReadOnlyCollection<FreeProductsGroup> FreeProducts { get; set; }

        [JsonProperty("combos")]
        public ReadOnlyCollection<ComboSpecification> Combos { get; set; }

        [JsonProperty("availableCombo")]
        public ReadOnlyCollection<AvailableCombo> AvailableCombo { get; set; }

        [JsonProperty("manualConditions")]
        public ReadOnlyCollection<ManualCondition> ManualConditions { get; set; }

        /// <summary>
        /// False when the key is absent.
        /// </summary>
        [JsonProperty("needActivateCertificate")]
        public bool NeedActivateCertificate { get; set; }

        [JsonProperty("externalDiscountCodes")]
        public ReadOnlyCollection<string> ExternalDiscountCodes { get; set; }
    }
}
