/*
 * Runs the terminal's main window. After a login dialog, it builds a service tree from the loaded
 * menu configuration and shows a payment or group control for the selected node in the right
 * panel. It also keeps the labels for sync status, cash balance and the POS link up to date. A
 * local TCP server passes JSON requests to TcpServer_dataReceived, which moves them to the UI
 * thread and sends each one to login, receipt printing, order preparation or cancellation. Every
 * path answers through UserContext.tcpServer.SendMessage, and all requests after login must carry
 * the token that DoLogin issued. Receipts go either to the RRO commander or to the PrintDocument,
 * whose PrintPage handler lays out the shared static DocumentToPrint text.
 */
using ValdaLor.Clients.Forms;
using ValdaLor.Clients.Properties;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml.Linq;
using ValdaLor.Clients.Providers;
using ValdaLor.Clients.Controls;
using ValdaLor.Clients.PRRO;
using System.Drawing.Printing;
using LibRro;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValdaLor.Clients.TCPServer;
using System.Net.Sockets;
using ValdaLor.Clients.ClientAPI.Models;
using BPOS1Lib.Models;
using System.Runtime.InteropServices.ComTypes;
using Timer = System.Windows.Forms.Timer;

namespace ValdaLor.Clients
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Passes receipt text from Print to printDocument_PrintPage. Because the field is static
        /// and the print handler rewrites it in place, it holds the latest receipt for the whole
        /// process.
        /// </summary>
        public static string DocumentToPrint = string.Empty;
        /// <summary>
        /// Debounces the search box: every text change restarts its 400 ms interval, and DoSearch
        /// stops it after one tree rebuild.
        /// </summary>
        Timer timer;
        LoadingIndicator loadingIndicator;
        /// <summary>
        /// Background thread that runs the loading indicator while Login fetches the session and
        /// configuration.
        /// </summary>
        Thread loadingThread;
        public PrintPreviewDialog printPreviewDialog;
        /// <summary>
        /// InitializeComponent assigns this field and links both the preview dialog and the print
        /// dialog to it. It also wires PrintPage to printDocument_PrintPage.
        /// </summary>
        public PrintDocument printDocument;

		/// <summary>
		/// The constructor sets this, so Print and ProcessOrder can reach the form's commander,
		/// print document and basket label through the static property.
		/// </summary>
		public static MainForm Instance { get; set; }

        /// <summary>
        /// Stays true until the first tree selection. While it is true, toolButtonRefresh keeps
        /// SystemConfigTemp.bin, and GetNodes checks existing autocomplete catalogs against the
        /// server.
        /// </summary>
        public bool IsFirstStart { get; set; }

        /// <summary>
        /// Stays null unless InitRro runs with PrintOnRro set to "true" and the device accepts the
        /// first DisplayText call.
        /// </summary>
        public LibRro.RroCommander commander = null;

        private MessageBoxCustom MessageBoxCustom = new MessageBoxCustom();

        public ServiceItem CurrentService = null;

        public MainForm()
        {
            IsFirstStart = true;

            // Instance and UserContext.MainForm are published before InitializeComponent, so the
            // static accessors work as soon as the form exists.
            MainForm.Instance = this;
            UserContext.MainForm = this;

            InitializeComponent();

            // Set only after InitializeComponent, because splitContainer and its Panel2 are
            // created there.
            UserContext.MainControl = this.splitContainer.Panel2;

            // The interval is 400 ms; searchBox_TextChanged restarts the timer, so DoSearch runs
            // only after typing has paused for that long.
            timer = new Timer();
            timer.Interval = 400;
            timer.Tick += DoSearch;

            //server payment for Pritenia
            UserContext.tcpServer.dataReceived += TcpServer_dataReceived;
            // The handler is attached before the server starts on port 2020, so even the first
            // incoming message has a receiver.
            UserContext.tcpServer.Start(2020);
        }

        internal void InitRro()
        {
            // Overload for callers without event arguments; the bool that the event-style overload
            // returns is discarded here.
            InitRro(null, null);
        }

        private void TcpServer_dataReceived(byte[] data) 
        {
            // The server may raise this event on another thread, so the method posts itself back
            // to the UI thread. BeginInvoke returns at once, and the real work happens on the
            // second call.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<byte[]>(TcpServer_dataReceived), new object[] { data });
                return;
            }

            try
            {
                if (data == null)
                    throw new NullReferenceException();

                // The payload is UTF-8 JSON. A message with a Receipt array is printed. Otherwise
                // the same bytes are read in turn as Auth, OrderCollection and Cancel, and the
                // first type whose key fields are present handles it. A message that matches none
                // of them gets no reply.
                dynamic parsed = JsonConvert.DeserializeObject<dynamic>(Encoding.UTF8.GetString(data));

                if (parsed.Receipt != null)
                {
                    var Receipt = (JArray)parsed.Receipt;
                    string[] arrayReceipt = Receipt.Select(l => (string)l).ToArray();
                    // ReceiptId is optional; when it is present, PrintReceipt echoes it in the
                    // success reply.
                    if (parsed.ReceiptId != null)
                    {
                        PrintReceipt(arrayReceipt, (string)parsed.Token, (string)parsed.ReceiptId);
                    }
                    else
                    {
                        PrintReceipt(arrayReceipt, (string)parsed.Token);
                    }

                }
                else
                {
                    try
                    {
                        Auth auth = JsonConvert.DeserializeObject<Auth>(Encoding.UTF8.GetString(data));

                        // Both Login and Pass must be present. A message carrying only one of them
                        // falls through to the order check.
                        if (auth.Login != null && auth.Pass != null)
                        {
                            DoLogin(auth);
                        }
                        else
                        {
                            OrderCollection orders = JsonConvert.DeserializeObject<OrderCollection>(Encoding.UTF8.GetString(data));

                            // The null-conditional length test treats a missing Orders array like
                            // an empty one, so such a message goes on to the cancel check.
                            if (orders.Orders?.Length > 0)
                            {
                                ProcessOrder(orders);
                            }
                            else
                            {
                                Cancel cancel = JsonConvert.DeserializeObject<Cancel>(Encoding.UTF8.GetString(data));

                                // Only a message with an OrderGuid is treated as a cancellation;
                                // any other leftover JSON is ignored without a reply.
                                if (cancel.OrderGuid != null)
                                {
                                    CancelPayment(cancel);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    { SendError(ex); }
                }
            }
            catch (Exception ex)
            { SendError(ex); }
        }

        /// <summary>
        /// Відповідь клієнту, чий запит не вдалося виконати: без неї він чекає марно
        /// </summary>
        private void SendError(Exception ex)
        {
            // Replies with Status 3 and the exception text, and logs the message with the
            // handler's name as a prefix.
            Logger.FileWrite("TcpServer_dataReceived " + ex.Message);
            var responseString = JsonConvert.SerializeObject(new { Status = 3, StatusMsg = ex.Message });
            UserContext.tcpServer.SendMessage(Encoding.UTF8.GetBytes(responseString));
        }

        /// <summary>
        /// Prints only when the token matches the one issued at login. A mismatch is answered with
        /// an empty JSON object rather than an error status. Success answers Status 100 and echoes
        /// ReceiptID only when the caller supplied one.
        /// </summary>
        private void PrintReceipt(string[] receipt, string token, string ReceiptID = "")
        {
            object response = new { };

            // clientToken is a Guid compared through its string form, so the caller must send back
            // exactly the string that DoLogin returned.
            if (token != UserContext.tcpServer.clientToken.ToString())
            {
                var emptyResponseString = JsonConvert.SerializeObject(response);
                UserContext.tcpServer.SendMessage(Encoding.UTF8.GetBytes(emptyResponseString));
                return;
            }

            Print(receipt);

            if (ReceiptID != string.Empty)
                response = new { Status = 100, StatusMsg = "OK", ReceiptID };
            else
                response = new { Status = 100, StatusMsg = "OK" };

            var responseString = JsonConvert.SerializeObject(response);
            byte[] bytesResponse = Encoding.UTF8.GetBytes(responseString);

            UserContext.tcpServer.SendMessage(bytesResponse);
        }

        /// <summary>
        /// Друк квитанції: на РРО, коли це ввімкнено в налаштуваннях, інакше на принтері
        /// </summary>
        internal void Print(string[] receipt)
        {
            // The setting is compared with the exact string "true" using a case-sensitive
            // comparison, so any other returned value, such as "True", selects the printer path.
            if (UserConfig.Get("PrintOnRro", "false") == "true")
            {
                // Depends on InitRro having created the commander during load. waitTimes is set to
                // 10 before each print.
                var comand = Instance.commander;
                comand.waitTimes = 10;
                comand.PrintNewText(receipt);
            }
            else
            {
                // Lines are joined with Environment.NewLine, and printDocument_PrintPage later
                // turns CRLF into LF before wrapping. An empty array joins to an empty string, and
                // nothing is printed.
                string text = string.Join(Environment.NewLine, receipt);
                if (!string.IsNullOrEmpty(text))
                {
                    var pd = Instance.printDocument;
                    MainForm.DocumentToPrint = text;
                    // Without a DefaultPrinter setting, the PrintDocument keeps whatever printer
                    // it already has.
                    string printerName = UserConfig.Get("DefaultPrinter", null);
                    if (printerName != null)
                        pd.PrinterSettings.PrinterName = printerName;
                    // Print raises PrintPage on this thread, and printDocument_PrintPage reads the
                    // DocumentToPrint value set just above.
                    pd.Print();
                }
            }
        }

        void Balance_operationComplete(Guid operationGuid)
        {
            // Handles the balance's operationComplete event. After switching to the UI thread, it
            // refreshes the cash label from UserContext.balance.Cash and ignores the Guid.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<Guid>(Balance_operationComplete), new object[] { operationGuid });
                return;
            }
            toolStripLabel4.Text = string.Format("В кассі: {0} грн", UserContext.balance.Cash);
        }
        private void CancelPayment(Cancel cancel)
        {
            // Like the other TCP handlers, it re-posts itself so that the controls are touched
            // only on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<Cancel>(CancelPayment), new object[] { cancel });
                return;
            }

            CancelResponse response = new CancelResponse();
            // The reply always echoes the OrderGuid, whether the token matches or not.
            response.Guid = cancel.OrderGuid.ToString();

            if (cancel.Token == UserContext.tcpServer.clientToken.ToString())
            {
                // A matching token clears the tree selection, the right panel and
                // CurrentUserControl, which drops whatever payment control was on screen.
                treeMenu.SelectedNode = null;
                this.splitContainer.Panel2.Controls.Clear();
                UserContext.CurrentUserControl = null;

                response.Status = 4; //Canceled
                response.StatusMsg = "Canceled";
            }
            else
            {
                response.Status = 1; //Wrong token
                response.StatusMsg = "Wrong token";
            }
            
            var responseString = JsonConvert.SerializeObject(response);
            byte[] bytesResponse = Encoding.UTF8.GetBytes(responseString);

            UserContext.tcpServer.SendMessage(bytesResponse);
        }

        private T Deserialize<T>(byte[] byteArray) where T : class
        {
            // Same decoding that TcpServer_dataReceived does inline: UTF-8 text, then JSON into T.
            // A null array raises NullReferenceException before parsing starts.
            if (byteArray == null)
                throw new NullReferenceException();
            T obj = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(byteArray));
            return obj;
        }

        private void DoLogin(Auth auth) 
        {
            AuthResponse authResponse = new AuthResponse();

            // Checks the credentials against the WebShopLogin and WebShopPassword app settings.
            if (auth.Login == System.Configuration.ConfigurationManager.AppSettings["WebShopLogin"] &&
                auth.Pass == System.Configuration.ConfigurationManager.AppSettings["WebShopPassword"])
            {
                // A fresh Guid replaces any earlier token, so requests that carry an older token
                // are rejected from now on.
                UserContext.tcpServer.clientToken = Guid.NewGuid();
                authResponse.Token = UserContext.tcpServer.clientToken.ToString(); 
                authResponse.Status = 0; //Ok
            }
            else 
            {
                authResponse.Status = 5; //Wrong login credentials
                authResponse.StatusMsg = "Wrong login credentials";
            }

            var responseString = JsonConvert.SerializeObject(authResponse);
            byte[] bytesResponse = Encoding.UTF8.GetBytes(responseString);

            UserContext.tcpServer.SendMessage(bytesResponse);
        }

        public void ProcessOrder(OrderCollection orders)
        {
            // For each order string, it prepares a payment through the provider, reads product
            // data from the returned ProviderInfo XML and adds a basket entry. It also records a
            // status for that order in the reply, at the same index as in the request. A wrong
            // token gets a single Wrong token reply instead.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<OrderCollection>(ProcessOrder), new object[] { orders });
                return;
            }

            // Minimizing, showing and then restoring, in this order, brings a hidden or minimized
            // window back in Normal state.
            this.WindowState = FormWindowState.Minimized;
            this.Show();
            this.WindowState = FormWindowState.Normal;

            // Clearing the selection means that a later selection of any node, even the one shown
            // before, raises AfterSelect again.
            treeMenu.SelectedNode = null;

            if (orders.Token == UserContext.tcpServer.clientToken.ToString())
            {
                //temp
                UserContext.NotifyClientAboutOrderStatus = true;
                //temp

                UserContext.OrderCollection = orders;

                PaymentInitializedCollection response = new PaymentInitializedCollection();
                // Sized to the request, so reply slot i always belongs to orders.Orders[i].
                response.Orders = new PaymentInitialized[orders.Orders.Length];

                // Called once here and again after each successful order, so the basket count on
                // the toolbar grows as orders are added.
                MainForm.Instance.RefreshBasket();
                string statusCaption = "У черзi на сплату";

                // The tree is flattened once per request. The lookup below casts every node's Tag
                // to ServiceItem and takes the first one with ServiceId 9677.
                List<TreeNode> allNodes = Extensions.GetAllNodes(treeMenu);

                for (int i = 0; i < orders.Orders.Length; i++)
                {
                    string order = orders.Orders[i];
                    PaymentInitialized paymentInitialized = new PaymentInitialized();

                    Transaction transaction = null;
                    try
                    {
                        var node = allNodes.FirstOrDefault(l => ((ServiceItem)l.Tag).ServiceId == 9677);

                        // If no such node exists, node is null, the Tag access throws, and that
                        // order is answered with status 3.
                        UserContext.CurrentService = node.Tag as ServiceItem;

                        ItemCollection items = new ItemCollection();
                        // The order string is sent as the Account item of a Prepare request; the
                        // same string becomes the transaction's Account.
                        items.Add(new Item("", "Account", order));

                        // This local transaction starts with Status Declined, and this method does
                        // not change it.
                        transaction = new Transaction()
                        {
                            GUID = Guid.NewGuid(),
                            Status = TransactionStatus.Declined,
                            Account = order,
                            ServiceId = 9677,
                        };

                        TransactionRequest request = new TransactionRequest()
                        {
                            DateInput = DateTime.Now,
                            ObjectId = UserContext.ObjectId,
                            Type = TransactionType.Prepare,
                            System = TransactionSystems.WinTerminalPritenia,
                            Operation = TransactionOperation.Payment,
                            ObjectName = "WinTerminal",
                            GUID = transaction.GUID,
                            ServiceId = transaction.ServiceId,
                            Items = items,
                            RequestId = UserContext.GetNextOrderId()
                        };

                        TransactionResponse response_ = UserContext.OperationProvider.DoTransaction(request, 100);

                        // ProviderInfo holds an XML document. Phone, PaymentAmount and ProductId
                        // under Products/Product are required, and a missing one throws and gives
                        // status 3.
                        var providerInfoXML = XElement.Parse(response_.Items.Where(f => f.Name == "ProviderInfo").
                        FirstOrDefault().Value);

                        string phoneFromProviderInfo = providerInfoXML.Element("Products").Element("Product").Element("Phone").Value;
                        // Decimal.Parse uses the current culture, so the amount's decimal
                        // separator must match the machine's regional settings.
                        decimal PaymentAmountFromProviderInfo = Decimal.Parse(providerInfoXML.Element("Products").Element("Product").Element("PaymentAmount").Value);
                        string ProductIdFromProviderInfo = providerInfoXML.Element("Products").Element("Product").Element("ProductId").Value;
                        string ReceiptIdFromProviderInfo;
                        // Stores the whole AccountInfo element, tags included, because
                        // XElement.ToString returns markup rather than the text value.
                        string AccountInfoFromProviderInfo = providerInfoXML.Element("AccountInfo").ToString();
                        // ReceiptId is optional: when it is absent, the exception is swallowed and
                        // no ReceiptId item is added.
                        try
                        {
                            ReceiptIdFromProviderInfo = providerInfoXML.Element("Products").Element("Product").Element("ReceiptId").Value;
                            items.AddorUpdate("ReceiptId", ReceiptIdFromProviderInfo);
                        }
                        catch (Exception ex) { }

                        items.AddorUpdate("ProductId", ProductIdFromProviderInfo);
                        items.AddorUpdate("Phone", phoneFromProviderInfo);
                        items.AddorUpdate("AccountInfo", AccountInfoFromProviderInfo);

                        // The provider's bulky items are removed from both the request items and
                        // the response items before either set is attached to the transaction.
                        items.RemoveAll(l => l.Name == "ProviderInfo" || l.Name == "account.info");

                        transaction.AddRequestItems(items);

                        response_.Items.RemoveAll(k => k.Name == "ProviderInfo" || k.Name == "account.info");
                        transaction.AddRequestItems(response_.Items);

                        // The decline check comes after the XML fields are read. A declined
                        // response without ProviderInfo therefore fails earlier and ends with the
                        // same status 3.
                        if (response_.Status == TransactionStatus.Declined)
                            throw new Exception("DECLINED");

                        UserContext.CurrentTransaction = transaction;

                        // For example, a PaymentAmount of 100 with a commission of 2 from the
                        // current service gives a total of 102, a Commission of 2 and a basket
                        // Total of 102.
                        var total = CalcTotal(PaymentAmountFromProviderInfo);
                        decimal Commission = total - PaymentAmountFromProviderInfo;
                        transaction.Amount = PaymentAmountFromProviderInfo;
                        transaction.Commission = Commission;

                        // The basket entry copies the receipt template id and template from the
                        // service found above, so its receipt follows that service's settings.
                        UserContext.Basket.Add(new BasketItem() { Status = statusCaption, Name = UserContext.CurrentService.Name, Account = order, 
                            Total = transaction.Amount + transaction.Commission, Transaction = transaction, ReceiptTemplateId = UserContext.CurrentService.ReceiptTemplateId,
                            Template = UserContext.CurrentService.Template, ServiceName = UserContext.CurrentService.Name
                        });

                        paymentInitialized.Order = order;
                        paymentInitialized.Status = 6; //Initialized
                        paymentInitialized.StatusMsg = "Payment initialized";
                        this.WindowState = FormWindowState.Normal;
                        MainForm.Instance.RefreshBasket();
                    }
                    catch (Exception ex)
                    {
                        // The exception message chooses the status: AMOUNT_INVALID gives 8, and
                        // anything else, including DECLINED and parse errors, gives 3. The order
                        // string is echoed either way.
                        switch (ex.Message)
                        {
                            case "AMOUNT_INVALID":
                                {
                                    paymentInitialized.Order = order;
                                    paymentInitialized.Status = 8;//Payment amount invalid
                                    paymentInitialized.StatusMsg = "Payment amount invalid";
                                    break;
                                }
                            default:
                                {
                                    paymentInitialized.Order = order;
                                    paymentInitialized.Status = 3; //Payment declined
                                    paymentInitialized.StatusMsg = "Payment declined";
                                    break;
                                }
                        }
                    }

                    response.Orders[i] = paymentInitialized;
                }

                // Called from the UI thread, Invoke runs the delegate at once, so the form is
                // activated before the reply is sent.
                this.Invoke((MethodInvoker)delegate
                {
                    this.Activate();
                });

                var responseString = JsonConvert.SerializeObject(response);
                byte[] bytesResponse = Encoding.UTF8.GetBytes(responseString);

                UserContext.tcpServer.SendMessage(bytesResponse);

                // Switches to the basket with operation "payment" only when at least one order
                // reached status 6.
                if (response.Orders.Where(i => i.Status == 6).ToArray().Length > 0)
                {
                    UserContext.CurrentOperation = "payment";
                    bBasket_Click(null, null);
                }
            }
            else
            {
                // Sends a single Wrong token reply with no per-order entries.
                var authResponse = new { Status = 1, StatusMsg = "Wrong token" };
                var responseString = JsonConvert.SerializeObject(authResponse);
                byte[] bytesResponse = Encoding.UTF8.GetBytes(responseString);

                UserContext.tcpServer.SendMessage(bytesResponse);
            }
        }

        private void DoSearch(object sender, EventArgs e)
        {
            // Rebuilds the whole tree, using the search text as a case-insensitive substring
            // filter. Unlike toolButtonRefresh, it keeps any top-level item that still has
            // children after filtering, whatever that item's Template is.
            treeMenu.Nodes.Clear();
            foreach (ValdaLor.Clients.ClientAPI.Models.Menu menuItem in UserContext.MenuConfig.Menu.MenuItems)
            {
                var node = GetNodes(menuItem, searchBox.Text, false);
                node.ImageIndex = 1;
                if (node.Nodes.Count > 0)
                    treeMenu.Nodes.Add(node);
            }

            // A non-blank filter expands every node so that the matches are visible; a blank one
            // leaves the tree collapsed.
            if (searchBox.Text.Trim() != string.Empty)
                treeMenu.ExpandAll();

            timer.Stop();
        }

        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Keeps the loading-indicator loop in Login running. Login sets it to false, and nothing
        /// here sets it back to true.
        /// </summary>
        bool running = true;

        public bool Login()
        {
            // The indicator is created, refreshed every 20 ms and closed on its own background
            // thread. On every 50th pass, about one second of sleeps, it pumps that thread's
            // messages with DoEvents.
            loadingThread = new Thread(new ThreadStart(delegate
            {
                loadingIndicator = new LoadingIndicator();
                loadingIndicator.Show();
                int cnt = 0;
                while (running)
                {
                    cnt++;
                    loadingIndicator.Refresh();
                    Thread.Sleep(20);
                    if (cnt % 50 == 0)
                        Application.DoEvents();
                }
                loadingIndicator.Close();
            }))
            { IsBackground = true };

            // The login dialog runs first on the UI thread. The indicator thread starts only after
            // OK, so a cancelled login never starts it.
            var dlog = new LoginForm().ShowDialog();
            if (dlog == System.Windows.Forms.DialogResult.OK)
            {
                loadingThread.Start();
                // A session id of zero or less means that no collection session is open, so a new
                // one is opened with a fresh SessionUID.
                UserContext.CollectSessionId = UserContext.OperationProvider.GetCollectionSession();
                if (UserContext.CollectSessionId <= 0)
                    UserContext.CollectSessionId = UserContext.OperationProvider.OpenCollectionSession(new ClientAPI.Models.OpenCollectSessionRequest()
                    {
                        SessionUID = Guid.NewGuid()
                    });
                // Appends the user and object to the title, giving for example "Платіжний термінал
                // [cashier №: 12]".
                this.Text = this.Text + string.Format(" [{0} №: {1}]", UserContext.UserName, UserContext.ObjectId);
                // Configuration loading and tree building run before the indicator stops, so the
                // indicator covers that work as well.
                toolButtonRefresh_Click(null, null);
                running = false;

                return true;
            }
            else
            {
                return false;
            }
        }

        public bool InitRro(object sender, EventArgs e)
        {
            // Does nothing unless PrintOnRro is "true"; in that case commander stays null and the
            // method returns true.
            if (UserConfig.Get("PrintOnRro", "false") == "true")
            {
                try
                {
                    // Any exception, from creating the commander or from the first DisplayText
                    // call, lands in the catch below. The catch clears commander, shows the error
                    // with its stack trace and returns false.
                    commander = new LibRro.RroCommander();
                    commander.DisplayText(" ", 3);
                }
                catch (Exception ex)
                {
                    commander = null;

                    MessageBox.Show("Помилка: " + ex.Message + "\n" + ex.StackTrace,
                    "Рро Термінал", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return false;
                }
            }

            return true;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // The order matters: login first, then RRO setup. Either failure closes the window
            // before the balance and POS are touched.
            if (!Login())
            {
                Close();
                return;
            }

            if (!InitRro(sender, e))
            {
                Close();
                return;
            }

            // The balance is created only after both checks pass. Its event keeps the cash label
            // current after the first value written below.
            UserContext.balance = new Balance();
            UserContext.balance.operationComplete += new Balance.operationCompleteDelegate(Balance_operationComplete);
            toolStripLabel4.Text = string.Format("В кассі: {0} грн", UserContext.balance.Cash);

            // After each successful load, the RRO-specific labels, the cash-desk menu and the
            // status fields are hidden.
            toolStripLabelCancellation.Visible = false;
            zReportRroToolStripMenuItem.Visible = false;
            xREPORTrroToolStripMenuItem.Visible = false;
            toolStripLabelCassa.Visible = false;
            toolStripLabel5.Visible = false;
            toolStripLabelOperator.Visible = false;
            toolStripLabel3.Visible = false;
            cashdeskToolStripMenuItem.Visible = false;

            stripStatusLabel.Visible = false;
            stripStatus.Visible = false;

            toolStripStatusLabel3.Visible = false;

            toolStripRroBillState.Visible = false;
            toolStripRroBillStateText.Visible = false;

            toolStripStatusLabel2.Visible = false;

            // CheckConnection is started without awaiting, so Load returns while the POS check
            // runs; its errors are only logged.
            CheckConnection();
        }

        private async Task CheckConnection() 
        {
            Logger.FileWrite("CheckConnection called");
            try
            {
                // A POS object is created only when both TerminalMac and TerminalPort are set.
                // Otherwise a message box asks for the device address, and UserContext.Pos is left
                // as it was.
                if (!String.IsNullOrEmpty(UserConfig.Get("TerminalMac", null)) && !String.IsNullOrEmpty(UserConfig.Get("TerminalPort", null)))
                {
                    UserContext.Pos = new BPOS1Lib.POS(UserContext.PosFolder, UserConfig.Get("TerminalMac", null), UserConfig.Get("TerminalPort", null));

                    Logger.FileWrite("CheckConnection ..");

                    // The handler is attached before the check is awaited, so the first connection
                    // result already updates the status label.
                    UserContext.Pos.connectionState += new BPOS1Lib.POS.ConnectionHandler(Pos_connectionState);
                  
                    Logger.FileWrite("Setup finished");
                    await UserContext.Pos.CheckConnection();

                    Logger.FileWrite("CheckConnection finished " + UserContext.Pos.PosStatus.LastErrorDescription);

                    // The status is read after the check for logging; this method does not use it
                    // further.
                    BPOS1Lib.Models.POSStatus status = UserContext.Pos.PosStatus;
                }
                else
                {
                    MessageBox.Show("Ошибка подключения терминала. Необходимо указать в настройках WinTerminal-a IP устройства.");
                }
            }
            catch (Exception ex)
            {
                Logger.FileWrite("CheckConnection .. " + ex.Message);
            }
        }

        public void Pos_connectionState(bool connected)
        {
            // Can be raised off the UI thread, so it re-posts itself before changing the label.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<bool>(Pos_connectionState), new object[] { connected }); 
                return;
            }

            // Shows green text when connected and red when not.
            if (connected)
            {
                posConnectionState.Text = "POS: Підключено";
                posConnectionState.ForeColor = Color.Green;
            }
            else
            {
                posConnectionState.Text = "Немає зв'язку з POS терміналом";
                posConnectionState.ForeColor = Color.Red;
            }
        }

        private void toolButtonRefresh_Click(object sender, EventArgs e)
        {
            // On the first start, the cached SystemConfigTemp.bin is kept. On later refreshes, it
            // is deleted before ConfigProvider.Load runs.
            if(!IsFirstStart)
                File.Delete("SystemConfigTemp.bin");

            ConfigProvider.Load();

            treeMenu.Nodes.Clear();
            
            foreach (ValdaLor.Clients.ClientAPI.Models.Menu menuItem in UserContext.MenuConfig.Menu.MenuItems)
            {
                // A top-level item enters the tree only if it has a template property (name
                // matched case-insensitively) whose value is not "settings" in any case.
                // SingleOrDefault throws if an item has two such properties.
                var  p =  menuItem.Properties
                    .SingleOrDefault(l => l.Name.ToLower() == "template");
                if (p != null && p.Value.ToLower() != "settings")
                {
                    // ForcedReload true makes GetNodes compare every existing autocomplete catalog
                    // with the server, even after the first start.
                    var node = GetNodes(menuItem, "", true);
                    node.ImageIndex = 1;
                    treeMenu.Nodes.Add(node);
                }
            }

            treeMenu.Enabled = true;

            if (searchBox != null)
            {
                this.searchBox.Text = "";
                this.searchBox.Focus();
            }
        }

        bool IsLocation(string locationCity, string locationRegion)
        {
            // When the filter toggle is off, every service counts as local.
            if (!this.filterButton.Checked)
                return true;
            // Spaces are removed and outer commas trimmed, so " 5, !7," becomes "5,!7" and splits
            // into "5" and "!7". A city id of 7 is excluded, 5 passes, and any other id fails. An
            // empty list splits to one empty entry, which matches nothing and disables that check.
            locationCity = locationCity.Replace(" ", "").Trim(',');
            locationRegion = locationRegion.Replace(" ", "").Trim(',');

            string[] parts1 = locationCity.Split(',');
            string[] parts2 = locationRegion.Split(',');

            if (parts1.Contains("!"+UserContext.Location.CityId.ToString()))
                return false; //exclude

            if (parts2.Contains("!" + UserContext.Location.RegionId.ToString()))
                return false; //exclude

            // Exclusions are checked first, so "!7" wins even when 7 is also listed as included.
            if (locationCity != string.Empty && !parts1.Contains(UserContext.Location.CityId.ToString()))
                return false; //locations are defined for current service and it is not current city or region

            if (locationRegion != string.Empty && !parts2.Contains(UserContext.Location.RegionId.ToString()))
                return false; //locations are defined for current service and it is not current city or region

            return true;
        }

        public TreeNode GetNodes(ValdaLor.Clients.ClientAPI.Models.Menu menuItem, string filter, bool ForcedReload = false)
        {
            // Turns one menu item into a tree node tagged with a ServiceItem, then recurses into
            // its children. Each child is kept only if it passes the activity, template, search
            // and location rules. Every lookup uses SingleOrDefault, so duplicate properties of
            // the same name and language throw.
            var service = new ServiceItem() { ItemType = ItemTypes.Category, Hint = String.Empty, Caption = string.Empty };
            service.Properties = menuItem.Properties;

            var prp = menuItem.Properties
                    .Where(i => i.Language == "uk" && i.Name == "Caption").SingleOrDefault();

            // The name falls back to the menu item's own Name when no Ukrainian Caption exists.
            service.Name = menuItem.Name;
            if (prp != null)
                service.Name = prp.Value;

            TreeNode node = new TreeNode(service.Name);


            prp = menuItem.Properties
                .Where(i => i.Name == "Template").SingleOrDefault();
            if (prp != null)
                service.Template = prp.Value;

            prp = menuItem.Properties
            .Where(i => i.Language == "uk" && i.Name == "Caption").SingleOrDefault();
            if (prp != null)
                service.Caption = prp.Value;

            prp = menuItem.Properties
               .Where(i => i.Language == "uk" && i.Name == "Hint").SingleOrDefault();
            if (prp != null)
                service.Hint = prp.Value;
            // Converts the hint markup: "A|B [*x*]" becomes "A", a line break, then "B x".
            service.Hint = service.Hint.Replace("|", "\r\n");
            service.Hint = service.Hint.Replace("[*", "");
            service.Hint = service.Hint.Replace("*]", "");

            var sid = menuItem.Properties
                    .SingleOrDefault(i => i.Name == "ServiceId");
            // Service details are read only for items with a non-null, non-"0" ServiceId.
            // Categories keep ItemType Category.
            if (sid != null && sid.Value != null && sid.Value != "0")
            {
                // int.Parse throws on a non-numeric id, which aborts building the whole tree.
                service.ServiceId = int.Parse(sid.Value);

                prp = menuItem.Properties
                    .Where(i => i.Name == "Amount.Min").SingleOrDefault();
                if (prp != null)
                    service.AmountMin = Utilities.ParseDecimal(prp.Value);

                prp = menuItem.Properties
                    .Where(i => i.Name == "Amount.Max").SingleOrDefault();
                if (prp != null)
                    service.AmountMax = Utilities.ParseDecimal(prp.Value);

                prp = menuItem.Properties
                    .Where(i => i.Name == "Receipt.TemplateId").SingleOrDefault();
                if (prp != null)
                    service.ReceiptTemplateId = int.Parse(prp.Value);

                // A zero ReceiptTemplateId, including one left by a missing property, is only
                // logged.
                if (service.ReceiptTemplateId == 0)
                    Logger.FileWrite("GetNodes:Exception: ReceiptTemplateId:0");

                // ProviderName comes from the Ukrainian Description and falls back to the
                // Ukrainian Caption.
                prp = menuItem.Properties
                    .Where(i => i.Name == "Description" && i.Language == "uk").SingleOrDefault();
                if (prp != null)
                    service.ProviderName = prp.Value;

                if (prp == null)
                {
                    prp = menuItem.Properties
                    .Where(i => i.Name == "Caption" && i.Language == "uk").SingleOrDefault();
                    if (prp!= null)
                        service.ProviderName = prp.Value;
                }

                prp = menuItem.Properties
                    .Where(i => i.Name == "Field.Account.Hint" && i.Language == "uk").SingleOrDefault();
                if (prp != null)
                    service.AccountHint = prp.Value;
                else
                    service.AccountHint = "Введiть номер/особовий рахунок поповнення";

                

                // Equal limits, for example 50 and 50, make the amount Fixed; different limits
                // make it Variable.
                if (service.AmountMin == service.AmountMax)
                    service.ItemType = ItemTypes.Fixed;
                else
                    service.ItemType = ItemTypes.Variable;

              
                // Takes every property whose name starts with "Field" and whose language is blank
                // or Ukrainian; each one fills one attribute of one input field.
                var fields = menuItem.Properties
                    .Where(p => p.Name.StartsWith("Field") &&
                    (p.Language == "" || p.Language == "uk"))
                    .ToList();
                fields.ForEach(fieldParam =>
                {
                    // For example, "Field.Account.Max" gives field Account and attribute max. A
                    // name with fewer than three dot-separated parts throws
                    // IndexOutOfRangeException.
                    string[] t = fieldParam.Name.Split('.');
                    string fieldName = t[1];
                    string fieldAttr = t[2];

                    Field field = service.Fields.SingleOrDefault(f => f.FieldName == fieldName);
                    // Several properties can describe the same field; the field is added to the
                    // service once, after the first of them creates it.
                    bool isNewField = false;
                    if (field == null)
                    {
                        isNewField = true;
                        // A new field starts with Max 30 until a format, min or max property
                        // changes it.
                        field = new Field()
                        {
                            FieldName = fieldName,
                            Max = 30
                        };
                    }
                    // Properties are applied in list order, so a min or max entry that comes after
                    // a format entry overrides the limits that the format set. Unknown attributes
                    // are ignored.
                    switch (fieldAttr.ToLower())
                    {
                        case "hint":
                            {
                                field.Hint = fieldParam.Value;
                                break;
                            }
                        case "heading":
                            {
                                field.Heading = fieldParam.Value;
                                break;
                            }
                        case "mask":
                            {
                                field.Mask = fieldParam.Value;
                                break;
                            }
                        case "format":
                            {
                                field.Format = fieldParam.Value;
                                // "phone" sets a length of 10 to 12, and "curdnum" fixes it at 16.
                                if (field.Format.ToLower() == "phone")
                                {
                                    field.Min = 10;
                                    field.Max = 12;
                                }
                                if (field.Format.ToLower() == "curdnum")
                                {
                                    field.Min = 16;
                                    field.Max = 16;
                                }
                                break;
                            }
                        case "index":
                            {
                                field.Index = int.Parse(fieldParam.Value);
                                break;
                            }
                        case "min":
                            {
                                field.Min = int.Parse(fieldParam.Value);
                                break;
                            }
                        case "max":
                            {
                                field.Max = int.Parse(fieldParam.Value);
                                break;
                            }
                        case "autocompletecatalog":
                            {
                                // Uses only the last path segment, so "catalogs/cities.txt" is
                                // stored as "cities.txt" in the user files folder.
                                string fileName = fieldParam.Value.Split('/')[fieldParam.Value.Split('/').Count() - 1];
                                // A missing catalog is always downloaded in full.
                                if (!File.Exists(UserContext.UserFilesfolder + fileName))
                                {
                                    var byteData = UserContext.OperationProvider.GetFileDropDownList(fileName);
                                    File.WriteAllBytes(UserContext.UserFilesfolder + fileName, byteData);
                                }
                                else
                                    if (IsFirstStart | ForcedReload)
                                    {
                                        // An existing catalog's MD5 is sent as Base64. A non-empty
                                        // reply replaces the file, and an empty one keeps the
                                        // local copy.
                                        byte[] hash;
                                        using (var md5 = MD5.Create())
                                        using (var stream = File.OpenRead(UserContext.UserFilesfolder + fileName))
                                        {
                                            hash = md5.ComputeHash(stream);
                                        }
                                        var byteData = UserContext.OperationProvider.GetFileDropDownList(fileName, Convert.ToBase64String(hash));
                                        if (byteData.Length > 0)
                                        {
                                            File.WriteAllBytes(UserContext.UserFilesfolder + fileName, byteData);
                                        }
                                    }

                                field.AutocompleteCatalog = fileName;
                                break;
                            }
                    }
                    if (isNewField)
                        service.Fields.Add(field);
                });
            }

            // Search text is the item's Name followed by its uk, ru and en captions.
            service.FilterValue = menuItem.Name + " " + GetFilterValue(menuItem.Properties);

            node.Tag = service;

            foreach (var item in menuItem.MenuItems)
            {
                var child = GetNodes(item, filter, false);
                var currentService = (ServiceItem) child.Tag;

                var currentServiceItem = (ServiceItem)node.Tag;
                // Each child's search text is appended to its parent's, so a category matches the
                // filter when any descendant does.
                currentServiceItem.FilterValue += " " + currentService.FilterValue;

                var currentLocationCity = currentService.Properties.FirstOrDefault(p => p.Name.ToLower() == "location.city");
                var currentLocationRegion = currentService.Properties.FirstOrDefault(p => p.Name.ToLower() == "location.region");

                string currentLocationCityValue = string.Empty;
                string currentLocationRegionValue = string.Empty;

                if (currentLocationCity != null)
                    currentLocationCityValue = currentLocationCity.Value;

                if (currentLocationRegion != null)
                    currentLocationRegionValue = currentLocationRegion.Value;

                // A child is kept when it is an active service or a Submenu, is not Settings,
                // contains the filter text case-insensitively and passes the location check. A
                // Submenu is kept only if something under it survived.
                if ((UserContext.ActiveServices.Contains(currentService.ServiceId) || currentService.Template == "Submenu") &&
                    currentService.Template != "Settings" && currentService.FilterValue.ToLower().Contains(filter.ToLower()) && IsLocation(currentLocationCityValue, currentLocationRegionValue) &&
                    (currentService.Template != "Submenu" || currentService.Template == "Submenu" && child.Nodes.Count > 0))

                    node.Nodes.Add(child);
            }

            return node;
        }

        string GetFilterValue(List<MenuProperty> properties)
        {
            // Returns the captions that exist in uk, ru and en order, each preceded by a space.
            // For example, uk "Вода" and en "Water" give " Вода Water".
            string filterValue = "";
            var caption = properties
                    .Where(i => i.Language == "uk" && i.Name == "Caption").SingleOrDefault();
            if (caption != null)
                filterValue += " " + caption.Value;

            caption = properties
                    .Where(i => i.Language == "ru" && i.Name == "Caption").SingleOrDefault();
            if (caption != null)
                filterValue += " " + caption.Value;

            caption = properties
                    .Where(i => i.Language == "en" && i.Name == "Caption").SingleOrDefault();
            if (caption != null)
                filterValue += " " + caption.Value;

            return filterValue;
        }

        public void treeMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Builds the control for the selected node and puts it in the right panel. It also
            // fills the commission text, and records the control and service in UserContext.
            UserControl control = null;
            // When an OriginService is pending, the outgoing CurrentService gets its ServiceId
            // back before the new selection replaces it.
            if (UserContext.OriginService != null)
            {
                UserContext.CurrentService.ServiceId = UserContext.OriginService.ServiceId;
                UserContext.OriginService = null;
            }

            UserContext.CurrentService = e.Node.Tag as ServiceItem;
            UserContext.CurrentService.CommissionDecription = string.Empty;
            // Must run after CurrentService is set, because the commission lookup filters by its
            // ServiceId.
            CalcCommissions();

            // The service's Template chooses the control. Generic payments with ServiceId 9677 get
            // PromGenericControl, other generic payments get PaymentGenericControl, and unknown
            // templates, categories included, get GroupControl.
            switch (UserContext.CurrentService.Template)
            {
                case "GenericPayment":
                case "GenericCommunal":
                    switch (UserContext.CurrentService.ServiceId)
                    {
                        case 9677:
                                control = new PromGenericControl(e.Node)
                                { tGroup = { Text = "    " + GetFullName(e.Node)} };
                            break;
                        default:
                            control = new PaymentGenericControl(e.Node)
                            { tGroup = { Text = "    " + GetFullName(e.Node) } };
                            break;
                    }
                    break;
                case "BankTransfer":
                    control = new BankTransferControl();
                    break;
                case "CarFines":
                    control = new CarFinesControl();
                    break;
                case "MoneyTransfer:Send":
                    control = new MoneyTransferControl()
                    { tGroup = { Text = "    " + GetFullName(e.Node) } };
                    break;
                case "MoneyTransfer:Receive":
                    control = new MoneyTransferControl()
                    { tGroup = { Text = "    " + GetFullName(e.Node) } };
                    break;
                default:
                    control = new GroupControl()
                    {
                        tGroup = { Text = "    " + GetFullName(e.Node) },
                        lCaption = { Text = UserContext.CurrentService.Caption },
                        lHint = { Text = UserContext.CurrentService.Hint }
                    };
                    break;
            }

            // The old control is removed before the new one is docked. CurrentUserControl is then
            // set to it, for use by treeMenu_KeyUp and other focus code.
            this.splitContainer.Panel2.Controls.Clear();
            control.Dock = DockStyle.Fill;
            this.splitContainer.Panel2.Controls.Add(control as Control);
            UserContext.CurrentUserControl = control as ICustomControl;

            // Only the first selection clears IsFirstStart. From then on, refreshes delete the
            // cached config, and GetNodes rechecks catalogs only when forced.
            if (IsFirstStart)
            {
                IsFirstStart = false;
                this.searchBox.Focus();
            }

            serviceIdLbl.Text = UserContext.CurrentService.ServiceId.ToString();
        }

        //і згідно цих сум перераховуємо комісію і загальна сума
        public decimal CalcTotal(decimal amount)
        {
            // The commission comes from UserContext.CurrentService, so the caller must set that
            // service first, as ProcessOrder does.
            decimal commission = UserContext.CurrentService.GetCommission(amount);
            decimal total = amount + commission;
            return total;
        }

        //Calc Amount by Total
        void CalcAmount(decimal total)
        {
            decimal amount = 0;
            decimal commission = 0;
            // Delegates to the current service, which splits a total into amount and commission
            // through the ref arguments.
            UserContext.CurrentService.CalcAmount(total, ref amount, ref commission);

        }

        //Calc Commissions
        void CalcCommissions()
        {
            // Joins every commission with every binding, keeping the pairs where the ids match and
            // the binding's ServiceId is the current service's.
            var commissionList = UserContext.CommissionProfile.CommissionConfig.Commissions
                .SelectMany(c => UserContext.CommissionProfile.CommissionConfig.Bindings, (c, b) => new { c, b })
                .Where(a => a.c.CommissionId == a.b.CommissionId && a.b.ServiceId == UserContext.CurrentService.ServiceId)
                .Select(a => a.c);

            UserContext.CurrentService.CommissionDecription = string.Empty;
            foreach (var commission in commissionList)
            {
                // For example, a range from 0 to 1000 with 2 percent, min 5 and max 50 gives "Сума
                // вiд 0 до 1000 комiсiя 2%(мiн. 5, макс. 50)". A zero percent shows the Fixed
                // amount instead.
                var line = "Сума вiд " + commission.AmountFrom.ToString() + " до " + commission.AmountTo.ToString();
                if (commission.Percent != decimal.Zero)
                    line += (" комiсiя " + commission.Percent.ToString() + "%" + "(мiн. " + commission.Min.ToString() + ", макс. " + commission.Max.ToString() + ")");
                else
                    line += (" комiсiя " + commission.Fixed.ToString());

                UserContext.CurrentService.CommissionDecription += line + "\r\n";
            }
            UserContext.CurrentService.CommissionDecription = UserContext.CurrentService.CommissionDecription.TrimEnd('|', '-');
        }

        string GetFullName(TreeNode node)
        {
            // Builds the path from the root down, so a leaf under two levels gives
            // "Root->Group->Leaf".
            string fullName = (node.Tag as ServiceItem).Name;

            if (node.Parent == null)
                return fullName;
            return GetFullName(node.Parent) + "->" + fullName;
        }


        string FormatReciptSize(string content)
        {
            string result = string.Empty;
            // Receipt lines are limited to 36 characters.
            int lineMaxCount = 36;

            // Splits the shared DocumentToPrint text, which printDocument_PrintPage passes in as
            // content.
            var arrayByLine = MainForm.DocumentToPrint.Split('\n');

            arrayByLine.ToList().ForEach(l => 
            {
                // A long line is cut into 36-character pieces. An 80-character line becomes pieces
                // of 36, 36 and 8; the loop ends when the remaining count reaches 0.
                if (l.Length > lineMaxCount)
                {
                    int i = 0;
                    string curText = string.Empty;
                    int curSubstrCount = lineMaxCount;
                    while (true)
                    {
                        if (i + curSubstrCount > l.Length)
                            curSubstrCount = l.Length - i;
                        if (curSubstrCount <= 0)
                            break;
                        curText += l.Substring(i, curSubstrCount) + "\n";
                        i += curSubstrCount;
                    }
                    result += curText;
                }
                else
                    result += l + '\n';
            }
            );

            return result;
        }

        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Replaces bold tags with single control characters (16 and 17) that the drawing loop
            // below switches fonts on. CRLF is turned into LF so that every line ends with one
            // '\n' before wrapping.
            DocumentToPrint = DocumentToPrint.Replace("<b>", ((char)16).ToString());
            DocumentToPrint = DocumentToPrint.Replace("</b>", ((char)17).ToString());
            DocumentToPrint = DocumentToPrint.Replace("\r\n", "\n");

            DocumentToPrint = FormatReciptSize(DocumentToPrint);

            string textToPrint = DocumentToPrint;

            var fontFamily = "Courier New";
            // Courier New is used, or Monospace when running on Linux; a fixed-width font keeps
            // the 36-character wrapping aligned.
            if (UserContext.IsLinuxOS) { fontFamily = "Monospace"; }

            SolidBrush sb = new SolidBrush(Color.Black);
            Font normal = new Font(fontFamily, 6.4f, FontStyle.Regular);
            Font bold = new Font(fontFamily, 6.4f, FontStyle.Bold);

            Font f = normal;

            // i indexes the text, line counts finished lines, and marginLetf is the x position
            // where the next segment starts on the current line.
            int i = 0;
            int line = 0;

            float y = 0;

            float marginLetf = 0;
            float marginTop = 0;

            float marginLetfReset = marginLetf;

            string currentLine = string.Empty;
            // Characters collect in currentLine. A font marker draws the pending segment, moves x
            // by its measured width and switches font; '\n' draws, resets x and moves down a line.
            // "A<b>B</b>" draws "A" normally, then "B" in bold right after it. Everything goes on
            // one page, since HasMorePages is never set.
            do
            {
                // At the end of the text, whatever is still pending is drawn, so a last line
                // without '\n' still prints.
                if (i == textToPrint.Length)
                {
                    // Line height always comes from the normal font, so bold and normal segments
                    // on the same line share one baseline step.
                    y = marginTop + line * normal.GetHeight(e.Graphics);
                    e.Graphics.DrawString(currentLine, f, sb, marginLetf, y, new StringFormat());
                    break;
                }

                char c = textToPrint[i++];

                //bold 16
                if (c == (char)16)
                {
                    y = marginTop + line * normal.GetHeight(e.Graphics);
                    e.Graphics.DrawString(currentLine, f, sb, marginLetf, y, new StringFormat());
                    marginLetf += e.Graphics.MeasureString(currentLine, f).Width;
                    f = bold;
                }
                //normal 17
                else if (c == (char)17)
                {
                    y = marginTop + line * normal.GetHeight(e.Graphics);
                    e.Graphics.DrawString(currentLine, f, sb, marginLetf, y, new StringFormat());
                    marginLetf += e.Graphics.MeasureString(currentLine, f).Width;
                    f = normal;
                }
                else if (c == '\n')
                {
                    y = marginTop + line * normal.GetHeight(e.Graphics);
                    e.Graphics.DrawString(currentLine, f, sb, marginLetf, y, new StringFormat());
                    marginLetf = marginLetfReset;
                    line++;
                }
                else
                {
                    currentLine += c;
                    continue;
                }

                // After any draw, the segment buffer is emptied for the next run of characters.
                currentLine = string.Empty;
                continue;
            } while (true);
            // The brush and fonts are created on each page call, so they are released here.
            sb.Dispose();
            normal.Dispose();
            bold.Dispose();
        }

        private void ReopenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewSessionFormPritenia f = new NewSessionFormPritenia();
            f.ShowDialog();
        }

        private void ReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CollectReportForm f = new CollectReportForm();
            f.ShowDialog();
        }

        private void searchBox_TextChanged(object sender, EventArgs e)
        {
            // Stop followed by Start restarts the 400 ms wait, so only a pause in typing triggers
            // DoSearch.
            timer.Stop();
            timer.Start();
        }

        private void searchBox_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter moves focus from the search box into the tree.
            if (e.KeyCode == Keys.Return)
                treeMenu.Focus();
        }

        private void treeMenu_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter in the tree moves focus to the first input of the shown control, when it
                // has one.
                if (UserContext.CurrentUserControl != null &&
                    UserContext.CurrentUserControl.FirstFocusControl != null)
                    UserContext.CurrentUserControl.FirstFocusControl.Focus();
            }
        }

        private void filterButton_Click(object sender, EventArgs e)
        {
            // Flipping the toggle reruns the search through the debounce timer, so IsLocation is
            // applied to a freshly rebuilt tree.
            filterButton.Checked = !filterButton.Checked;
            searchBox_TextChanged(null, null);
        }

        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingsForm sf = new SettingsForm();
            sf.ShowDialog();
        }

        private void bBasket_Click(object sender, EventArgs e)
        {
            // Shows the basket in the right panel; ProcessOrder also calls this directly with null
            // arguments.
            ControlHelper.GotoBasketControl();
        }

        public void RefreshBasket()
        {
            // Label text follows the basket count, for example "Платежі (3)" for three entries.
            var BasketCount = UserContext.Basket.Count;
            bBasket.Text = "Платежі (" + BasketCount.ToString() + ")";
        }

        private void timerSync_Tick(object sender, EventArgs e)
        {
            // Runs every 1000 ms and mirrors UserContext.SyncMessage into the toolbar. Any message
            // containing "DISCONNECTED" turns red, only the exact text "CONNECTED" turns green,
            // and anything else stays black. An empty message leaves the old text, and exceptions
            // are swallowed.
            try
            {
                tStatus.ForeColor = Color.Black;
                if (!string.IsNullOrEmpty(UserContext.SyncMessage))
                {
                    tStatus.Text = UserContext.SyncMessage;
                    if (UserContext.SyncMessage.Contains("DISCONNECTED"))
                        tStatus.ForeColor = Color.Red;
                    if (UserContext.SyncMessage == "CONNECTED")
                        tStatus.ForeColor = Color.Green;
                }
            }
            catch
            {
            }
        }

        private void ChangePasswordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangePassword cp = new ChangePassword();
            cp.ShowDialog();
        }

        private void toolStripLabel1_Click(object sender, EventArgs e)
        {
            // Keeps one CollectOperationsForm bound to the current collection session; later
            // clicks focus the existing form instead of opening another.
            if (CForm == null)
            {
                CForm = new CollectOperationsForm();
                CForm.IsManualStart = true;
                CForm.SessionId = UserContext.CollectSessionId;
                CForm.Show();
            }
            else
                CForm.Focus();
        }

        private void searchBox_Click(object sender, EventArgs e)
        {
            
        }
        internal void SetMenuFocus()
        {
            // Focuses the tree and then rebuilds the right panel for the currently selected node
            // by calling AfterSelect directly.
            if (this.treeMenu != null)
                this.treeMenu.Focus();

            var menuItem = new TreeViewEventArgs(treeMenu.SelectedNode);

            treeMenu_AfterSelect(null, menuItem);

        }
        
        public CollectOperationsForm CForm = null;
        private void toolStripLabel2_Click(object sender, EventArgs e)
        {
            new SearchForm().ShowDialog();
        }
        public SearchForm SForm = null;

        private void AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the program version together with the menu and commission profile/version
            // pairs and the receipt version from UserContext.
            MessageBox.Show("Версія програми: " + UserContext.Version + "\r\n" +
                "Меню: " + UserContext.MenuConfig.ProfileId.ToString() + "." + UserContext.MenuConfig.Version.ToString() + "\r\n" +
                "Комісії: " + UserContext.CommissionProfile.ProfileId.ToString() + "." + UserContext.CommissionProfile.Version.ToString() + "\r\n" +
                "Чеки: " + UserContext.Receipts.Version.ToString(),
                "Про платіжний термінал", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ProxyServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ProxySettingForm f = new ProxySettingForm();
            f.ShowDialog();
        }

        private void tSearchTemplates_Click(object sender, EventArgs e)
        {
            ControlHelper.GotoTemplatesControl();
        }

        private void timerRro_Tick(object sender, EventArgs e)
        {
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void toolStripLabelZReport_Click(object sender, EventArgs e)
        {
        }

        private void toolStripLabelCancellation_Click(object sender, EventArgs e)
        {
        }

        private void toolStripLabelXReport_Click(object sender, EventArgs e)
        {
        }

        private void toolStripLabelEnterSum_Click(object sender, EventArgs e)
        {
            RroEnterSum f = new RroEnterSum();
            f.ShowDialog();
        }

        private void toolStripCancel_Click(object sender, EventArgs e)
        {
            CancelPaymentsForm f = new CancelPaymentsForm();
            f.ShowDialog();
        }

        private async void xREPORTposToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // After confirmation, the handler is attached only for the duration of XBalance, so
            // the POS output appears in a TextViewer.
            var res = MessageBox.Show("Ви бажаете роздрукувати X-звіт на POS терміналі?", "Рро Термінал",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes)
                return;

            UserContext.Pos.PrintOnRro += Pos_PrintOnRro;
            await UserContext.Pos.XBalance();
            UserContext.Pos.PrintOnRro -= Pos_PrintOnRro;
        }

        private void Pos_PrintOnRro(string text, string text2)
        {
            // Opens the viewer on the UI thread. The handler then detaches itself, so one report
            // opens at most one viewer even if the event fires again.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<string, string>(Pos_PrintOnRro), new object[] { text, text2 });
            }
            else
            {
                TextViewer viewer = new TextViewer(text, text2);
                viewer.Show();
            }

            UserContext.Pos.PrintOnRro -= Pos_PrintOnRro;
        }

        private void xREPORTrroToolStripMenuItem1_Click(object sender, EventArgs e)
        {
        }

        private void zReportRroToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void zReportPosToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void notifyIconTray_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
        }

        private void notifyIconTray_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Restores the window from the tray icon: the icon is hidden, and the window returns to
        /// the taskbar.
        /// </summary>
        private void notifyIconTray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.notifyIconTray.Visible = false;
            this.ShowInTaskbar = true;
            this.Show();
        }

        private async void firstEqToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Prints a Z-report on POS 1 after confirmation. When LastErrorCode is 0, it reports
            // the totals to the server.
            var res = MessageBox.Show("Ви бажаете роздрукувати Z-звіт на POS терміналі (SHP02281)?", "Рро Термінал",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes)
                return;

            await UserContext.Pos.ZBalance(1);

            if (UserContext.Pos.PosStatus.LastErrorCode == 0)
            {
                try
                {
                    // The POS date is parsed as yyMMddHHmmss with the invariant culture. Amounts
                    // arrive in hundredths, so a TotalsDebitAmt of 12345 is sent as 123.45. Any
                    // failure is only logged.
                    DateTime date = DateTime.ParseExact(UserContext.Pos.PosStatus.DateTime, "yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                    UserContext.OperationProvider.SendPOS_Z_Report((UserContext.Pos.PosStatus.TotalsDebitAmt / 100m), (int)UserContext.Pos.PosStatus.TotalsDebitNum,
                        (UserContext.Pos.PosStatus.TotalsCancelledAmt / 100m), (int)UserContext.Pos.PosStatus.TotalsCancelledNum, UserContext.Pos.PosStatus.TerminalID, date);
                }
                catch (Exception ex)
                {
                    Logger.FileWrite(ex.Message);
                }
            }
        }

        private void secToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var res = MessageBox.Show("Ви бажаете роздрукувати Z-звіт на POS терміналі (FC2A0002)?", "Рро Термінал",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes) return;

            // ZBalance(2) is started without awaiting, and no totals are sent to the server.
            UserContext.Pos.ZBalance(2);
        }

        private void dublicateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            RRO_dublicate form = new RRO_dublicate();
            form.ShowDialog();
        }

        private async void zReportPosToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Same flow as the X-report, but with ZBalance(1). When LastErrorCode is 0, it also
            // sends the totals to the server; the amounts are divided by 100, and the date is read
            // as yyMMddHHmmss.
            var res = MessageBox.Show("Ви бажаете роздрукувати Z-звіт на POS терміналі?", "Рро Термінал",
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (res != DialogResult.Yes)
                return;

            UserContext.Pos.PrintOnRro += Pos_PrintOnRro;
            await UserContext.Pos.ZBalance(1);
            UserContext.Pos.PrintOnRro -= Pos_PrintOnRro;

            if (UserContext.Pos.PosStatus.LastErrorCode == 0)
            {
                try
                {
                    DateTime date = DateTime.ParseExact(UserContext.Pos.PosStatus.DateTime, "yyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
                    UserContext.OperationProvider.SendPOS_Z_Report((UserContext.Pos.PosStatus.TotalsDebitAmt / 100m), (int)UserContext.Pos.PosStatus.TotalsDebitNum,
                        (UserContext.Pos.PosStatus.TotalsCancelledAmt / 100m), (int)UserContext.Pos.PosStatus.TotalsCancelledNum, UserContext.Pos.PosStatus.TerminalID, date);
                }
                catch(Exception ex)
                {
                    Logger.FileWrite(ex.Message);
                }
            }

        }

        private void devPayToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item and the toolbar button share one handler.
            toolStripButton1_Click(sender, e);
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // After the dialog returns OK, it builds a single-order request from
            // UserContext.priteniaAutoPayment.ParcelId with the current token. The request
            // therefore passes ProcessOrder's token check and follows the same path as a TCP
            // order.
            ManualPayment mf = new ManualPayment();
            if (mf.ShowDialog() == DialogResult.OK)
            {
                OrderCollection orders = new OrderCollection();
                orders.Orders = new string[] { UserContext.priteniaAutoPayment.ParcelId };
                orders.Token = UserContext.tcpServer.clientToken.ToString();

                ProcessOrder(orders);
            }
        }

        private void tBalanceDetails_Click(object sender, EventArgs e)
        {
            // Opens the balance details window without blocking the main form.
            ReadBalance rb = new ReadBalance();
            rb.Show();
        }
    }
}
