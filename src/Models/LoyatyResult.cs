/*
 * JSON model nested under PaymentsData.Loyaty that pairs per-program results with the list of
 * combo categories.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace Calrevel.Iiko.Pos.Models
{
    public class LoyatyResult
    {
        [JsonProperty("programResults")]
        public ReadOnlyCollection<LoyaltyProgramResult> ProgramResults { get; set; }

        [JsonProperty("comboCategories")]
        public ReadOnlyCollection<ComboCategory> ComboCategories { get; set; }
    }
}
