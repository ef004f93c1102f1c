/*
 * Represents one payment waiting in the basket, with its own remove button. Clicking the button
 * calls Dispose, which takes the item out of UserContext.Basket and clears its data. The click
 * handler then asks MainForm.Instance to redraw the basket. Finalization only marks the item as
 * disposed and does not touch the basket list.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValdaLor.Clients {

    /// <summary>
    /// Класс описывателя элементов списка платежей в корзине
    /// </summary>
    public class BasketItem : IDisposable {

        /// <summary>
        /// Импорт функции закрытия дескриптора
        /// </summary>
        [DllImport( "Kernel32" )]
        private static extern bool CloseHandle( IntPtr handle );

        /// <summary>
        /// Название поставщика
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Номер счета
        /// </summary>
        public string Account { get; set; }
        /// <summary>
        /// Сумма чеков
        /// </summary>
        public decimal Total { get; set; }
        /// <summary>
        /// Статус чеков
        /// </summary>
        public string Status { get; set; }
        /// <summary>
        /// Кнопка удаления элемента из корзины
        /// </summary>
        public Button bRemove { get; set; }
        /// <summary>
        /// Id шаблона квитанции для печати
        /// </summary>
        public int ReceiptTemplateId { get; set; }
        /// <summary>
        /// Xml-шаблон печатной квитанции
        /// </summary>
        public string Template { get; set; }
        /// <summary>
        /// Описание шаблона
        /// </summary>
        public string ServiceName { get; set; }
        /// <summary>
        /// Объект транзакции платежа
        /// </summary>
        public Transaction Transaction { get; set; }
        /// <summary>
        /// Створювання кнопки видалення рахунку з корзини
        /// </summary>
        public BasketItem() {
            // Each item builds its own button and binds the click to itself, so a click removes
            // exactly this entry. This constructor does not place the button on any form.
            bRemove = new Button();
            bRemove.Text = "Видалити";
            bRemove.BackColor = System.Drawing.SystemColors.Control;
            bRemove.Click += new EventHandler( bRemove_Click );
        }
        /// <summary>
        /// Обработчик события нажатия кнопки удаления платежа из корзины
        /// </summary>
        /// <param name="sender">Форма вызова</param>
        /// <param name="e">Аргументы события</param>
        private void bRemove_Click( object sender, EventArgs e ) {
            // Dispose runs first so that the basket list no longer holds this item when the
            // refresh reads it.
            Dispose();
            MainForm.Instance.RefreshBasket();
        }
        /// <summary>
        /// Признак освобождения объекта
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Метод, что удаляет счет из корзины
        /// </summary>
        public void Dispose() {
            // Runs on every call, unlike the guarded cleanup below; a second call simply finds
            // nothing to remove.
            UserContext.Basket.Remove( this );
            Dispose( true );
            // Cleanup is already done, so the finalizer does not need to run.
            GC.SuppressFinalize( this );
        }
        /// <summary>
        /// Метод освобождения памяти объекта. Вызывается Dispose.
        /// </summary>
        /// <param name="disposing">если False операция выполнена в методе деструктора</param>
        protected virtual void Dispose( bool disposing ) {
            // The flag makes repeated calls harmless, because only the first call clears the
            // fields.
            if ( !disposed ) {
                // The fields are cleared only on an explicit Dispose; the finalizer path
                // (disposing false) just sets the flag.
                if ( disposing ) {
                    Transaction = null;
                    Status = null;
                    Total = 0M;
                    Account = null;
                    Name = null;
                }
                disposed = true;
            }
        }
        /// <summary>
        /// Деструктор
        /// </summary>
        ~BasketItem() {
            // Reached only if Dispose was never called, since Dispose suppresses finalization; the
            // item is not removed from UserContext.Basket on this path.
            Dispose( false );
        }
    }
}
