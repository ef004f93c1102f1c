namespace ValdaLor.Clients.Forms
{
    partial class ManualPayment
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
            this.button1 = new System.Windows.Forms.Button();
            this.cCard = new System.Windows.Forms.CheckBox();
            this.tPriteniaNumber = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tRrn = new System.Windows.Forms.TextBox();
            this.tPan = new System.Windows.Forms.TextBox();
            this.tPass = new System.Windows.Forms.TextBox();
            this.cManualCard = new System.Windows.Forms.CheckBox();
            this.tMerch = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(218, 129);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "Pay";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // cCard
            // 
            this.cCard.AutoSize = true;
            this.cCard.Location = new System.Drawing.Point(90, 35);
            this.cCard.Name = "cCard";
            this.cCard.Size = new System.Drawing.Size(58, 17);
            this.cCard.TabIndex = 1;
            this.cCard.Text = "Is card";
            this.cCard.UseVisualStyleBackColor = true;
            this.cCard.CheckedChanged += new System.EventHandler(this.cCard_CheckedChanged);
            // 
            // tPriteniaNumber
            // 
            this.tPriteniaNumber.Location = new System.Drawing.Point(90, 9);
            this.tPriteniaNumber.Name = "tPriteniaNumber";
            this.tPriteniaNumber.Size = new System.Drawing.Size(203, 20);
            this.tPriteniaNumber.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "PRITENIA ID";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(49, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(31, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "RRN";
            this.label2.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(49, 108);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(29, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "PAN";
            this.label3.Visible = false;
            // 
            // tRrn
            // 
            this.tRrn.Location = new System.Drawing.Point(90, 80);
            this.tRrn.Name = "tRrn";
            this.tRrn.Size = new System.Drawing.Size(100, 20);
            this.tRrn.TabIndex = 6;
            this.tRrn.Visible = false;
            // 
            // tPan
            // 
            this.tPan.Location = new System.Drawing.Point(90, 105);
            this.tPan.Name = "tPan";
            this.tPan.Size = new System.Drawing.Size(100, 20);
            this.tPan.TabIndex = 6;
            this.tPan.Visible = false;
            // 
            // tPass
            // 
            this.tPass.Location = new System.Drawing.Point(218, 106);
            this.tPass.Name = "tPass";
            this.tPass.PasswordChar = '*';
            this.tPass.Size = new System.Drawing.Size(75, 20);
            this.tPass.TabIndex = 7;
            this.tPass.UseSystemPasswordChar = true;
            // 
            // cManualCard
            // 
            this.cManualCard.AutoSize = true;
            this.cManualCard.Location = new System.Drawing.Point(90, 57);
            this.cManualCard.Name = "cManualCard";
            this.cManualCard.Size = new System.Drawing.Size(85, 17);
            this.cManualCard.TabIndex = 8;
            this.cManualCard.Text = "Manual card";
            this.cManualCard.UseVisualStyleBackColor = true;
            this.cManualCard.Visible = false;
            this.cManualCard.CheckedChanged += new System.EventHandler(this.cManualCard_CheckedChanged);
            // 
            // tMerch
            // 
            this.tMerch.Location = new System.Drawing.Point(121, 132);
            this.tMerch.Name = "tMerch";
            this.tMerch.Size = new System.Drawing.Size(69, 20);
            this.tMerch.TabIndex = 9;
            this.tMerch.Text = "1";
            this.tMerch.Visible = false;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(49, 135);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(66, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Merchant ID";
            this.label4.Visible = false;
            // 
            // ManualPayment
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(311, 164);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tMerch);
            this.Controls.Add(this.cManualCard);
            this.Controls.Add(this.tPass);
            this.Controls.Add(this.tPan);
            this.Controls.Add(this.tRrn);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tPriteniaNumber);
            this.Controls.Add(this.cCard);
            this.Controls.Add(this.button1);
            this.Name = "ManualPayment";
            this.Text = "ManualPayment";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox cCard;
        private System.Windows.Forms.TextBox tPriteniaNumber;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tRrn;
        private System.Windows.Forms.TextBox tPan;
        private System.Windows.Forms.TextBox tPass;
        private System.Windows.Forms.CheckBox cManualCard;
        private System.Windows.Forms.TextBox tMerch;
        private System.Windows.Forms.Label label4;
    }
}
