/*
 * Shows a single order-number field. On Next, the trimmed number is wrapped in an OrderCollection
 * as a one-element array, together with the TCP server's client token, and passed to
 * MainForm.Instance.ProcessOrder. This page does no processing of its own.
 */
using ValdaLor.Clients.TCPServer;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Сторінка оплати замовлення інтернет-магазину (послуга 9677): номер замовлення йде тим самим шляхом,
    /// що й замовлення від клієнта WebSocket - MainForm.ProcessOrder готує його і кладе в кошик
    /// </summary>
    public class PromGenericControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        public TextBox tGroup;
        private Panel pBottom;
        private Button bNext;
        private Panel pClient;
        private Label lOrder;
        private TextBox tOrder;
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        public PromGenericControl(TreeNode node)
        {
            InitializeComponent();
            // Focus starts in the order field and ends on Next.
            FirstFocusControl = tOrder;
            LastFocusControl = bNext;
        }

        private void bNext_Click(object sender, EventArgs e)
        {
            string order = tOrder.Text.Trim();
            // An empty or blank number is rejected before anything reaches ProcessOrder.
            if (order == string.Empty)
            {
                MessageBox.Show("Вкажіть номер замовлення", "Замовлення", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The token is the string form of the current TCP server clientToken, read at the
            // moment of the click.
            MainForm.Instance.ProcessOrder(new OrderCollection
            {
                Orders = new string[] { order },
                Token = UserContext.tcpServer.clientToken.ToString()
            });
        }

        /// <summary>
        /// Enter only moves focus to Next. The order is sent when the button itself is pressed.
        /// </summary>
        private void tOrder_KeyUp(object sender, KeyEventArgs e)
        {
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
            this.bNext = new System.Windows.Forms.Button();
            this.pClient = new System.Windows.Forms.Panel();
            this.lOrder = new System.Windows.Forms.Label();
            this.tOrder = new System.Windows.Forms.TextBox();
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
            this.pBottom.Controls.Add(this.bNext);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 404);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(700, 72);
            this.pBottom.TabIndex = 65;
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
            this.pClient.Controls.Add(this.lOrder);
            this.pClient.Controls.Add(this.tOrder);
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 20);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 384);
            this.pClient.TabIndex = 0;
            // 
            // lOrder
            // 
            this.lOrder.AutoSize = true;
            this.lOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lOrder.Location = new System.Drawing.Point(20, 20);
            this.lOrder.Name = "lOrder";
            this.lOrder.Size = new System.Drawing.Size(140, 16);
            this.lOrder.TabIndex = 0;
            this.lOrder.Text = "Номер замовлення";
            // 
            // tOrder
            // 
            this.tOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tOrder.Location = new System.Drawing.Point(20, 40);
            this.tOrder.Name = "tOrder";
            this.tOrder.Size = new System.Drawing.Size(300, 22);
            this.tOrder.TabIndex = 1;
            this.tOrder.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tOrder_KeyUp);
            // 
            // PromGenericControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.tGroup);
            this.Name = "PromGenericControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pBottom.ResumeLayout(false);
            this.pClient.ResumeLayout(false);
            this.pClient.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
