/*
 * Payment-side response model built on PosResponseBase, carrying applicable campaigns, loyalty
 * results and guest data. The cheque footer stays an untyped object.
 */
using System.Collections.ObjectModel;
using Calrevel.Iiko.Pos.Base;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class PaymentsData : PosResponseBase
    {
        [JsonProperty("applicableMarketingCampaignInfos")]
        public ReadOnlyCollection<ApplicableMarketingCampaignInfo> Infos { get; set; }

        [JsonProperty("chequeFooter")]
        public object ChequeFooter { get; set; }

        [JsonProperty("loyatyResult")]
        public LoyatyResult Loyaty { get; set; }

        [JsonProperty("userData")]
        public UserData User { get; set; }
    }
}
