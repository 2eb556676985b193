/*
 * Payment queries for an order: the raw getPayments response, plus a guest category hint and a
 * wallet's payment limit derived from it.
 */
using Calrevel.Iiko.Pos.Exceptions;
using Calrevel.Iiko.Pos.Models;
using Calrevel.Iiko.Pos.Enums;
using RestSharp;
using System;

namespace Calrevel.Iiko.Pos.Interfaces
{
    public interface IPaymentClient
    {
        string GetGuestCategoryDescription(Guid orderId);

        PaymentLimit GetPaymentLimit(Guid orderId, Guid walletId);

        RestResponse<PaymentsData> GetPayments(Guid orderId, DiscountsMode discountsMode);
    }
}
