/*
 * Has no members, so every JSON field of a free-products group is dropped on deserialization.
 */
using Newtonsoft.Json;

namespace Calrevel.Iiko.Pos.Models
{
    public class FreeProductsGroup
    {
    }
}
