/*
 * JSON model carrying only the text of an upsale suggestion.
 */
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class Upsale
    {
        [JsonProperty("suggestionText")]
        public string SuggestionText { get; set; }
    }
}
