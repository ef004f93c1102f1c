/*
 * A payment amount tagged with its payment type and currency, with the commission held apart from
 * Amount; the full constructor leaves CommissionIncluded false unless told otherwise, and the
 * empty one leaves every property at its default.
 */
namespace ValdaLor.Services.Common
{
    /// <summary>
    /// Сума платежу за видом оплати
    /// </summary>
    public class Sum
    {
        public Sum()
        {
        }

        public Sum(PaymentType paymentType, Currency currency, decimal amount, decimal commission, bool commissionIncluded = false)
        {
            PaymentType = paymentType;
            Currency = currency;
            Amount = amount;
            Commission = commission;
            CommissionIncluded = commissionIncluded;
        }

        public PaymentType PaymentType { get; set; }
        public Currency Currency { get; set; }
        public decimal Amount { get; set; }
        public decimal Commission { get; set; }
        public bool CommissionIncluded { get; set; }
    }
}
