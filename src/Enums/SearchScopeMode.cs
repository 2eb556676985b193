/*
 * Search scope for guest lookups; its single member is fixed at 1.
 */
using Calrevel.Iiko.Pos.Extensions;

namespace Calrevel.Iiko.Pos.Enums
{
    public enum SearchScopeMode
    {
        Default = 1,
    }
}
