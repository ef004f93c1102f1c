using System;
using System.Linq;
using ValdaLor.Services.Public;

namespace ValdaLor.Services.Common.Helper
{
    public static class CommissionHelper
    {
        /// <summary>
        /// Комісія послуги для суми: рядок комісії, прив'язаний до послуги, у межах якого
        /// AmountFrom..AmountTo лежить сума; відсоток від суми в межах Min..Max, або Fixed,
        /// коли відсоток нульовий. Без такого рядка комісія нульова.
        /// </summary>
        public static decimal Calc(CommissionConfig config, int serviceId, decimal amount, Guid transactionGuid)
        {
            if (config == null || config.Commissions == null || config.Bindings == null)
                return 0m;

            var commission = config.Bindings.Where(b => b.ServiceId == serviceId)
                .Join(config.Commissions, b => b.CommissionId, c => c.CommissionId, (b, c) => c)
                .FirstOrDefault(c => c.AmountFrom <= amount && amount <= c.AmountTo);
            if (commission == null)
                return 0m;

            if (commission.Percent == decimal.Zero)
                return commission.Fixed;

            decimal value = Math.Round(amount * commission.Percent / 100m, 2, MidpointRounding.AwayFromZero);
            if (value < commission.Min)
                value = commission.Min;
            if (commission.Max > 0 && value > commission.Max)
                value = commission.Max;
            return value;
        }
    }
}
