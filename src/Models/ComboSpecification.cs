/*
 * JSON model of one combo inside a LoyaltyProgramResult: its source action, optional category,
 * name and price modification.
 */
using System;
using System.Collections.ObjectModel;
using Calrevel.Iiko.Pos.Enums;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class ComboSpecification
    {
        [JsonProperty("sourceActionId")]
        public Guid SourceActionId { get; set; }

        /// <summary>
        /// Null when the combo belongs to no category.
        /// </summary>
        [JsonProperty("categoryId")]
        public Guid? CategoryId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("priceModificationType")]
        public PriceModificationType PriceModificationType { get; set; }

        /// <summary>
        /// Read together with PriceModificationType, which says how this amount is applied.
        /// </summary>
        [JsonProperty("priceModification")]
        public decimal PriceModification { get; set; }

        /// <summary>
        /// The combo's groups; ComboGroup has no members, so group details are not kept.
        /// </summary>
        [JsonProperty("groups")] 
        public ReadOnlyCollection<ComboGroup> Groups { get; set; }
    }
}
