/*
 * Builds one service row from a Product XML element: a checkbox with the service name, an account
 * label, and a payable box that starts at the debt rounded to two places. Below the row it stacks
 * one CommunalCounterControl per Meter element and grows its own height to fit them. Each leaf
 * element of the product is also copied into Product.Items. Amounts flow upward through the row.
 * CalcAmount writes debt plus the meter amounts into tPayable. Its TextChanged handler then copies
 * that value into Product.Amount, or zero when the service is unchecked, and asks the parent
 * CommunalGenericControl to recalculate its total.
 */
using ValdaLor.Services.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Послуга з комунального рахунку (елемент Product): назва з позначкою, сума до сплати (від боргу) і лічильники
    /// </summary>
    public class CommunalServiceControl : UserControl, ICommunalControl
    {
        private IContainer components = null;

        public CheckBox checkService;
        public TextBox tPayable;
        private Label lAccount;
        public Control NextFocusControl { get; set; }
        public CommunalCounterControl LastChildFocusControl { get; private set; }

        /// <summary>
        /// Лічильники послуги; кожен CommunalCounterControl додає сюди свій
        /// </summary>
        public List<Meter> Meters { get; private set; }

        public Product Product { get; private set; }

        public string ServiceNameGet { get; private set; }

        /// <summary>
        /// The debt stays fixed after construction and is the base to which CalcAmount adds the
        /// meter amounts.
        /// </summary>
        private decimal Debt { get; set; }

        private CommunalGenericControl ParentControl { get; set; }

        public CommunalServiceControl(XElement product, CommunalGenericControl parentControl)
        {
            InitializeComponent();

            // ParentControl and Product must be set before tPayable.Text is assigned below,
            // because that assignment fires tPayable_TextChanged, which reads both.
            ParentControl = parentControl;
            Meters = new List<Meter>();
            ServiceNameGet = Helper.GetElementValue(product, "Name");
            // Math.Round on a decimal rounds halves to even by default, so a debt of 10.125
            // becomes 10.12.
            Debt = Math.Round(Utilities.ParseDecimal((string)product.Element("Debt"), false), 2);

            Product = new Product
            {
                ServiceId = int.Parse((string)product.Element("ServiceId")),
                Account = (string)product.Element("Account"),
                Amount = Debt,
                ProductName = ServiceNameGet
            };
            // Each child element without children of its own becomes an Item, keyed by its local
            // name. Distinct makes a repeated name produce only one Item. A Meters element that
            // holds meters has children, so it is skipped.
            product.Elements().Where(e => !e.HasElements).Select(e => e.Name.LocalName).Distinct().ToList()
                .ForEach(name => Product.Items.Add(new Item(string.Empty, name, Helper.GetElementValue(product, name))));

            checkService.Text = ServiceNameGet;
            lAccount.Text = "Рахунок: " + Product.Account;
            tPayable.Text = Debt.ToString("0.00", CultureInfo.InvariantCulture);

            // tPayable spans y 3 to 25, so the first counter starts at 29. With no meters the row
            // height is 35; with two counters of height h it is 35 + 2h.
            int top = tPayable.Bottom + 4;
            CommunalCounterControl previousCounter = null;
            var xMeters = product.Element("Meters");
            if (xMeters != null)
                xMeters.Elements("Meter").ToList().ForEach(meter =>
                {
                    var counter = new CommunalCounterControl(meter, this);
                    // Each counter's NextFocusControl is pointed at the next counter's tCurrent,
                    // which chains Enter through the meters. The last counter's NextFocusControl
                    // is not set here.
                    if (previousCounter != null)
                        previousCounter.NextFocusControl = counter.tCurrent;
                    counter.Top = top;
                    top += counter.Height;
                    previousCounter = counter;
                    Controls.Add(counter);
                });
            // This stays null when the product has no Meter elements.
            LastChildFocusControl = previousCounter;
            Height = top + 6;
        }

        /// <summary>
        /// Сума послуги: борг плюс нараховане за лічильниками
        /// </summary>
        public void CalcAmount()
        {
            // Setting the text fires tPayable_TextChanged, which updates Product.Amount and the
            // parent total.
            tPayable.Text = (Debt + Meters.Sum(m => m.Amount)).ToString("0.00", CultureInfo.InvariantCulture);
        }

        private void tPayable_TextChanged(object sender, EventArgs e)
        {
            // Unchecking keeps the text but counts the product as zero. When checked, the text is
            // parsed again and rounded: "12.345" gives 12.34.
            Product.Amount = checkService.Checked ? Math.Round(Utilities.ParseDecimal(tPayable.Text, false), 2) : 0;
            ParentControl.CalcAmount();
        }

        private void checkService_CheckedChanged(object sender, EventArgs e)
        {
            tPayable.Enabled = checkService.Checked;
            // Calling the text handler directly makes a checkbox toggle update Product.Amount and
            // the total even though the text has not changed.
            tPayable_TextChanged(sender, e);
        }

        private void tPayable_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && NextFocusControl != null)
                NextFocusControl.Focus();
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
            this.checkService = new System.Windows.Forms.CheckBox();
            this.lAccount = new System.Windows.Forms.Label();
            this.tPayable = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // checkService
            // 
            this.checkService.Checked = true;
            this.checkService.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkService.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.checkService.Location = new System.Drawing.Point(3, 3);
            this.checkService.Name = "checkService";
            this.checkService.Size = new System.Drawing.Size(260, 22);
            this.checkService.TabIndex = 0;
            this.checkService.UseVisualStyleBackColor = true;
            this.checkService.CheckedChanged += new System.EventHandler(this.checkService_CheckedChanged);
            // 
            // lAccount
            // 
            this.lAccount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lAccount.Location = new System.Drawing.Point(270, 6);
            this.lAccount.Name = "lAccount";
            this.lAccount.Size = new System.Drawing.Size(200, 18);
            this.lAccount.TabIndex = 2;
            // 
            // tPayable
            // 
            this.tPayable.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tPayable.Location = new System.Drawing.Point(475, 3);
            this.tPayable.Name = "tPayable";
            this.tPayable.Size = new System.Drawing.Size(80, 22);
            this.tPayable.TabIndex = 1;
            this.tPayable.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tPayable.TextChanged += new System.EventHandler(this.tPayable_TextChanged);
            this.tPayable.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tPayable_KeyUp);
            // 
            // CommunalServiceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tPayable);
            this.Controls.Add(this.lAccount);
            this.Controls.Add(this.checkService);
            this.Name = "CommunalServiceControl";
            this.Size = new System.Drawing.Size(650, 30);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
