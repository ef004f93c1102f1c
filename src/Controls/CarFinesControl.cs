/*
 * Takes a resolution number, checks it with PaymentManager.CheckPayment and, only when the current
 * transaction in UserContext then reports success, moves on to PaymentControl. An empty number, an
 * exception from the check or a non-success status each show a message box and keep the user on
 * this page. ControlHelper.SetControl stores this page in the new page's Tag, so that page's
 * cancel can return here. The header shows the current service name from UserContext.
 */
using ValdaLor.Clients.Transactions;
using ValdaLor.Services.Common;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Сторінка оплати штрафу: номер постанови перевіряється і йде до сторінки оплати
    /// </summary>
    public class CarFinesControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        /// <summary>
        /// This is a direct child named "tGroup", so ControlHelper.SetControl can find it by name
        /// and copy its text into the next page's header.
        /// </summary>
        public TextBox tGroup;
        private Panel pBottom;
        private Button bCancel;
        private Button bNext;
        private Panel pClient;
        private Label lNumber;
        private TextBox tNumber;
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        public CarFinesControl()
        {
            InitializeComponent();
            FirstFocusControl = tNumber;
            LastFocusControl = bNext;
            // The leading spaces push the service name away from the left edge of the borderless
            // header.
            tGroup.Text = "    " + UserContext.CurrentService.Name;
        }

        private void bNext_Click(object sender, EventArgs e)
        {
            string number = tNumber.Text.Trim();
            // Because the text is trimmed first, input made only of spaces also counts as empty.
            if (number == string.Empty)
            {
                MessageBox.Show("Вкажіть номер постанови", "Штраф", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // The return value is not used, and the outcome is read from
                // UserContext.CurrentTransaction below, so this call has to come first.
                PaymentManager.CheckPayment(number, null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Штраф", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (UserContext.CurrentTransaction.Status != TransactionStatus.Success)
            {
                // UserContext.LastMessage is shown when it is set; otherwise the fixed not-found
                // text is used.
                MessageBox.Show(string.IsNullOrEmpty(UserContext.LastMessage) ? "Штраф не знайдено" : UserContext.LastMessage,
                    "Штраф", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The next page's header gets this header's text only if its own header is still
            // empty.
            ControlHelper.SetControl<PaymentControl>(this);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // Shows the page stored in Tag, or clears the main panel when Tag holds no control.
            ControlHelper.BackFromControl(this);
        }

        private void tNumber_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter only moves focus to Next; it does not press the button.
            if (e.KeyCode == Keys.Return)
                bNext.Focus();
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
            this.bCancel = new System.Windows.Forms.Button();
            this.bNext = new System.Windows.Forms.Button();
            this.pClient = new System.Windows.Forms.Panel();
            this.lNumber = new System.Windows.Forms.Label();
            this.tNumber = new System.Windows.Forms.TextBox();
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
            this.pClient.Controls.Add(this.lNumber);
            this.pClient.Controls.Add(this.tNumber);
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 20);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 384);
            this.pClient.TabIndex = 0;
            // 
            // lNumber
            // 
            this.lNumber.AutoSize = true;
            this.lNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lNumber.Location = new System.Drawing.Point(20, 20);
            this.lNumber.Name = "lNumber";
            this.lNumber.Size = new System.Drawing.Size(140, 16);
            this.lNumber.TabIndex = 0;
            this.lNumber.Text = "Номер постанови";
            // 
            // tNumber
            // 
            this.tNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tNumber.Location = new System.Drawing.Point(20, 40);
            this.tNumber.Name = "tNumber";
            this.tNumber.Size = new System.Drawing.Size(300, 22);
            this.tNumber.TabIndex = 1;
            this.tNumber.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tNumber_KeyUp);
            // 
            // CarFinesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.tGroup);
            this.Name = "CarFinesControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pBottom.ResumeLayout(false);
            this.pClient.ResumeLayout(false);
            this.pClient.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
