/*
 * Holds the whole client session in static members. These cover operator identity and login state,
 * session and shift ids, and the current service, operation and transaction. They also cover
 * device and provider objects, configuration objects, and the shared basket and transaction lists.
 * Because every member is static, values live for the whole process and every form sees the same
 * ones. tcpServer and OperationProvider are built when the class is first touched; most other
 * members stay null until set elsewhere. The folder properties build paths under the user's
 * Documents folder and create the directory on each read. A few helpers turn error codes and reply
 * items into display text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Controls;
using ValdaLor.Clients.PRRO;
using ValdaLor.Clients.Providers;
using ValdaLor.Clients.TCPServer;
using ValdaLor.Clients.Transactions;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;

namespace ValdaLor.Clients {
    /// <summary>
    /// Класс UserContext хранит данные пользователя
    /// </summary>
    public class UserContext {
        /// <summary>
        /// Объект TCPServer для работы с устройствами
        /// </summary>
        public static TcpServer tcpServer = new TcpServer();
        /// <summary>
        /// Обект OperationProvider для работы с поставщиками услуг
        /// </summary>
        public static OperationProvider OperationProvider = new OperationProvider();

        /// <summary>
        /// Объект POS для работы с банковскими терминалами
        /// </summary>
        public static BPOS1Lib.POS Pos;

        /// <summary>
        /// Объект для хранения информации о pro-ro
        /// </summary>
        public static Balance balance { get; set; }
        /// <summary>
        /// Информация о мерчанте
        /// </summary>
        public static MerchantConfig merchantConfig { get; set; }

        /// <summary>
        /// Объект для мониторинга в случае автоматического запуска оплаты ПриватБанк &lt;-&gt; Pritenia
        /// </summary>
        public static PriteniaAutoPayment priteniaAutoPayment { get; set; }

        /// <summary>
        /// Объект обработки вх. запросов автоматового оператора.
        /// </summary>
        public static OrderCollection OrderCollection { get; set; }
        /// <summary>
        /// Класс объекта, в данный момент используемого для правила расчета комиссии
        /// </summary>
        public static TransactionSystems ObjectSystem { get; set; }
        /// <summary>
        /// Массив ошибок
        /// </summary>
        public static List<ErrorMessage> ErrorMessages { get; set; }
        /// <summary>
        /// слот под главную контрольную панель
        /// </summary>
        public static Control MainControl { get; set; }
        /// <summary>
        /// Ссылка на родительскую форму
        /// </summary>
        public static MainForm MainForm { get; set; }
        /// <summary>
        /// Ссылка на текущий дочерний контрол который видит пользователь
        /// </summary>
        public static ICustomControl CurrentUserControl { get; set; }

        /// <summary>
        /// Id пользователя
        /// </summary>
        public static int UserId { get; set; }
        /// <summary>
        /// Login пользователя
        /// </summary>
        public static string Login { get; set; }
        /// <summary>
        /// ID объекта обслуживания
        /// </summary>
        public static int ObjectId { get; set; }
        /// <summary>
        /// Статус авторизации
        /// </summary>
        public static bool IsLogged { get; set; }
        /// <summary>
        /// Id сессии
        /// </summary>
        public static Guid SessionId { get; set; }
        /// <summary>
        /// Id смены
        /// </summary>
        public static Int32 CollectSessionId { get; set; }
        /// <summary>
        /// Профиль меню
        /// </summary>
        public static MenuProfile MenuConfig { get; set; }

        /// <summary>
        /// Объект для настройки текущей операции комиссии
        /// </summary>
        public static CommissionProfile CommissionProfile { get; set; }
        /// <summary>
        /// Объект TerminalConfig
        /// </summary>
        public static TerminalConfig TerminalConfig { get; set; }
        /// <summary>
        /// Список разрешенных услуг для текущего терминала 
        /// </summary>
        public static List<int> ActiveServices { get; set; }

        /// <summary>
        /// Объект - ReceiptConfig. В него разборятся XML-шаблоны результатов транзакций для печати
        /// </summary>
        public static ReceiptConfig Receipts { get; set; }

        /// <summary>
        /// Полный путь к секретному ключу поставщика (Пример: "C:\\PrivateKey.pem")
        /// </summary>
        public static string PrivateKeyPath { get; set; }
        /// <summary>
        /// Объект текущего сервиса
        /// </summary>
        public static ServiceItem CurrentService { get; set; }
        /// <summary>
        /// Объект изначального сервиса (нужен для определения BackButton)
        /// </summary>
        public static ServiceItem OriginService { get; set; }
        /// <summary>
        /// Тип текущей операции: Pay, TopUp, Check and GetStatus
        /// </summary>
        public static string CurrentOperation { get; set; }
        /// <summary>
        /// Объект хранящий информацию о текущей(последней используемой) транзакции через поставщика "ПБ"
        /// </summary>
        public static Transaction CurrentTransaction { get; set; }
        /// <summary>
        /// Токен для запроса к поставщику "ПБ"
        /// </summary>
        public static string Token { get; set; }
        /// <summary>
        /// Телефон плательщика
        /// </summary>
        public static string PayerPhone { get; set; }
        /// <summary>
        /// Результат синхронизации каталога услуг
        /// </summary>
        public static string SyncMessage { get; set; }
        /// <summary>
        /// Последнее сообжение от поставщика услуг
        /// </summary>
        public static string LastMessage { get; set; }
        /// <summary>
        /// Операционная система
        /// </summary>
        public static string OSName { get; set; }
        /// <summary>
        /// Линуксовая ОС (отключение системы)
        /// </summary>
        public static bool IsLinuxOS { get; set; } = Environment.OSVersion.Platform == PlatformID.Unix;
        /// <summary>
        /// Параметры для оформлении интрефейса
        /// </summary>
        public static Location Location { get; set; }
        /// <summary>
        /// Текущий адрес пользователя
        /// </summary>
        public static string Address { get; set; }

        /// <summary>
        /// Папка для держания фискальных файлов ПРРО
        /// </summary>
        public static string PrroFolder {
            // Builds the path from the Documents folder plus a fixed subpath. On each read, the
            // directory and any missing parents, such as Config, are created if absent, so callers
            // can append a file name at once.
            get {
                string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + @"\WinTerminal\Config\PRRO\";
                if ( !Directory.Exists( path ) ) Directory.CreateDirectory( path );
                // Guarantees the result ends in exactly one backslash, ready for concatenation
                // such as PrroFolder + fileName.
                return path.TrimEnd( '\\' ) + '\\';
            }
        }
        /// <summary>
        /// Папка для держания файлов квитанций клиента
        /// </summary>
        public static string ReceiptFolder {
            get {
                // Same create-on-read pattern as PrroFolder, used for receipt files.
                string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + @"\WinTerminal\Receipts\";
                if ( !Directory.Exists( path ) ) Directory.CreateDirectory( path );
                return path.TrimEnd( '\\' ) + '\\';
            }
        }
        /// <summary>
        /// Папка хранения POS-логов
        /// </summary>
        public static string PosFolder {
            get {
                // Same pattern; this folder lies under the Logs folder, which this read also
                // creates if needed.
                string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + @"\WinTerminal\Logs\POS\";
                if ( !Directory.Exists( path ) ) Directory.CreateDirectory( path );
                return path.TrimEnd( '\\' ) + '\\';
            }
        }

        /// <summary>
        /// Для WebSocket.
        /// Параметр, который разрешает уведомлять клиента о статусе заказа.
        /// </summary>
        public static bool NotifyClientAboutOrderStatus { get; set; } = false;

        /// <summary>
        /// Папка для файлов логирования
        /// </summary>
        public static string LoggerFolder {
            get {
                // Parent of PosFolder and WebSocketLogsFolder. Like the other folder properties,
                // it checks the disk every time it is read.
                string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + @"\WinTerminal\Logs\";
                if ( !Directory.Exists( path ) ) Directory.CreateDirectory( path );
                return path.TrimEnd( '\\' ) + '\\';
            }
        }
        /// <summary>
        /// Папка для файлов логирования работы WebSocket серверва
        /// </summary>
        public static string WebSocketLogsFolder {
            get {
                // Same pattern, one level below LoggerFolder.
                string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + @"\WinTerminal\Logs\WebSocket\";
                if ( !Directory.Exists( path ) ) Directory.CreateDirectory( path );
                return path.TrimEnd( '\\' ) + '\\';
            }
        }
        /// <summary>
        /// Папка хранения конфигурации
        /// </summary>
        public static string UserConfigFolder {
            get {
                // UserConfig builds both its shared and its per-user file paths from this value,
                // so every settings read or write passes through this directory check.
                string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + @"\WinTerminal\Config\";
                if ( !Directory.Exists( path ) ) Directory.CreateDirectory( path );
                return path.TrimEnd( '\\' ) + '\\';
            }
        }
        /// <summary>
        /// Папка хранения клиентских файлов
        /// </summary>
        public static string UserFilesfolder {
            get {
                // Same pattern, used for client files.
                string path = Environment.GetFolderPath( Environment.SpecialFolder.Personal ) + @"\WinTerminal\Files\";
                if ( !Directory.Exists( path ) ) Directory.CreateDirectory( path );
                return path.TrimEnd( '\\' ) + '\\';
            }
        }
        /// <summary>
        /// Получить номер для нового Id заказа
        /// </summary>
        /// <returns></returns>
        public static long GetNextOrderId() {
            // The UTC time in ticks (100-nanosecond units), so ids grow with the clock and not
            // with the local time's daylight saving; a call in the same tick as the last, or with
            // the clock moved back, takes the last id plus one.
            lock ( orderIdLocker )
                return lastOrderId = Math.Max( lastOrderId + 1, DateTime.UtcNow.Ticks );
        }
        private static long lastOrderId;
        private static readonly object orderIdLocker = new object();
        /// <summary>
        /// Имя компьютера пользователя
        /// </summary>
        public static string UserName { get; set; }
        /// <summary>
        /// Метод, который получает детали ошибки
        /// </summary>
        /// <param name="items">Профиль услуги</param>
        /// <param name="errorCode">Код ошибки</param>
        /// <returns>Код ошибки</returns>
        public static String GetDetail( ItemCollection items, string errorCode = null ) {
            // A non-empty errorCode takes priority, and items is then ignored. The code is looked
            // up in ErrorMessages, which must be set beforehand; if it is still null, the LINQ
            // call throws ArgumentNullException. A match returns its Message, and no match returns
            // the code itself. A code listed twice makes SingleOrDefault throw.
            if ( !string.IsNullOrEmpty( errorCode ) ) {
                ErrorMessage errorMessage = ErrorMessages.SingleOrDefault( i => i.Code == errorCode );
                if ( errorMessage != null ) return errorMessage.Message;
                else return errorCode;
            }

            // Without a code, items must be non-null. The values of the four message items are
            // joined in item order, each followed by CRLF. Example: ResponseDetail="Declined",
            // Amount="10", ControllerMessage="Retry" gives "Declined\r\nRetry". If no items match,
            // the result is an empty string.
            string result = string.Empty;
            items.ForEach( item => {
                // Names are compared exactly and case-sensitively; other items, such as amounts,
                // are skipped.
                if ( item.Name == "ResponseDetail" || item.Name == "ProviderMessage" || item.Name == "PaymentMessage" || item.Name == "ControllerMessage" )
                    result += item.Value + "\r\n";
            } );
            // Removes the final separator, along with any line breaks that ended the last value
            // itself.
            return result.TrimEnd( '\n', '\r' );
        }
        /// <summary>
        /// Метод, который возвращает текст сообщения по его коду
        /// </summary>
        /// <param name="message">Код сообщения</param>
        /// <returns></returns>
        public static String GetMessage( String message ) {
            // Known service codes map to fixed Ukrainian texts, and the two session codes share
            // one text. Anything else, null included, is returned unchanged.
            switch ( message ) {
                case "INVALID_SIGNATURE":
                    return "Невірний цифровий підпис";
                case "SESSION_EXPIRED":
                case "SESSION_NOT_FOUND":
                    return "Термін дії сесії закінчився, перезайдіть в програму";
            }
            return message;
        }
        public static String GetErrorMessage( String message ) {
            // Same mapping as GetMessage, kept as a separate entry point; a change to one table is
            // not reflected in the other.
            switch ( message ) {
                case "INVALID_SIGNATURE":
                    return "Невірний цифровий підпис";
                case "SESSION_EXPIRED":
                case "SESSION_NOT_FOUND":
                    return "Термін дії сесії закінчився, перезайдіть в програму";
            }
            return message;
        }

        /// <summary>
        /// Последний выданный PRRO номер квитанции
        /// </summary>
        public static int ReceiptNumber { get; set; }
        /// <summary>
        /// Process-wide list created at type initialisation; it is a plain List&lt;T&gt; with no
        /// locking in this class.
        /// </summary>
        public static List<Transaction> Transactions = new List<Transaction>();
        /// <summary>
        /// Basket entries remove themselves through BasketItem.Dispose. Code that runs a foreach
        /// over this list must not call an item's Dispose inside the loop, or the enumerator throws
        /// on its next step.
        /// </summary>
        public static List<BasketItem> Basket = new List<BasketItem>();

        /// <summary>
        /// Свойство содержит элеменнты информеры с отсортериованными шаблонами для печати
        /// </summary>
        public static List<TemplateServiceInfo> Template = new List<TemplateServiceInfo>();

        /// <summary>
        /// Версия терминала
        /// </summary>
        public static string Version { get; set; } = typeof( UserContext ).Assembly.GetName().Version.ToString();
    }
}
