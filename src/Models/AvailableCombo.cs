/*
 * JSON model mapping a combo specification id to order item ids, where each mapped value may be
 * null.
 */
using System;
using System.Collections.ObjectModel;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class AvailableCombo
    {
        [JsonProperty("specificationId")]
        public Guid SpecificationId { get; set; }

        [JsonProperty("orderItemIds")]
        public ReadOnlyDictionary<Guid, Guid?> OrderItemIds { get; set; }
    }
}
