/*
 * JSON model of the guest profile found in both wallet and payment responses.
 */
using System;
using Calrevel.Iiko.Pos.Enums;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class UserData
    {
        /// <summary>
        /// A non-nullable DateTime, so a missing key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("birthday")]
        public DateTime Birthday { get; set; }

        [JsonProperty("fullName")]
        public string FullName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("referrer")]
        public object Referrer { get; set; }

        /// <summary>
        /// Kept as the raw integer from the JSON.
        /// </summary>
        [JsonProperty("sex")]
        public int Sex { get; set; }
    }
}
