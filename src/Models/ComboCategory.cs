/*
 * JSON model holding a combo category's id and name, listed in LoyatyResult.ComboCategories.
 */
using System;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class ComboCategory
    {
        [JsonProperty("Id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
