namespace ValdaLor.Clients.Transactions {
    /// <summary>
    /// Класс для юбработки автоматической оплаты.
    /// </summary>
    public class PriteniaAutoPayment {
        /// <summary>
        /// Включение автоматового режима
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Чтение из карты
        /// </summary>
        public bool IsCard { get; set; }
        /// <summary>
        /// Ручной ввод (odoo)
        /// </summary>
        public bool IsManualCard { get; set; }
        /// <summary>
        /// Уникальный код заказа от Privat24
        /// </summary>
        public string ParcelId { get; set; }
        /// <summary>
        /// Код транзакции к заказу от Privat24
        /// </summary>
        public string Rrn { get; set; }
        /// <summary>
        /// Код карты
        /// </summary>
        public string CardPan { get; set; }
        /// <summary>
        /// Номер терминала, на котором производится оплата заказа
        /// </summary>
        public string MerchantId { get; set; }
    }
}
