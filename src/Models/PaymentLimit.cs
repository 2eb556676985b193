/*
 * JSON model of the minimum and maximum sums for a campaign; a missing key deserializes as 0.
 */
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class PaymentLimit
    {
        [JsonProperty("maxSum")]
        public decimal MaxSum { get; set; }

        [JsonProperty("minSum")]
        public decimal MinSum { get; set; }
    }
}
