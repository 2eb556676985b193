using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    /// <summary>
    /// Базовый класс для ответов с сервера.
    /// </summary>
    public class PosResponseBase
    {
        /// <summary>
        /// Код ошибки.
        /// </summary>
        [JsonProperty(nameof(FaultReason))]
        public int FaultReason { get; set; }

        /// <summary>
        /// Сообщение, предназначенное для отображения на кассе.
        /// </summary>
        [JsonProperty(nameof(FrontMessage))]
        public string FrontMessage { get; set; }

        /// <summary>
        /// Сообщение об ошибке.
        /// </summary>
        [JsonProperty("errorMessage")]
        public string ErrorMessage { get; set; }
    }
}
