namespace ValdaLor.Clients.Forms
{
    partial class ReadBalance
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
            this.lCash = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lIncome = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lOutgoing = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lPayments = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lVoid = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "В касі, грн:";
            // 
            // lCash
            // 
            this.lCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lCash.Location = new System.Drawing.Point(140, 12);
            this.lCash.Name = "lCash";
            this.lCash.Size = new System.Drawing.Size(100, 13);
            this.lCash.TabIndex = 1;
            this.lCash.Text = "0.00";
            this.lCash.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Внесено:";
            // 
            // lIncome
            // 
            this.lIncome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lIncome.Location = new System.Drawing.Point(140, 36);
            this.lIncome.Name = "lIncome";
            this.lIncome.Size = new System.Drawing.Size(100, 13);
            this.lIncome.TabIndex = 3;
            this.lIncome.Text = "0.00";
            this.lIncome.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(110, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Вилучено:";
            // 
            // lOutgoing
            // 
            this.lOutgoing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lOutgoing.Location = new System.Drawing.Point(140, 60);
            this.lOutgoing.Name = "lOutgoing";
            this.lOutgoing.Size = new System.Drawing.Size(100, 13);
            this.lOutgoing.TabIndex = 5;
            this.lOutgoing.Text = "0.00";
            this.lOutgoing.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(110, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Прийнято платежів:";
            // 
            // lPayments
            // 
            this.lPayments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lPayments.Location = new System.Drawing.Point(140, 84);
            this.lPayments.Name = "lPayments";
            this.lPayments.Size = new System.Drawing.Size(100, 13);
            this.lPayments.TabIndex = 7;
            this.lPayments.Text = "0.00";
            this.lPayments.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 108);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(110, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Повернено:";
            // 
            // lVoid
            // 
            this.lVoid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lVoid.Location = new System.Drawing.Point(140, 108);
            this.lVoid.Name = "lVoid";
            this.lVoid.Size = new System.Drawing.Size(100, 13);
            this.lVoid.TabIndex = 9;
            this.lVoid.Text = "0.00";
            this.lVoid.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ReadBalance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(262, 130);
            this.Controls.Add(this.lVoid);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lPayments);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lOutgoing);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lIncome);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lCash);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReadBalance";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Деталі каси";
            this.Load += new System.EventHandler(this.ReadBalance_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lCash;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lIncome;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lOutgoing;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lPayments;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lVoid;
    }
}
