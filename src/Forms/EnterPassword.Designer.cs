namespace ValdaLor.Clients.Forms
{
    partial class EnterPassword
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
            this.tPwd = new System.Windows.Forms.TextBox();
            this.bOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tPwd
            // 
            this.tPwd.Location = new System.Drawing.Point(6, 5);
            this.tPwd.Name = "tPwd";
            this.tPwd.PasswordChar = '*';
            this.tPwd.Size = new System.Drawing.Size(283, 20);
            this.tPwd.TabIndex = 0;
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(106, 31);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 1;
            this.bOk.Text = "Ок";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // EnterPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(294, 65);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.tPwd);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EnterPassword";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Введіть пароль для зміни номеру терміналу";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tPwd;
        private System.Windows.Forms.Button bOk;
    }
}
