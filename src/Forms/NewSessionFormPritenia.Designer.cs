namespace ValdaLor.Clients.Forms
{
    partial class NewSessionFormPritenia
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
            this.lSession = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lCash = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tIncoming = new System.Windows.Forms.TextBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(88, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Поточна сесія:";
            // 
            // lSession
            // 
            this.lSession.AutoSize = true;
            this.lSession.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lSession.Location = new System.Drawing.Point(160, 15);
            this.lSession.Name = "lSession";
            this.lSession.Size = new System.Drawing.Size(14, 13);
            this.lSession.TabIndex = 1;
            this.lSession.Text = "0";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(47, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "В касі:";
            // 
            // lCash
            // 
            this.lCash.AutoSize = true;
            this.lCash.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lCash.Location = new System.Drawing.Point(160, 38);
            this.lCash.Name = "lCash";
            this.lCash.Size = new System.Drawing.Size(14, 13);
            this.lCash.TabIndex = 3;
            this.lCash.Text = "0";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 64);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Залишок на початок сесії:";
            // 
            // tIncoming
            // 
            this.tIncoming.Location = new System.Drawing.Point(163, 61);
            this.tIncoming.Name = "tIncoming";
            this.tIncoming.Size = new System.Drawing.Size(100, 20);
            this.tIncoming.TabIndex = 5;
            this.tIncoming.Text = "0";
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(107, 97);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 6;
            this.bOk.Text = "Відкрити";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(188, 97);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 7;
            this.bCancel.Text = "Скасувати";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // NewSessionFormPritenia
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(277, 132);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.tIncoming);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lCash);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lSession);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewSessionFormPritenia";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Створити нову сесію";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lSession;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lCash;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tIncoming;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
    }
}
