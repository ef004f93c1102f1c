using ValdaLor.Services.Common;
using Newtonsoft.Json;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Controls;
using ValdaLor.Clients.Transactions;
using ValdaLor.Services.Public;
// ReSharper disable ConvertClosureToMethodGroup
// ReSharper disable DelegateSubtraction
// ReSharper disable HeuristicUnreachableCode
// ReSharper disable AssignNullToNotNullAttribute
// ReSharper disable PossibleNullReferenceException
// ReSharper disable All
#pragma warning disable 1591

namespace ValdaLor.Clients.Transactions.Recalculation
{
    /// <summary>
    /// Тип транзакції Неплатежу
    /// </summary>
    public enum OperationType
    {
        BadPayment = 7,
        Cancel = 15
    }
}
#pragma warning restore 1591
