/*
 * Carries a recalculated Commission, Amount and Total as plain settable decimals, unchecked.
 */
using System.Runtime.CompilerServices;

namespace ValdaLor.Clients.Transactions.Recalculation
{
    public class RecalculationResult
    {
        public decimal Commission { get; set; }

        public decimal Amount { get; set; }

        public decimal Total { get; set; }
    }
}
