/*
 * Shows a checked payment, computes its commission and total, and on payment calls
 * PaymentManager.Payment, prints and saves receipts and records the cash through Prro. All its
 * state comes from UserContext: CurrentService supplies the name, commission rule, amount limits
 * and products, and CurrentTransaction supplies the account, amount, description and status. A
 * service with products switches to batch mode. In batch mode the amount and commission come from
 * the transaction, and every transaction in UserContext.Transactions gets a receipt. The
 * constructor fills the fields, Load fills the info text, and a successful payment returns to the
 * menu.
 */
using ValdaLor.Clients.PRRO;
using ValdaLor.Clients.Providers;
using ValdaLor.Clients.Transactions;
using ValdaLor.Services.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Сторінка оплати після перевірки: послуга, рахунок, інформація по рахунку, сума, комісія і до сплати
    /// </summary>
    public class PaymentControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        public TextBox tGroup;
        private Panel pBottom;
        private Button bCancel;
        private Button bPayment;
        private Panel pClient;
        private Label lService;
        private TextBox tService;
        private Label lAccount;
        private TextBox tAccount;
        private Label lInfo;
        private TextBox tInfo;
        private Label lAmount;
        private TextBox tAmount;
        private Label lCommission;
        private TextBox tCommission;
        private Label lTotal;
        private TextBox tTotal;
        /// <summary>
        /// FirstFocusControl moves to bPayment when the amount is locked.
        /// </summary>
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        /// <summary>
        /// Комунальний рахунок: PaymentManager платить продукти послуги пакетом
        /// </summary>
        private bool IsBatch { get { return UserContext.CurrentService.Products.Count > 0; } }

        /// <summary>
        /// UserContext.CurrentService and CurrentTransaction must be set before construction.
        /// </summary>
        public PaymentControl()
        {
            InitializeComponent();
            FirstFocusControl = tAmount;
            LastFocusControl = bPayment;

            tService.Text = UserContext.CurrentService.Name;
            tAccount.Text = UserContext.CurrentTransaction.Account;

            // Runs only when no description exists yet; a transfer search, for example, has
            // already written one.
            if (string.IsNullOrEmpty(UserContext.CurrentTransaction.Description))
                CommunalGenericControl.SetAccountInfo();

            // Сума комунального рахунку, знайденого переказу чи названа сервером при перевірці (елемент Amount) не змінюється;
            // фіксована послуга - своя сума
            decimal amount = UserContext.CurrentTransaction.Amount;
            // The amount is chosen in order: the transaction's own amount first. If that is 0 and
            // this is not a batch, the response's "Amount" is used; for example, 0 then "250.00"
            // gives 250.00, locked. If it is still 0, a Fixed service shows AmountMin, locked.
            // Otherwise the field stays empty and editable.
            if (amount == 0 && !IsBatch)
                amount = Utilities.ParseDecimal(UserContext.CurrentTransaction.ResponseItems["Amount"], false);
            if (IsBatch || amount != 0)
            {
                tAmount.Text = amount.ToString("0.00", CultureInfo.InvariantCulture);
                tAmount.ReadOnly = true;
            }
            else if (UserContext.CurrentService.ItemType == ItemTypes.Fixed)
            {
                tAmount.Text = UserContext.CurrentService.AmountMin.ToString("0.00", CultureInfo.InvariantCulture);
                tAmount.ReadOnly = true;
            }
            if (tAmount.ReadOnly)
                FirstFocusControl = bPayment;
            // Setting tAmount.Text above already fires TextChanged; this call covers the editable
            // case, where the text never changes.
            CalcTotal();
        }

        private void PaymentControl_Load(object sender, EventArgs e)
        {
            // Текст багаторядкового поля - коли сторінка вже на формі: у Mono перенесення рядків, розраховане до масштабування шрифту, лишається вузьким
            tInfo.Text = UserContext.CurrentTransaction.Description;
        }

        /// <summary>
        /// The commission is computed from the amount in the text, not from the transaction. For a
        /// single payment of 100.00 with a commission of 1.50, the fields show "1.50" and "101.50";
        /// a batch shows the transaction's commission whatever the amount.
        /// </summary>
        private void CalcTotal()
        {
            decimal amount = Utilities.ParseDecimal(tAmount.Text, false);
            // Пакет бере суму комісій своїх послуг, як їх платить PaymentBatch
            decimal commission = IsBatch ? UserContext.CurrentTransaction.Commission : UserContext.CurrentService.GetCommission(amount);
            tCommission.Text = commission.ToString("0.00", CultureInfo.InvariantCulture);
            tTotal.Text = (amount + commission).ToString("0.00", CultureInfo.InvariantCulture);
        }

        private void tAmount_TextChanged(object sender, EventArgs e)
        {
            CalcTotal();
        }

        private void tAmount_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter only moves focus to the pay button; it does not pay.
            if (e.KeyCode == Keys.Return)
                bPayment.Focus();
        }

        private void bPayment_Click(object sender, EventArgs e)
        {
            decimal amount = Utilities.ParseDecimal(tAmount.Text, false);
            // The min/max range applies only to an editable Variable amount; for min 10 and max
            // 1000, an entry of 5 is rejected. The check for a value above zero below applies to
            // every amount, locked ones included.
            if (!tAmount.ReadOnly && UserContext.CurrentService.ItemType == ItemTypes.Variable &&
                (amount < UserContext.CurrentService.AmountMin || amount > UserContext.CurrentService.AmountMax))
            {
                MessageBox.Show(string.Format(CultureInfo.InvariantCulture, "Сума має бути від {0:0.00} до {1:0.00} грн",
                    UserContext.CurrentService.AmountMin, UserContext.CurrentService.AmountMax),
                    "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (amount <= 0)
            {
                MessageBox.Show("Вкажіть суму платежу", "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            UserContext.CurrentTransaction.Account = tAccount.Text;
            UserContext.CurrentTransaction.Amount = amount;
            // A batch keeps the commission already in the transaction; a single payment recomputes
            // it from the final amount, so Total = Amount + Commission.
            if (!IsBatch)
                UserContext.CurrentTransaction.Commission = UserContext.CurrentService.GetCommission(amount);
            UserContext.CurrentTransaction.Total = UserContext.CurrentTransaction.Amount + UserContext.CurrentTransaction.Commission;
            UserContext.CurrentOperation = "payment";
            // Cleared so that any message shown afterwards comes from this payment call only.
            UserContext.LastMessage = string.Empty;

            // Disabled during the call to block a second press; it is re-enabled on an exception
            // or an unpaid result, and stays disabled after success.
            bPayment.Enabled = false;
            try
            {
                PaymentManager.Payment();
            }
            catch (Exception ex)
            {
                bPayment.Enabled = true;
                MessageBox.Show(ex.Message, "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            var status = UserContext.CurrentTransaction.Status;
            // Both Success and Accepted count as paid; InProcess gets its own default text, and
            // every other status gets the declined text.
            bool paid = status == TransactionStatus.Success || status == TransactionStatus.Accepted;
            string message = UserContext.LastMessage;
            if (string.IsNullOrEmpty(message))
                message = paid ? "Платіж проведено" : status == TransactionStatus.InProcess ? Resource.ResponseInprocess : Resource.ResponseDeclined;
            MessageBox.Show(message, "Платіж", MessageBoxButtons.OK, paid ? MessageBoxIcon.Information : MessageBoxIcon.Warning);

            if (!paid)
            {
                bPayment.Enabled = true;
                return;
            }

            // Пакет несе шаблон квитанції у кожній транзакції (PaymentBatch), одиночний платіж - лише в запиті
            if (!IsBatch)
                UserContext.CurrentTransaction.RequestItems.AddorUpdate("ReceiptTemplateId", UserContext.CurrentService.ReceiptTemplateId.ToString());
            // A batch prints one receipt per transaction in UserContext.Transactions; otherwise
            // only the current transaction gets one.
            var transactions = IsBatch ? UserContext.Transactions.ToList() : new List<Transaction> { UserContext.CurrentTransaction };
            int copies;
            // A ReceiptNumber that is missing, unparsable, zero or negative gives one copy.
            if (!int.TryParse(UserConfig.Get("ReceiptNumber", "1"), out copies) || copies <= 0)
                copies = 1;
            string folder = UserConfig.Get("TransactionFolder");
            try
            {
                // The first exception stops the receipts for the remaining transactions; it is
                // logged and shown, and the flow still goes on to record the cash, because the
                // payment is already done.
                transactions.ForEach(transaction =>
                {
                    string receipt = ConfigProvider.FormatReceipt(transaction);
                    for (int i = 0; i < copies; i++)
                        ControlHelper.PrintReceipt(receipt);
                    // Files are named yyyyMMdd_HHmmss_<TransactionId>.txt from DateInput; an empty
                    // TransactionFolder skips saving.
                    if (!string.IsNullOrEmpty(folder))
                        File.WriteAllText(Path.Combine(folder, transaction.DateInput.ToString("yyyyMMdd_HHmmss") + "_" + transaction.TransactionId + ".txt"), receipt);
                });
            }
            catch (Exception ex)
            {
                Logger.FileWrite("PaymentControl.bPayment_Click receipt: " + ex.Message);
                MessageBox.Show("Помилка друку квитанції: " + ex.Message, "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Виплата переказу видає готівку з каси
            decimal total = transactions.Sum(t => t.Total);
            // The total is the sum of every transaction's Total, for example 100 + 50 = 150; for a
            // payout template it is passed as -150.
            Prro.SellCash(UserContext.CurrentService.Template == "MoneyTransfer:Receive" ? -total : total, UserContext.UserName);

            try
            {
                // On success, focus returns to the menu; the catch below handles the case where
                // the menu has nothing selected.
                UserContext.MainForm.SetMenuFocus();
            }
            catch (NullReferenceException)
            {
                // У меню не вибрано послугу (сторінку відкрито з пошуку шаблонів)
                UserContext.MainControl.Controls.Clear();
                UserContext.CurrentUserControl = null;
            }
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
        /// tAmount is the only editable field and has TabIndex 1. Its TextChanged recomputes the
        /// totals, and Load is wired here so the info text is set once the control is placed on the
        /// form.
        /// </summary>
        private void InitializeComponent()
        {
            this.tGroup = new System.Windows.Forms.TextBox();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bCancel = new System.Windows.Forms.Button();
            this.bPayment = new System.Windows.Forms.Button();
            this.pClient = new System.Windows.Forms.Panel();
            this.lService = new System.Windows.Forms.Label();
            this.tService = new System.Windows.Forms.TextBox();
            this.lAccount = new System.Windows.Forms.Label();
            this.tAccount = new System.Windows.Forms.TextBox();
            this.lInfo = new System.Windows.Forms.Label();
            this.tInfo = new System.Windows.Forms.TextBox();
            this.lAmount = new System.Windows.Forms.Label();
            this.tAmount = new System.Windows.Forms.TextBox();
            this.lCommission = new System.Windows.Forms.Label();
            this.tCommission = new System.Windows.Forms.TextBox();
            this.lTotal = new System.Windows.Forms.Label();
            this.tTotal = new System.Windows.Forms.TextBox();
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
            this.pBottom.Controls.Add(this.bPayment);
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
            // bPayment
            // 
            this.bPayment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bPayment.Location = new System.Drawing.Point(569, 21);
            this.bPayment.Name = "bPayment";
            this.bPayment.Size = new System.Drawing.Size(111, 31);
            this.bPayment.TabIndex = 5;
            this.bPayment.Text = "Сплатити";
            this.bPayment.UseVisualStyleBackColor = true;
            this.bPayment.Click += new System.EventHandler(this.bPayment_Click);
            // 
            // pClient
            // 
            this.pClient.AutoScroll = true;
            this.pClient.Controls.Add(this.lService);
            this.pClient.Controls.Add(this.tService);
            this.pClient.Controls.Add(this.lAccount);
            this.pClient.Controls.Add(this.tAccount);
            this.pClient.Controls.Add(this.lInfo);
            this.pClient.Controls.Add(this.tInfo);
            this.pClient.Controls.Add(this.lAmount);
            this.pClient.Controls.Add(this.tAmount);
            this.pClient.Controls.Add(this.lCommission);
            this.pClient.Controls.Add(this.tCommission);
            this.pClient.Controls.Add(this.lTotal);
            this.pClient.Controls.Add(this.tTotal);
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 20);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 384);
            this.pClient.TabIndex = 0;
            // 
            // lService
            // 
            this.lService.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lService.Location = new System.Drawing.Point(20, 20);
            this.lService.Name = "lService";
            this.lService.Size = new System.Drawing.Size(150, 22);
            this.lService.TabIndex = 10;
            this.lService.Text = "Послуга:";
            // 
            // tService
            // 
            this.tService.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tService.Location = new System.Drawing.Point(180, 17);
            this.tService.Name = "tService";
            this.tService.ReadOnly = true;
            this.tService.Size = new System.Drawing.Size(500, 22);
            this.tService.TabIndex = 11;
            this.tService.TabStop = false;
            // 
            // lAccount
            // 
            this.lAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lAccount.Location = new System.Drawing.Point(20, 50);
            this.lAccount.Name = "lAccount";
            this.lAccount.Size = new System.Drawing.Size(150, 22);
            this.lAccount.TabIndex = 12;
            this.lAccount.Text = "Рахунок:";
            // 
            // tAccount
            // 
            this.tAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tAccount.Location = new System.Drawing.Point(180, 47);
            this.tAccount.Name = "tAccount";
            this.tAccount.ReadOnly = true;
            this.tAccount.Size = new System.Drawing.Size(500, 22);
            this.tAccount.TabIndex = 13;
            this.tAccount.TabStop = false;
            // 
            // lInfo
            // 
            this.lInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lInfo.Location = new System.Drawing.Point(20, 80);
            this.lInfo.Name = "lInfo";
            this.lInfo.Size = new System.Drawing.Size(150, 22);
            this.lInfo.TabIndex = 14;
            this.lInfo.Text = "Інформація:";
            // 
            // tInfo
            // 
            this.tInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tInfo.Location = new System.Drawing.Point(180, 77);
            this.tInfo.Multiline = true;
            this.tInfo.Name = "tInfo";
            this.tInfo.ReadOnly = true;
            this.tInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tInfo.Size = new System.Drawing.Size(500, 110);
            this.tInfo.TabIndex = 15;
            this.tInfo.TabStop = false;
            // 
            // lAmount
            // 
            this.lAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lAmount.Location = new System.Drawing.Point(20, 200);
            this.lAmount.Name = "lAmount";
            this.lAmount.Size = new System.Drawing.Size(150, 22);
            this.lAmount.TabIndex = 16;
            this.lAmount.Text = "Сума, грн:";
            // 
            // tAmount
            // 
            this.tAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tAmount.Location = new System.Drawing.Point(180, 197);
            this.tAmount.Name = "tAmount";
            this.tAmount.Size = new System.Drawing.Size(120, 22);
            this.tAmount.TabIndex = 1;
            this.tAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tAmount.TextChanged += new System.EventHandler(this.tAmount_TextChanged);
            this.tAmount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tAmount_KeyUp);
            // 
            // lCommission
            // 
            this.lCommission.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lCommission.Location = new System.Drawing.Point(20, 230);
            this.lCommission.Name = "lCommission";
            this.lCommission.Size = new System.Drawing.Size(150, 22);
            this.lCommission.TabIndex = 17;
            this.lCommission.Text = "Комісія, грн:";
            // 
            // tCommission
            // 
            this.tCommission.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tCommission.Location = new System.Drawing.Point(180, 227);
            this.tCommission.Name = "tCommission";
            this.tCommission.ReadOnly = true;
            this.tCommission.Size = new System.Drawing.Size(120, 22);
            this.tCommission.TabIndex = 18;
            this.tCommission.TabStop = false;
            this.tCommission.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lTotal
            // 
            this.lTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lTotal.Location = new System.Drawing.Point(20, 260);
            this.lTotal.Name = "lTotal";
            this.lTotal.Size = new System.Drawing.Size(150, 22);
            this.lTotal.TabIndex = 19;
            this.lTotal.Text = "До сплати, грн:";
            // 
            // tTotal
            // 
            this.tTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tTotal.Location = new System.Drawing.Point(180, 257);
            this.tTotal.Name = "tTotal";
            this.tTotal.ReadOnly = true;
            this.tTotal.Size = new System.Drawing.Size(120, 22);
            this.tTotal.TabIndex = 20;
            this.tTotal.TabStop = false;
            this.tTotal.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // PaymentControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.tGroup);
            this.Name = "PaymentControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.Load += new System.EventHandler(this.PaymentControl_Load);
            this.pBottom.ResumeLayout(false);
            this.pClient.ResumeLayout(false);
            this.pClient.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
