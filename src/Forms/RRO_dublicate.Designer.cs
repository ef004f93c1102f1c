namespace ValdaLor.Clients.Forms
{
    partial class RRO_dublicate
    {
        private System.ComponentModel.IContainer components = null;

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
            this.label1 = new System.Windows.Forms.Label();
            this.tTransactionId = new System.Windows.Forms.TextBox();
            this.bPrint = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Номер транзакції";
            // 
            // tTransactionId
            // 
            this.tTransactionId.Location = new System.Drawing.Point(120, 12);
            this.tTransactionId.Name = "tTransactionId";
            this.tTransactionId.Size = new System.Drawing.Size(120, 20);
            this.tTransactionId.TabIndex = 1;
            // 
            // bPrint
            // 
            this.bPrint.Location = new System.Drawing.Point(246, 10);
            this.bPrint.Name = "bPrint";
            this.bPrint.Size = new System.Drawing.Size(90, 23);
            this.bPrint.TabIndex = 2;
            this.bPrint.Text = "Друкувати";
            this.bPrint.UseVisualStyleBackColor = true;
            this.bPrint.Click += new System.EventHandler(this.bPrint_Click);
            // 
            // RRO_dublicate
            // 
            this.AcceptButton = this.bPrint;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(348, 45);
            this.Controls.Add(this.bPrint);
            this.Controls.Add(this.tTransactionId);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RRO_dublicate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Дублікат чеку";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tTransactionId;
        private System.Windows.Forms.Button bPrint;
    }
}
