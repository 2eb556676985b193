/*
 * Has no members, so every JSON field of an operation is dropped on deserialization.
 */
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class LoyaltyOperation
    {
    }
}
