using Calrevel.Iiko.Pos.Enums;
using Calrevel.Iiko.Pos.Models;
using System;

namespace Calrevel.Iiko.Pos.Clients
{
    /// <summary>
    /// Operations on an order's payment data; walletId names the payment type used for internal
    /// bonus accounting.
    /// </summary>
    public interface IPaymentClient
    {
        /// <param name="orderId">Идентификатор заказа.</param>
        string GetGuestCategoryDescription(Guid orderId);

        /// <summary>
        /// Возвращает максимальную сумму для оплаты бонусами по заказу.
        /// </summary>
        /// <param name="orderId">Идентификатор заказа.</param>
        /// <param name="walletId">Идентификатор типа оплаты, которым будут осуществляться внутренние расчеты.</param>
        PaymentLimit GetPaymentLimit(Guid orderId, Guid walletId);

        /// <summary>
        /// Возвращает квитанцию.
        /// </summary>
        /// <param name="orderId">Идентификатор заказа.</param>
        /// <param name="discountsMode">Параметры отображения предполагаемых скидок и спец. предложений в квитанции.</param>
        GetPaymentsResponse GetPayments(Guid orderId, DiscountsMode discountsMode);
    }
}
