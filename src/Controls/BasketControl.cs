using ValdaLor.Clients.PRRO;
using ValdaLor.Clients.Providers;
using ValdaLor.Clients.TCPServer;
using ValdaLor.Clients.Transactions;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Кошик платежів (UserContext.Basket): рядок на платіж з власною кнопкою видалення, оплата всіх платежів кошика
    /// </summary>
    public class BasketControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        public TextBox tGroup;
        private Panel pBottom;
        private Button bPayment;
        private Panel pHeader;
        private Label lName;
        private Label lAccount;
        private Label lTotal;
        private Label lStatus;
        private Panel pClient;
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        public BasketControl()
        {
            InitializeComponent();
            FirstFocusControl = bPayment;
            LastFocusControl = bPayment;
            FillBasket();
        }

        /// <summary>
        /// Перебудовує список за вмістом кошика
        /// </summary>
        private void FillBasket()
        {
            pClient.SuspendLayout();
            // Кнопки видалення належать платежам кошика, тому з панелі їх тільки прибирають
            pClient.Controls.OfType<Label>().ToList().ForEach(label => label.Dispose());
            pClient.Controls.Clear();

            int top = 5;
            UserContext.Basket.ForEach(item =>
            {
                AddLabel(item.Name, lName, top);
                AddLabel(item.Account, lAccount, top);
                AddLabel(item.Total.ToString("0.00", CultureInfo.InvariantCulture), lTotal, top);
                AddLabel(item.Status, lStatus, top);

                item.bRemove.Click -= bRemove_Click;
                item.bRemove.Click += bRemove_Click;
                item.bRemove.Location = new Point(lStatus.Right + 5, top - 3);
                item.bRemove.Size = new Size(90, 24);
                pClient.Controls.Add(item.bRemove);

                top += 28;
            });
            pClient.ResumeLayout();

            bPayment.Enabled = UserContext.Basket.Count > 0;
            tGroup.Text = "    Платежі (" + UserContext.Basket.Count + ")";
        }

        private void AddLabel(string text, Label column, int top)
        {
            pClient.Controls.Add(new Label
            {
                Text = text,
                Location = new Point(column.Left, top),
                Size = new Size(column.Width, 20),
                TextAlign = column.TextAlign,
                AutoEllipsis = true
            });
        }

        private void bRemove_Click(object sender, EventArgs e)
        {
            // BasketItem вже прибрав себе з кошика і оновив лічильник на панелі інструментів
            FillBasket();
        }

        private async void bPayment_Click(object sender, EventArgs e)
        {
            var autoPayment = UserContext.priteniaAutoPayment;
            int copies;
            if (!int.TryParse(UserConfig.Get("ReceiptNumber", "1"), out copies) || copies <= 0)
                copies = 1;
            var messages = new List<string>();

            bPayment.Enabled = false;
            // Оплачені платежі залишають кошик, тому перебір іде по копії списку
            foreach (var item in UserContext.Basket.ToList())
            {
                var transaction = item.Transaction;
                transaction.Total = item.Total;
                // Вибір DevPay (картка, мерчант) - лише для його посилки, поки режим увімкнено; решта - готівка
                bool isDevPay = autoPayment != null && autoPayment.Enabled && autoPayment.ParcelId == item.Account;
                bool isCard = isDevPay && autoPayment.IsCard;

                if (isCard)
                {
                    var cardItems = new ItemCollection();
                    if (autoPayment.IsManualCard)
                    {
                        cardItems.Add(new Item(string.Empty, "Rrn", autoPayment.Rrn));
                        cardItems.Add(new Item(string.Empty, "CardPan", autoPayment.CardPan));
                        cardItems.Add(new Item(string.Empty, "MerchantId", autoPayment.MerchantId));
                    }
                    else
                    {
                        int merchant;
                        if (!int.TryParse(autoPayment.MerchantId, out merchant))
                            merchant = 1;
                        if (UserContext.Pos != null)
                            await UserContext.Pos.Purchase(item.Total, merchant);
                        if (UserContext.Pos == null || UserContext.Pos.PosStatus.LastErrorCode != 0)
                        {
                            messages.Add(item.Name + " " + item.Account + ": " + (UserContext.Pos == null ? "POS-термінал не підключено" : UserContext.Pos.PosStatus.LastErrorDescription));
                            break;
                        }
                        cardItems.Add(new Item(string.Empty, "Rrn", UserContext.Pos.PosStatus.Rrn));
                        cardItems.Add(new Item(string.Empty, "CardPan", UserContext.Pos.PosStatus.CardPan));
                        cardItems.Add(new Item(string.Empty, "MerchantId", UserContext.Pos.PosStatus.TerminalID));
                    }
                    transaction.AddRequestItems(cardItems);
                }

                UserContext.LastMessage = string.Empty;
                try
                {
                    PaymentManager.PaymentBasket(transaction, item, isCard);
                }
                catch (Exception ex)
                {
                    UserContext.LastMessage = ex.Message;
                }

                bool paid = transaction.Status == TransactionStatus.Success || transaction.Status == TransactionStatus.Accepted;
                messages.Add(item.Name + " " + item.Account + ": " + (string.IsNullOrEmpty(UserContext.LastMessage)
                    ? (paid ? "Платіж проведено" : Resource.ResponseDeclined) : UserContext.LastMessage.Trim()));

                if (UserContext.NotifyClientAboutOrderStatus && UserContext.OrderCollection != null &&
                    UserContext.OrderCollection.Orders.Contains(item.Account))
                {
                    var result = new OrderResultCollection
                    {
                        Orders = new OrderResult[]
                        {
                            new OrderResult
                            {
                                Order = item.Account,
                                Status = paid ? 0 : 3,
                                StatusMsg = paid ? "Payment success" : "Payment declined"
                            }
                        }
                    };
                    UserContext.tcpServer.SendMessage(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result)));
                }

                if (paid)
                {
                    if (isDevPay)
                        autoPayment.Enabled = false;
                    try
                    {
                        string receipt = ConfigProvider.FormatReceipt(item);
                        for (int i = 0; i < copies; i++)
                            ControlHelper.PrintReceipt(receipt);
                    }
                    catch (Exception ex)
                    {
                        Logger.FileWrite("BasketControl.bPayment_Click receipt: " + ex.Message);
                        messages.Add("Помилка друку квитанції: " + ex.Message);
                    }
                    if (!isCard)
                        Prro.SellCash(item.Total, UserContext.UserName);
                    item.Dispose();
                }
                else
                {
                    item.Status = "Відхилено";
                }
                MainForm.Instance.RefreshBasket();
            }

            FillBasket();
            if (messages.Count > 0)
                MessageBox.Show(string.Join("\r\n", messages), "Платежі", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.tGroup = new System.Windows.Forms.TextBox();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bPayment = new System.Windows.Forms.Button();
            this.pHeader = new System.Windows.Forms.Panel();
            this.lName = new System.Windows.Forms.Label();
            this.lAccount = new System.Windows.Forms.Label();
            this.lTotal = new System.Windows.Forms.Label();
            this.lStatus = new System.Windows.Forms.Label();
            this.pClient = new System.Windows.Forms.Panel();
            this.pBottom.SuspendLayout();
            this.pHeader.SuspendLayout();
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
            this.pBottom.Controls.Add(this.bPayment);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 404);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(700, 72);
            this.pBottom.TabIndex = 65;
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
            // pHeader
            // 
            this.pHeader.Controls.Add(this.lName);
            this.pHeader.Controls.Add(this.lAccount);
            this.pHeader.Controls.Add(this.lTotal);
            this.pHeader.Controls.Add(this.lStatus);
            this.pHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pHeader.Location = new System.Drawing.Point(0, 20);
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new System.Drawing.Size(700, 30);
            this.pHeader.TabIndex = 66;
            // 
            // lName
            // 
            this.lName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lName.Location = new System.Drawing.Point(10, 8);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(200, 18);
            this.lName.TabIndex = 0;
            this.lName.Text = "Послуга";
            // 
            // lAccount
            // 
            this.lAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lAccount.Location = new System.Drawing.Point(215, 8);
            this.lAccount.Name = "lAccount";
            this.lAccount.Size = new System.Drawing.Size(140, 18);
            this.lAccount.TabIndex = 1;
            this.lAccount.Text = "Рахунок";
            // 
            // lTotal
            // 
            this.lTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lTotal.Location = new System.Drawing.Point(360, 8);
            this.lTotal.Name = "lTotal";
            this.lTotal.Size = new System.Drawing.Size(80, 18);
            this.lTotal.TabIndex = 2;
            this.lTotal.Text = "Сума";
            this.lTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lStatus
            // 
            this.lStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lStatus.Location = new System.Drawing.Point(450, 8);
            this.lStatus.Name = "lStatus";
            this.lStatus.Size = new System.Drawing.Size(130, 18);
            this.lStatus.TabIndex = 3;
            this.lStatus.Text = "Статус";
            // 
            // pClient
            // 
            this.pClient.AutoScroll = true;
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 50);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 354);
            this.pClient.TabIndex = 0;
            // 
            // BasketControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pHeader);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.tGroup);
            this.Name = "BasketControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pBottom.ResumeLayout(false);
            this.pHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
