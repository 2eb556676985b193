/*
 * Holds a payment details reply read with Newtonsoft.Json; the base class supplies the fault code
 * and messages.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace Calrevel.Iiko.Pos.Models
{
    /// <summary>
    /// Ответ с запроса реквизитов.
    /// </summary>
    public class GetPaymentsResponse : PosResponseBase
    {
        /// <summary>
        /// Serialization follows the attribute's key, so renaming Infos does not change the JSON.
        /// </summary>
        [JsonProperty("applicableMarketingCampaignInfos")]
        public ReadOnlyCollection<ApplicableMarketingCampaignInfo> Infos { get; set; }

        [JsonProperty("chequeFooter")]
        public object ChequeFooter { get; set; }

        /// <summary>
        /// Лояльность.
        /// </summary>
        [JsonProperty("loyatyResult")]
        public LoyatyResult Loyaty { get; set; }

        [JsonProperty("userData")]
        public UserData User { get; set; }
    }
}
