/*
 * Shows the read-only total for the selected services; the parent can only write it, through
 * Amount.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Підсумок комунального рахунку: загальна сума вибраних послуг
    /// </summary>
    public class CommunalTotalControl : UserControl
    {
        private IContainer components = null;

        private Label lTotal;
        private TextBox tAmount;

        /// <summary>
        /// Written with invariant culture and two decimals, so 1234.5 shows as "1234.50" with a dot
        /// separator whatever the system culture.
        /// </summary>
        public decimal Amount
        {
            set { tAmount.Text = value.ToString("0.00", CultureInfo.InvariantCulture); }
        }

        public CommunalTotalControl()
        {
            InitializeComponent();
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
            this.lTotal = new System.Windows.Forms.Label();
            this.tAmount = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lTotal
            // 
            this.lTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lTotal.Location = new System.Drawing.Point(270, 9);
            this.lTotal.Name = "lTotal";
            this.lTotal.Size = new System.Drawing.Size(200, 18);
            this.lTotal.TabIndex = 0;
            this.lTotal.Text = "Всього до сплати:";
            this.lTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tAmount
            // 
            this.tAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tAmount.Location = new System.Drawing.Point(475, 6);
            this.tAmount.Name = "tAmount";
            this.tAmount.ReadOnly = true;
            this.tAmount.Size = new System.Drawing.Size(80, 22);
            this.tAmount.TabIndex = 1;
            this.tAmount.TabStop = false;
            this.tAmount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // CommunalTotalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tAmount);
            this.Controls.Add(this.lTotal);
            this.Name = "CommunalTotalControl";
            this.Size = new System.Drawing.Size(650, 34);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
