/*
 * A terminal's commission profile: commission rows with amount bands and fee rules, and bindings
 * that attach rows to services by CommissionId, which CommissionHelper.Calc joins to pick the fee
 * for a service and amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ValdaLor.Services.Public
{
    /// <summary>
    /// Профіль комісій терміналу
    /// </summary>
    public class CommissionProfile : ICloneable
    {
        public int ProfileId { get; set; }
        public int Version { get; set; }
        public CommissionConfig CommissionConfig { get; set; }

        /// <summary>
        /// The lists are new but hold the same CommissionItem and CommissionBinding objects, so
        /// adding or removing rows in the clone leaves the original alone, while editing a row
        /// changes both.
        /// </summary>
        public object Clone()
        {
            return new CommissionProfile
            {
                ProfileId = ProfileId,
                Version = Version,
                CommissionConfig = CommissionConfig == null ? null : new CommissionConfig
                {
                    Commissions = CommissionConfig.Commissions?.ToList(),
                    Bindings = CommissionConfig.Bindings?.ToList()
                }
            };
        }
    }

    public class CommissionConfig
    {
        public List<CommissionItem> Commissions { get; set; }
        public List<CommissionBinding> Bindings { get; set; }
    }

    /// <summary>
    /// Рядок комісії: діапазон сум, відсоток з межами або фіксована сума
    /// </summary>
    public class CommissionItem
    {
        public int CommissionId { get; set; }
        public decimal AmountFrom { get; set; }
        public decimal AmountTo { get; set; }
        /// <summary>
        /// Zero makes CommissionHelper.Calc return Fixed; otherwise 1.5 on 1000 gives 15.00, raised
        /// to Min and cut to Max only when Max is above zero.
        /// </summary>
        public decimal Percent { get; set; }
        public decimal Min { get; set; }
        public decimal Max { get; set; }
        public decimal Fixed { get; set; }
    }

    /// <summary>
    /// Прив'язка рядка комісії до послуги
    /// </summary>
    public class CommissionBinding
    {
        public int CommissionId { get; set; }
        public int ServiceId { get; set; }
    }
}
