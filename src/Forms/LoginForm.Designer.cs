namespace ValdaLor.Clients.Forms
{
    partial class LoginForm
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
            this.tLogin = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tPassword = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tTerminal = new System.Windows.Forms.TextBox();
            this.bChangeTerminal = new System.Windows.Forms.Button();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Логін";
            // 
            // tLogin
            // 
            this.tLogin.Location = new System.Drawing.Point(121, 12);
            this.tLogin.Name = "tLogin";
            this.tLogin.Size = new System.Drawing.Size(209, 20);
            this.tLogin.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Пароль";
            // 
            // tPassword
            // 
            this.tPassword.Location = new System.Drawing.Point(121, 38);
            this.tPassword.Name = "tPassword";
            this.tPassword.PasswordChar = '*';
            this.tPassword.Size = new System.Drawing.Size(209, 20);
            this.tPassword.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(96, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Номер терміналу";
            // 
            // tTerminal
            // 
            this.tTerminal.Location = new System.Drawing.Point(121, 64);
            this.tTerminal.Name = "tTerminal";
            this.tTerminal.Size = new System.Drawing.Size(128, 20);
            this.tTerminal.TabIndex = 5;
            // 
            // bChangeTerminal
            // 
            this.bChangeTerminal.Location = new System.Drawing.Point(255, 62);
            this.bChangeTerminal.Name = "bChangeTerminal";
            this.bChangeTerminal.Size = new System.Drawing.Size(75, 23);
            this.bChangeTerminal.TabIndex = 6;
            this.bChangeTerminal.Text = "Змінити";
            this.bChangeTerminal.UseVisualStyleBackColor = true;
            this.bChangeTerminal.Click += new System.EventHandler(this.bChangeTerminal_Click);
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(174, 100);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 7;
            this.bOk.Text = "Увійти";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(255, 100);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 8;
            this.bCancel.Text = "Скасувати";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // LoginForm
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(342, 135);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.bChangeTerminal);
            this.Controls.Add(this.tTerminal);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tPassword);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tLogin);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoginForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Вхід до системи";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tLogin;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tPassword;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tTerminal;
        private System.Windows.Forms.Button bChangeTerminal;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
    }
}
