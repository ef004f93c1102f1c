/*
 * Builds a payment screen from the Products XML in the current transaction's response. Each
 * product element becomes a CommunalServiceControl, stacked vertically in pClient and followed by
 * a total control, and a focus chain runs through them to the payment button. CalcAmount sums the
 * product amounts of every service control into Amount and shows the sum on the total control.
 * Pressing "Далі" copies each checked service with a positive amount into the current service and
 * transaction, adding meter XML and commission. It then sets the transaction totals and
 * description and moves on to PaymentControl. A static flag, checked under a lock, turns away a
 * second press while one is being handled.
 */
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Services.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ValdaLor.Clients.Controls
{
    public class CommunalGenericControl : UserControl, ICommunalControl, ICustomControl
    {
        private IContainer components = null;
        /// <summary>
        /// Both the lock object and the flag are static, so the duplicate-press guard is shared by
        /// every instance of this control rather than kept per screen.
        /// </summary>
        private static object locker = new object();
        private static bool IsPaymentSend { get; set; }

        public TextBox tGroup;
        private Panel pBottom;
        private Button bCancel;
        private Button bPayment;
        private Panel pHeader;
        private Panel pClient;
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }
        public decimal Amount { get; set; }

        public CommunalGenericControl()
        {
            InitializeComponent();
            // The payment button ends the focus chain; the constructor points the last service
            // control at it.
            LastFocusControl = bPayment;
            // The current transaction must hold a "Products" response item with well-formed XML;
            // XElement.Parse throws otherwise, and each child element becomes one service row.
            string productsXml = UserContext.CurrentTransaction.ResponseItems["Products"];
            int top = 0;
            CommunalServiceControl previousControl = null;
            XElement.Parse(productsXml).Elements().ToList().ForEach(product =>
            {
                var serviceControl = new CommunalServiceControl(product, this);
                // The first product's payable field gets first focus; with no products
                // FirstFocusControl stays null.
                if (FirstFocusControl == null)
                    FirstFocusControl = serviceControl.tPayable;
                if (previousControl != null)
                {
                    // If the previous service has its own last inner focus field, focus goes from
                    // that service to the field and then to this service's payable box; otherwise
                    // it jumps straight to the payable box.
                    if (previousControl.LastChildFocusControl != null)
                    {
                        previousControl.LastChildFocusControl.NextFocusControl = serviceControl.tPayable;
                        previousControl.NextFocusControl = previousControl.LastChildFocusControl;
                    }
                    else
                    previousControl.NextFocusControl = serviceControl.tPayable;
                }
                // Rows are placed by absolute Top: with two services of height 60, they sit at 0
                // and 60, the total control sits at 120, and Height ends up as 120 plus the total
                // control's height.
                serviceControl.Top = top;
                top += serviceControl.Height;
                previousControl = serviceControl;
                pClient.Controls.Add(serviceControl);
            });
            if (previousControl != null)
                previousControl.NextFocusControl = bPayment;
            var totalControl = new CommunalTotalControl();
            totalControl.Top = top;
            top += totalControl.Height;
            pClient.Controls.Add(totalControl);
            // This call comes after the total control is added, so CalcAmount finds it and shows
            // the starting sum.
            CalcAmount();
            Height = top;
        }

        private void bPayment_Click(object sender, EventArgs e)
        {
            // Checking and setting the flag under one lock lets only one press through. A rejected
            // press logs, sets LastMessage and blocks the calling thread for two seconds.
            lock (locker)
            {
                if (IsPaymentSend)
                {
                    Logger.FileWrite("CommunalGenericControl.bPayment_Click Повторне нажимання кнопки Далi");
                    UserContext.LastMessage = "Помилка: Повторне нажимання кнопки Далi";
                    Thread.Sleep(2000);
                    return;
                }
                IsPaymentSend = true;
            }
            try
            {
                // Both product lists are cleared first, so they hold only what this press selects.
                // Unchecked services and amounts of zero or less are left out.
                UserContext.CurrentService.Products.Clear();
                UserContext.CurrentTransaction.Products.Clear();
                var services = pClient.Controls.OfType<CommunalServiceControl>().Where(s => s.checkService.Checked && s.Product.Amount > 0).ToList();
                services.ForEach(service =>
                {
                    var xMeters = XElement.Parse("<Meters/>");
                    // Readings use two decimals and the invariant culture: 123.456 becomes
                    // "123.46" with a dot in any locale. Amount uses the invariant culture with no
                    // fixed format.
                    service.Meters.ForEach(m => xMeters.Add(new XElement("Meter",
                                                        new XElement("OldValue", m.OldValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)),
                                                        new XElement("NewValue", m.NewValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)),
                                                        new XElement("Amount", m.Amount.ToString(System.Globalization.CultureInfo.InvariantCulture)),
                                                        new XElement("Id", m.MeterId),
                                                        new XElement("Name", m.Name),
                                                        new XElement("Unit", m.Unit))));
                    var xPaymentInfo = XElement.Parse("<PaymentInfo/>");
                    xPaymentInfo.Add(xMeters);
                    service.Product.Commission = ServiceHelper.GetCommission(service.Product.ServiceId, service.Product.Amount);
                    // Removing earlier PaymentInfo items first means a repeated press replaces the
                    // meter data instead of piling it up.
                    service.Product.Items.RemoveAll(item => item.Name == "PaymentInfo");
                    service.Product.Items.Add(new Item("", "PaymentInfo", xPaymentInfo.ToString()));
                    service.Product.ProductName = service.ServiceNameGet;
                    UserContext.CurrentService.Products.Add(service.Product);
                    UserContext.CurrentTransaction.Products.Add(service.Product);
                });
                // Amount is the value last set by CalcAmount, and Total adds the commissions to
                // it: 100 plus 2.50 gives 102.50.
                UserContext.CurrentTransaction.Amount = Amount;
                UserContext.CurrentTransaction.Commission = UserContext.CurrentService.Products.Sum(p => p.Commission);
                UserContext.CurrentTransaction.Total = UserContext.CurrentTransaction.Amount + UserContext.CurrentTransaction.Commission;
                UserContext.CurrentOperation = "payment";
                SetAccountInfo();
            }
            finally
            {
                // a failure too lets the next press through
                IsPaymentSend = false;
            }
            // Navigation runs after the finally block, so the flag is already cleared. If the try
            // block throws, navigation is skipped.
            ControlHelper.SetControl<PaymentControl>(this);
        }

        /// <summary>
        /// Опис транзакції з AccountInfo відповіді за шаблоном AccountInfo (uk) послуги
        /// </summary>
        internal static void SetAccountInfo()
        {
            // SingleOrDefault throws if two items share the name. Nothing changes unless both the
            // response AccountInfo and a Ukrainian template exist.
            var accountInfo = UserContext.CurrentTransaction.ResponseItems.SingleOrDefault(i => i.Name == "AccountInfo");
            var lang = UserContext.CurrentService.Properties.SingleOrDefault(i => i.Name == "AccountInfo" && i.Language == "uk");
            if (accountInfo != null && lang != null)
            {
                string tmpAccountInfo = lang.Value;
                // Each child element fills its "{Name}" placeholder, so template "Acc {N}|Due"
                // with <N>12</N> gives "Acc 12|Due", and each "|" then becomes a line break.
                foreach (XElement e1 in XElement.Parse(accountInfo.Value).Elements())
                {
                    tmpAccountInfo = tmpAccountInfo.Replace("{" + e1.Name?.ToString() + "}", e1.Value);
                }
                UserContext.CurrentTransaction.Description = tmpAccountInfo.Replace("|", "\r\n");
                // The response AccountInfo is copied into the request items: added if missing,
                // otherwise overwritten.
                if (UserContext.CurrentTransaction.RequestItems.SingleOrDefault(i => i.Name == "AccountInfo") == null)
                    UserContext.CurrentTransaction.RequestItems.Add(new Item() { Type = "", Name = "AccountInfo", Value = accountInfo.Value });
                else
                    UserContext.CurrentTransaction.RequestItems["AccountInfo"] = accountInfo.Value;
            }
        }

        public void CalcAmount()
        {
            // The sum covers every service control, checked or not. SingleOrDefault returns null
            // before the total control exists, and the update is then skipped.
            Amount = pClient.Controls.OfType<CommunalServiceControl>().Sum(c => c.Product.Amount);
            var totalControl = pClient.Controls.OfType<CommunalTotalControl>().SingleOrDefault();
            if (totalControl != null)
                totalControl.Amount = Amount;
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
        /// Docking follows reverse add order: tGroup, then pBottom, then pHeader claim their edges
        /// before pClient fills the rest. Reordering the Add calls changes the layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.tGroup = new System.Windows.Forms.TextBox();
            this.pBottom = new System.Windows.Forms.Panel();
            this.bCancel = new System.Windows.Forms.Button();
            this.bPayment = new System.Windows.Forms.Button();
            this.pHeader = new System.Windows.Forms.Panel();
            this.pClient = new System.Windows.Forms.Panel();
            this.pBottom.SuspendLayout();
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
            this.bPayment.Text = "Далі";
            this.bPayment.UseVisualStyleBackColor = true;
            this.bPayment.Click += new System.EventHandler(this.bPayment_Click);
            // 
            // pHeader
            // 
            this.pHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pHeader.Location = new System.Drawing.Point(0, 20);
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new System.Drawing.Size(700, 75);
            this.pHeader.TabIndex = 66;
            // 
            // pClient
            // 
            this.pClient.AutoScroll = true;
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 95);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 309);
            this.pClient.TabIndex = 67;
            // 
            // CommunalGenericControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pHeader);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.tGroup);
            this.Name = "CommunalGenericControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pBottom.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
