namespace ValdaLor.Clients.Forms
{
    partial class CancelPaymentsForm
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
            this.bFind = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lAmount = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lCommission = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lTotal = new System.Windows.Forms.Label();
            this.bCancelPayment = new System.Windows.Forms.Button();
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
            this.tTransactionId.Size = new System.Drawing.Size(100, 20);
            this.tTransactionId.TabIndex = 1;
            // 
            // bFind
            // 
            this.bFind.Location = new System.Drawing.Point(226, 10);
            this.bFind.Name = "bFind";
            this.bFind.Size = new System.Drawing.Size(75, 23);
            this.bFind.TabIndex = 2;
            this.bFind.Text = "Знайти";
            this.bFind.UseVisualStyleBackColor = true;
            this.bFind.Click += new System.EventHandler(this.bFind_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(50, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Сума:";
            // 
            // lAmount
            // 
            this.lAmount.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lAmount.Location = new System.Drawing.Point(120, 48);
            this.lAmount.Name = "lAmount";
            this.lAmount.Size = new System.Drawing.Size(100, 13);
            this.lAmount.TabIndex = 4;
            this.lAmount.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Комісія:";
            // 
            // lCommission
            // 
            this.lCommission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lCommission.Location = new System.Drawing.Point(120, 70);
            this.lCommission.Name = "lCommission";
            this.lCommission.Size = new System.Drawing.Size(100, 13);
            this.lCommission.TabIndex = 6;
            this.lCommission.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(50, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Всього:";
            // 
            // lTotal
            // 
            this.lTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lTotal.Location = new System.Drawing.Point(120, 92);
            this.lTotal.Name = "lTotal";
            this.lTotal.Size = new System.Drawing.Size(100, 13);
            this.lTotal.TabIndex = 8;
            this.lTotal.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // bCancelPayment
            // 
            this.bCancelPayment.Enabled = false;
            this.bCancelPayment.Location = new System.Drawing.Point(171, 120);
            this.bCancelPayment.Name = "bCancelPayment";
            this.bCancelPayment.Size = new System.Drawing.Size(130, 23);
            this.bCancelPayment.TabIndex = 9;
            this.bCancelPayment.Text = "Скасувати платіж";
            this.bCancelPayment.UseVisualStyleBackColor = true;
            this.bCancelPayment.Click += new System.EventHandler(this.bCancelPayment_Click);
            // 
            // CancelPaymentsForm
            // 
            this.AcceptButton = this.bFind;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 155);
            this.Controls.Add(this.bCancelPayment);
            this.Controls.Add(this.lTotal);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lCommission);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lAmount);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bFind);
            this.Controls.Add(this.tTransactionId);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CancelPaymentsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Скасування платежу";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tTransactionId;
        private System.Windows.Forms.Button bFind;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lAmount;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lCommission;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lTotal;
        private System.Windows.Forms.Button bCancelPayment;
    }
}
