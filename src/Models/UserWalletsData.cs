/*
 * Response of the userWallets call with guest data and wallets. GuestClient.GetBalance throws when
 * Wallets is null or empty.
 */
using System.Collections.ObjectModel;
using Calrevel.Iiko.Pos.Base;
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class UserWalletsData : PosResponseBase
    {
        [JsonProperty("userData")]
        public UserData User { get; set; }

        [JsonProperty("userWallets")]
        public ReadOnlyCollection<WalletData> Wallets { get; set; }
    }
}
