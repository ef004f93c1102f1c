/*
 * Carries one payment: its identifiers, status, amounts and the name/value items exchanged with
 * the controller. The constructor creates empty RequestItems, ResponseItems and Products, so
 * callers and the Add methods can use them at once. AddRequestItems and AddResponseItems merge by
 * item name, letting later items replace earlier ones of the same name. Total is set on its own;
 * nothing here computes it from Amount and Commission.
 */
using System;
using System.Collections.Generic;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;

namespace ValdaLor.Clients {

    /// <summary>
    /// Класс транзакции 
    /// </summary>
    public class Transaction {

        /// <summary>
        /// Конструктор класс инициализирует список продуктов и список запроса и ответа контроллеру
        /// </summary>
        public Transaction() {
            // The collections start empty rather than null; setting them to null through the
            // setters would make the Add methods throw.
            RequestItems = new ItemCollection();
            ResponseItems = new ItemCollection();
            Products = new List<Product>();
        }

        /// <summary>
        /// Id запроса
        /// </summary>
        public long RequestId { get; set; }

        /// <summary>
        /// Тип услуги
        /// </summary>
        public int ServiceId { get; set; }
        /// <summary>
        /// Id транзакции
        /// </summary>
        public long TransactionId { get; set; }
        /// <summary>
        /// GUID транзакции
        /// </summary>
        public Guid GUID { get; set; }
        /// <summary>
        /// Статус транзакции
        /// </summary>
        public TransactionStatus Status { get; set; }
        /// <summary>
        /// Время начала транзакции
        /// </summary>
        public DateTime DateInput { get; set; }
        /// <summary>
        /// Счет для оплаты
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// Описание
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// Сумма платежа
        /// </summary>
        public decimal Amount { get; set; }
        /// <summary>
        /// Коммиссия
        /// </summary>
        public decimal Commission { get; set; }
        /// <summary>
        /// Общая сумма (платеж + коммиссия)
        /// </summary>
        public decimal Total { get; set; }

        /// <summary>
        /// Сообщение для контроллера
        /// </summary>
        public string LastMessage { get; set; }
        /// <summary>
        /// Has no summary, and nothing in this class sets or reads it.
        /// </summary>
        public string ErrorCode { get; set; }

        /// <summary>
        /// Список запроса контроллера
        /// </summary>
        public ItemCollection RequestItems { get; set; }

        /// <summary>
        /// Метод добавляет запрос в ItemCollection RequestItems класса
        /// </summary>
        /// <param name="items">Входящая коллекция запроса</param>
        public void AddRequestItems( ItemCollection items ) {
            // Each incoming name first removes every existing item with that name, then all
            // incoming items are appended. Example: {A=1, B=2} merged with {B=3, C=4} gives {A=1,
            // B=3, C=4}, with B moved to the end. Two items sharing a name within the incoming
            // batch are both kept.
            items.ForEach( item => {
                RequestItems.RemoveAll( child => child.Name == item.Name );
            } );
            // The removal must finish before this append; in the other order, the incoming items
            // would be removed along with the old ones.
            RequestItems.AddRange( items );
        }
        /// <summary>
        /// Список продуктов (для СмС)
        /// </summary>
        public List<Product> Products { get; set; }
        /// <summary>
        /// Список ответа контроллера
        /// </summary>
        public ItemCollection ResponseItems { get; set; }

        /// <summary>
        /// Метод добавляет ответ в ItemCollection ResponseItems класса
        /// </summary>
        /// <param name="items">Входящая коллекция запроса</param>
        public void AddResponseItems( ItemCollection items ) {
            // Same name-based merge as AddRequestItems, applied to the response list; a null items
            // argument throws.
            items.ForEach( item => {
                ResponseItems.RemoveAll( child => child.Name == item.Name );
            } );
            ResponseItems.AddRange( items );
        }
    }
}
