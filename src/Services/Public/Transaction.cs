/*
 * A transaction request and the processing reply to it; each constructor creates an empty Items
 * list, so name lookups work on a new object.
 */
using System;
using ValdaLor.Services.Common;

namespace ValdaLor.Services.Public
{
    /// <summary>
    /// Запит транзакції до процесингу
    /// </summary>
    public class TransactionRequest
    {
        public TransactionRequest()
        {
            Items = new ItemCollection();
        }

        public long RequestId { get; set; }
        public DateTime DateInput { get; set; }
        public int ObjectId { get; set; }
        public string ObjectName { get; set; }
        public TransactionType Type { get; set; }
        public TransactionSystems System { get; set; }
        public TransactionOperation Operation { get; set; }
        public Guid GUID { get; set; }
        public int ServiceId { get; set; }
        public ItemCollection Items { get; set; }
        /// <summary>
        /// The constructor does not create this list, so it stays null until it is set or
        /// deserialised.
        /// </summary>
        public SumCollection Sum { get; set; }
    }

    /// <summary>
    /// Відповідь процесингу на транзакцію
    /// </summary>
    public class TransactionResponse
    {
        public TransactionResponse()
        {
            Items = new ItemCollection();
        }

        public long TransactionId { get; set; }
        public TransactionStatus Status { get; set; }
        public string ErrorCode { get; set; }
        public ItemCollection Items { get; set; }
    }
}
