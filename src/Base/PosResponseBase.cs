/*
 * Error fields common to POS responses: a numeric fault code, a front message, and an error text
 * read from the lower-camel "errorMessage" key.
 */
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Base
{
    public class PosResponseBase
    {
        [JsonProperty("FaultReason")]
        public int FaultReason { get; set; }

        [JsonProperty("FrontMessage")]
        public string FrontMessage { get; set; }

        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
    }
}
