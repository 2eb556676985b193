/*
 * Kinds of price modification; members take implicit values 0 through 4 in declared order.
 */
namespace Calrevel.Iiko.Pos.Enums
{
    public enum PriceModificationType
    {
        FixedPrice,

        PriceIndividualPositionIsFixed,

        DiscountForCheapestDish,

        DiscountForTheMostExpensiveCombo,

        DiscountForAllDishes,
    }
}
