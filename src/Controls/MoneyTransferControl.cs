/*
 * Runs a money transfer in one of two modes, chosen once in the constructor from the current
 * service's template. When sending, the receiver's phone and name are checked through
 * PaymentManager before PaymentControl opens. On payout, a transfer is looked up by number, or by
 * sender name and date, through MoneyTransferManager. The result is read back from
 * UserContext.CurrentTransaction into PaymentInfo, and any edit to the search fields clears it. So
 * "Next" searches first, and a second press copies the number and amount into the transaction and
 * opens the payment page.
 */
using ValdaLor.Clients.Transactions;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Грошовий переказ (шаблони MoneyTransfer:Send і MoneyTransfer:Receive).
    /// Відправлення: телефон і ПІБ отримувача - перевірка - сторінка оплати.
    /// Виплата: пошук переказу за номером (у полі tPayeePhone, куди шаблон клієнта ставить рахунок) або за ПІБ відправника і датою,
    /// знайдений переказ з інструкцією, далі - сторінка оплати, що виплачує його суму.
    /// </summary>
    public class MoneyTransferControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        public TextBox tGroup;
        private Panel pBottom;
        private Button bCancel;
        private Button bNext;
        private Panel pClient;
        private Label lPayeePhone;
        /// <summary>
        /// Holds the receiver's phone when sending and the transfer number on payout; its
        /// TextChanged clears PaymentInfo.
        /// </summary>
        public TextBox tPayeePhone;
        private Label lPayeeName;
        private TextBox tPayeeName;
        private Label lPayerName;
        private TextBox tPayerName;
        private Label lDate;
        private DateTimePicker dDate;
        private Button bSearch;
        private TextBox tInfo;
        /// <summary>
        /// Initial focus goes to tPayeePhone and the last stop is bNext; NextControl and
        /// PrevControl are not assigned here.
        /// </summary>
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        /// <summary>
        /// True only for the exact template "MoneyTransfer:Receive"; any other template means
        /// sending.
        /// </summary>
        private bool IsReceive { get; set; }

        /// <summary>
        /// Знайдений для виплати переказ
        /// </summary>
        private MoneyTransferPaymentInfo PaymentInfo { get; set; }

        public MoneyTransferControl()
        {
            InitializeComponent();
            FirstFocusControl = tPayeePhone;
            LastFocusControl = bNext;

            // The template is read at construction, so UserContext.CurrentService must already be
            // set when this control is created.
            IsReceive = UserContext.CurrentService.Template == "MoneyTransfer:Receive";
            if (IsReceive)
            {
                // The payer-name pair sits at the same position as the payee-name pair, so hiding
                // one pair per mode keeps them from overlapping.
                lPayeePhone.Text = "Номер переказу";
                lPayeeName.Visible = false;
                tPayeeName.Visible = false;
            }
            else
            {
                // Sending hides the whole search block: sender name, date, search button and
                // result box.
                lPayerName.Visible = false;
                tPayerName.Visible = false;
                lDate.Visible = false;
                dDate.Visible = false;
                bSearch.Visible = false;
                tInfo.Visible = false;
            }
        }

        private void bNext_Click(object sender, EventArgs e)
        {
            if (IsReceive)
            {
                // Спершу знайдений переказ з інструкцією, наступне «Далі» - до виплати
                if (PaymentInfo == null)
                {
                    // A successful search only shows the transfer and its instruction; payout
                    // needs a second press, so the operator sees the text first.
                    bSearch_Click(sender, e);
                    return;
                }
                // A nonzero Amount here makes PaymentControl show it read-only.
                UserContext.CurrentTransaction.Account = PaymentInfo.Number.ToString();
                UserContext.CurrentTransaction.Amount = PaymentInfo.Amount;
                ControlHelper.SetControl<PaymentControl>(this);
                return;
            }

            string phone = tPayeePhone.Text.Trim();
            string name = tPayeeName.Text.Trim();
            // The fields are trimmed, so whitespace-only input counts as empty.
            if (phone == string.Empty || name == string.Empty)
            {
                MessageBox.Show("Вкажіть телефон і ПІБ отримувача", "Переказ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The phone is passed as the account, and the name travels as a "PayeeName" item;
                // an exception leaves the user on this page.
                PaymentManager.CheckPayment(phone, new ItemCollection { new Item(string.Empty, "PayeeName", name) });
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Переказ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The outcome is read from the transaction status, not from a return value; any status
            // other than Success stops here.
            if (UserContext.CurrentTransaction.Status != TransactionStatus.Success)
            {
                MessageBox.Show(string.IsNullOrEmpty(UserContext.LastMessage) ? "Переказ неможливий" : UserContext.LastMessage,
                    "Переказ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            ControlHelper.SetControl<PaymentControl>(this);
        }

        private void bSearch_Click(object sender, EventArgs e)
        {
            // Cleared before validating, so every early return leaves no stale transfer for "Next"
            // to pay.
            PaymentInfo = null;
            tInfo.Text = string.Empty;

            string number = tPayeePhone.Text.Trim();
            string name = tPayerName.Text.Trim();
            if (number == string.Empty && name == string.Empty)
            {
                MessageBox.Show("Вкажіть номер переказу або ПІБ відправника і дату", "Переказ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The number takes precedence: if both fields are filled, the mode is "Number".
                // The date, with its time dropped, is sent in either mode.
                MoneyTransferManager.SearchPayment(number != string.Empty ? "Number" : "Name", number, name, dDate.Value.Date);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Помилка з'єднання з сервером\r\n" + ex.Message, "Переказ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var items = UserContext.CurrentTransaction.ResponseItems;
            // A transfer counts as found only when the status is Success and the response has a
            // "Number" item; otherwise the ErrorCode detail or a default text is shown.
            if (UserContext.CurrentTransaction.Status != TransactionStatus.Success || items["Number"] == null)
            {
                string message = UserContext.GetDetail(items, items["ErrorCode"]);
                MessageBox.Show(string.IsNullOrEmpty(message) ? "Переказ не знайдено" : message, "Переказ", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The values are parsed with the invariant culture: DateSend must be exactly
            // yyyy-MM-dd, and "1500.50" gives 1500.50m.
            var paymentInfo = new MoneyTransferPaymentInfo
            {
                Number = long.Parse(items["Number"]),
                PayerName = items["PayerName"],
                PayeeName = items["PayeeName"],
                DateSend = DateTime.ParseExact(items["DateSend"], "yyyy-MM-dd", CultureInfo.InvariantCulture),
                Amount = decimal.Parse(items["Amount"], CultureInfo.InvariantCulture)
            };
            // PaymentControl shows this Description as its info text; because it is non-empty,
            // PaymentControl also skips CommunalGenericControl.SetAccountInfo.
            UserContext.CurrentTransaction.Description = "Переказ № " + paymentInfo.Number + "\r\n" +
                "Відправник: " + paymentInfo.PayerName + "\r\n" +
                "Отримувач: " + paymentInfo.PayeeName + "\r\n" +
                "Дата: " + paymentInfo.DateSend.ToString("dd.MM.yyyy") + "\r\n" +
                "Сума: " + paymentInfo.Amount.ToString("0.00", CultureInfo.InvariantCulture) + " грн";
            tInfo.Text = UserContext.CurrentTransaction.Description + "\r\n\r\n" + Resource.MoneyTransferPaymentInfo;
            // Assigned only after every parse has succeeded, so a parse failure leaves PaymentInfo
            // null.
            PaymentInfo = paymentInfo;
        }

        /// <summary>
        /// Handles TextChanged of the number and sender fields and ValueChanged of the date.
        /// </summary>
        private void tSearch_TextChanged(object sender, EventArgs e)
        {
            // Інші дані пошуку - знайдений раніше переказ уже не той
            PaymentInfo = null;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            ControlHelper.BackFromControl(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// pClient is added before pBottom and tGroup, so it is docked last and fills the space
        /// left between the top strip and the bottom bar.
        /// </summary>
        private void InitializeComponent()
        {
            this.tGroup = new System.Windows.Forms.TextBox();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bCancel = new System.Windows.Forms.Button();
            this.bNext = new System.Windows.Forms.Button();
            this.pClient = new System.Windows.Forms.Panel();
            this.lPayeePhone = new System.Windows.Forms.Label();
            this.tPayeePhone = new System.Windows.Forms.TextBox();
            this.lPayeeName = new System.Windows.Forms.Label();
            this.tPayeeName = new System.Windows.Forms.TextBox();
            this.lPayerName = new System.Windows.Forms.Label();
            this.tPayerName = new System.Windows.Forms.TextBox();
            this.lDate = new System.Windows.Forms.Label();
            this.dDate = new System.Windows.Forms.DateTimePicker();
            this.bSearch = new System.Windows.Forms.Button();
            this.tInfo = new System.Windows.Forms.TextBox();
            this.pBottom.SuspendLayout();
            this.pClient.SuspendLayout();
            this.SuspendLayout();
            // 
            // tGroup
            // 
            this.tGroup.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.tGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.tGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tGroup.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tGroup.Location = new System.Drawing.Point(0, 0);
            this.tGroup.Multiline = true;
            this.tGroup.Name = "tGroup";
            this.tGroup.ReadOnly = true;
            this.tGroup.Size = new System.Drawing.Size(700, 20);
            this.tGroup.TabIndex = 64;
            this.tGroup.TabStop = false;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bCancel);
            this.pBottom.Controls.Add(this.bNext);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 404);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(700, 72);
            this.pBottom.TabIndex = 65;
            // 
            // bCancel
            // 
            this.bCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bCancel.Location = new System.Drawing.Point(452, 21);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(111, 31);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Відмінити";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bNext
            // 
            this.bNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bNext.Location = new System.Drawing.Point(569, 21);
            this.bNext.Name = "bNext";
            this.bNext.Size = new System.Drawing.Size(111, 31);
            this.bNext.TabIndex = 5;
            this.bNext.Text = "Далі";
            this.bNext.UseVisualStyleBackColor = true;
            this.bNext.Click += new System.EventHandler(this.bNext_Click);
            // 
            // pClient
            // 
            this.pClient.AutoScroll = true;
            this.pClient.Controls.Add(this.lPayeePhone);
            this.pClient.Controls.Add(this.tPayeePhone);
            this.pClient.Controls.Add(this.lPayeeName);
            this.pClient.Controls.Add(this.tPayeeName);
            this.pClient.Controls.Add(this.lPayerName);
            this.pClient.Controls.Add(this.tPayerName);
            this.pClient.Controls.Add(this.lDate);
            this.pClient.Controls.Add(this.dDate);
            this.pClient.Controls.Add(this.bSearch);
            this.pClient.Controls.Add(this.tInfo);
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 20);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 384);
            this.pClient.TabIndex = 0;
            // 
            // lPayeePhone
            // 
            this.lPayeePhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lPayeePhone.Location = new System.Drawing.Point(20, 18);
            this.lPayeePhone.Name = "lPayeePhone";
            this.lPayeePhone.Size = new System.Drawing.Size(180, 22);
            this.lPayeePhone.TabIndex = 20;
            this.lPayeePhone.Text = "Телефон отримувача";
            // 
            // tPayeePhone
            // 
            this.tPayeePhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tPayeePhone.Location = new System.Drawing.Point(210, 15);
            this.tPayeePhone.MaxLength = 30;
            this.tPayeePhone.Name = "tPayeePhone";
            this.tPayeePhone.Size = new System.Drawing.Size(250, 22);
            this.tPayeePhone.TabIndex = 1;
            this.tPayeePhone.TextChanged += new System.EventHandler(this.tSearch_TextChanged);
            // 
            // lPayeeName
            // 
            this.lPayeeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lPayeeName.Location = new System.Drawing.Point(20, 48);
            this.lPayeeName.Name = "lPayeeName";
            this.lPayeeName.Size = new System.Drawing.Size(180, 22);
            this.lPayeeName.TabIndex = 21;
            this.lPayeeName.Text = "ПІБ отримувача";
            // 
            // tPayeeName
            // 
            this.tPayeeName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tPayeeName.Location = new System.Drawing.Point(210, 45);
            this.tPayeeName.Name = "tPayeeName";
            this.tPayeeName.Size = new System.Drawing.Size(470, 22);
            this.tPayeeName.TabIndex = 2;
            // 
            // lPayerName
            // 
            this.lPayerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lPayerName.Location = new System.Drawing.Point(20, 48);
            this.lPayerName.Name = "lPayerName";
            this.lPayerName.Size = new System.Drawing.Size(180, 22);
            this.lPayerName.TabIndex = 22;
            this.lPayerName.Text = "або ПІБ відправника";
            // 
            // tPayerName
            // 
            this.tPayerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tPayerName.Location = new System.Drawing.Point(210, 45);
            this.tPayerName.Name = "tPayerName";
            this.tPayerName.Size = new System.Drawing.Size(470, 22);
            this.tPayerName.TabIndex = 3;
            this.tPayerName.TextChanged += new System.EventHandler(this.tSearch_TextChanged);
            // 
            // lDate
            // 
            this.lDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lDate.Location = new System.Drawing.Point(20, 78);
            this.lDate.Name = "lDate";
            this.lDate.Size = new System.Drawing.Size(180, 22);
            this.lDate.TabIndex = 23;
            this.lDate.Text = "Дата переказу";
            // 
            // dDate
            // 
            this.dDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.dDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dDate.Location = new System.Drawing.Point(210, 75);
            this.dDate.Name = "dDate";
            this.dDate.Size = new System.Drawing.Size(130, 22);
            this.dDate.TabIndex = 4;
            this.dDate.ValueChanged += new System.EventHandler(this.tSearch_TextChanged);
            // 
            // bSearch
            // 
            this.bSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bSearch.Location = new System.Drawing.Point(569, 72);
            this.bSearch.Name = "bSearch";
            this.bSearch.Size = new System.Drawing.Size(111, 28);
            this.bSearch.TabIndex = 5;
            this.bSearch.Text = "Знайти";
            this.bSearch.UseVisualStyleBackColor = true;
            this.bSearch.Click += new System.EventHandler(this.bSearch_Click);
            // 
            // tInfo
            // 
            this.tInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tInfo.Location = new System.Drawing.Point(20, 110);
            this.tInfo.Multiline = true;
            this.tInfo.Name = "tInfo";
            this.tInfo.ReadOnly = true;
            this.tInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tInfo.Size = new System.Drawing.Size(660, 260);
            this.tInfo.TabIndex = 24;
            this.tInfo.TabStop = false;
            // 
            // MoneyTransferControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.tGroup);
            this.Name = "MoneyTransferControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pBottom.ResumeLayout(false);
            this.pClient.ResumeLayout(false);
            this.pClient.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
