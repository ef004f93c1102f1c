/*
 * Six operation kinds with implicit values 0 to 5, covering cash in and out, cash and card
 * payments, and their returns.
 */
using ValdaLor.Services.Common;
using LibRro;

namespace ValdaLor.Clients.PRRO.Models
{
    public enum OperationType
    {
        CashIncome, CashOutgoing, Cash, Card, CashReturn, CardReturn
    }
}
