/*
 * Builds a RecalculationResult for a transaction. When the terminal id is nonzero, it starts from
 * the transaction's projected client commission, total amount and original amount. For BadPayment
 * transactions with no cash and no projected commission, it recomputes the commission from the
 * terminal's commission profile. During that step it temporarily swaps the terminal's profile into
 * UserContext.CommissionProfile and restores the previous one afterwards. Any exception is turned
 * into a user message and, when a current transaction exists, a Declined status rather than being
 * rethrown.
 */
using System;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Services.Common;
using ValdaLor.Services.Common.Helper;
using ValdaLor.Services.Public;

namespace ValdaLor.Clients.Transactions.Recalculation
{
    /// <summary>
    /// Helper for transaction recalculation
    /// </summary>
    public static class RecalculationHelper
    {
        /// <summary>
        /// Recalculates transaction based on its type and predefined commission profiles
        /// </summary>
        /// <param name="transaction">Transaction to be recalculated</param>
        /// <returns>Transaction amounts and commission</returns>
        public static RecalculationResult RecalculateTransaction(TransactionRecalculation transaction)
        {
            RecalculationResult recalculatedTransaction = new RecalculationResult();

            try
            {
                // A zero terminal id skips everything and returns a result with default values.
                if (transaction.TerminalId != 0)
                {
                    recalculatedTransaction.Commission = transaction.ProjectedCommissionClient;
                    recalculatedTransaction.Amount = transaction.AmountTotal;

                    recalculatedTransaction.Total = transaction.AmountOriginal;

                    switch (transaction.OperationId)
                    {
                        case (short)OperationType.BadPayment: //withdraw
                            {
                                // Commission is recomputed only with no cash and no projected
                                // commission; otherwise the copied values stand.
                                if (transaction.Cash == 0)
                                {
                                    if (transaction.ProjectedCommissionClient == decimal.Zero)
                                    {
                                        CommissionConfig commissionConfig = null;
                                        CommissionProfile terminalProfile = null;
                                        CommissionProfile originalProfile = null;
                                        var changeProfile = false;
                                        // A lookup failure is only logged. The calculation below
                                        // still runs with whatever was fetched, possibly a null
                                        // config, and the global profile stays untouched because
                                        // changeProfile is still false.
                                        try
                                        {
                                            terminalProfile =
                                                UserContext.OperationProvider.GetCommissionProfile(transaction.TerminalId);
                                            commissionConfig =
                                                UserContext.OperationProvider.GetTerminalServiceCommissions(transaction.TerminalId,
                                                    terminalProfile.ProfileId,
                                                    transaction.ServiceId);

                                            terminalProfile.CommissionConfig = commissionConfig;

                                            originalProfile =
                                                (CommissionProfile) UserContext.CommissionProfile.Clone();

                                            // The terminal's profile stays in UserContext only
                                            // until the finally block below.
                                            UserContext.CommissionProfile = terminalProfile;
                                            changeProfile = true;
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.FileWrite(ex.Message);
                                        }

                                        try
                                        {
                                            //recalculate withdraw commission
                                            decimal commission = CommissionHelper.Calc(commissionConfig, transaction.ServiceId,
                                                transaction.AmountOriginal, UserContext.CurrentTransaction.GUID);

                                            recalculatedTransaction.Commission = commission;
                                            // The commission is taken out of the original amount:
                                            // a total of 1000 with a commission of 15 leaves an
                                            // amount of 985.
                                            recalculatedTransaction.Amount = recalculatedTransaction.Total - commission;
                                        }
                                        finally
                                        {
                                            // The restore runs even when Calc throws; the
                                            // exception then reaches the outer catch with the
                                            // original profile back in place.
                                            if (changeProfile)
                                                //reload original profile, a failed calculation too
                                                UserContext.CommissionProfile = (CommissionProfile) originalProfile.Clone();
                                        }
                                    }
                                }
                            }
                            break;
                    }

                    return recalculatedTransaction;
                }
            }
            catch (Exception)
            {
                // Whatever was filled in before the failure is still returned below, alongside the
                // message and the Declined status.
                UserContext.LastMessage =
                    UserContext.GetMessage("Id транзакції не знайдено");
                if (UserContext.CurrentTransaction != null)
                    UserContext.CurrentTransaction.Status = TransactionStatus.Declined;
            }

            return recalculatedTransaction;
        }
    }
}
