/*
 * Discount mode sent to getPayments; its single member is fixed at 1.
 */
using Calrevel.Iiko.Pos.Extensions;

namespace Calrevel.Iiko.Pos.Enums
{
    public enum DiscountsMode
    {
        Default = 1,
    }
}
