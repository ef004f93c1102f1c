namespace ValdaLor.Clients.Forms
{
    partial class ProxySettingForm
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
            this.cIsProxy = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tUrl = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tPort = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tLogin = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tPassword = new System.Windows.Forms.TextBox();
            this.bOk = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cIsProxy
            // 
            this.cIsProxy.AutoSize = true;
            this.cIsProxy.Location = new System.Drawing.Point(15, 12);
            this.cIsProxy.Name = "cIsProxy";
            this.cIsProxy.Size = new System.Drawing.Size(176, 17);
            this.cIsProxy.TabIndex = 0;
            this.cIsProxy.Text = "Використовувати проксі-сервер";
            this.cIsProxy.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Адреса";
            // 
            // tUrl
            // 
            this.tUrl.Location = new System.Drawing.Point(90, 38);
            this.tUrl.Name = "tUrl";
            this.tUrl.Size = new System.Drawing.Size(230, 20);
            this.tUrl.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Порт";
            // 
            // tPort
            // 
            this.tPort.Location = new System.Drawing.Point(90, 64);
            this.tPort.Name = "tPort";
            this.tPort.Size = new System.Drawing.Size(80, 20);
            this.tPort.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(36, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Логін";
            // 
            // tLogin
            // 
            this.tLogin.Location = new System.Drawing.Point(90, 90);
            this.tLogin.Name = "tLogin";
            this.tLogin.Size = new System.Drawing.Size(230, 20);
            this.tLogin.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 119);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(45, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Пароль";
            // 
            // tPassword
            // 
            this.tPassword.Location = new System.Drawing.Point(90, 116);
            this.tPassword.Name = "tPassword";
            this.tPassword.PasswordChar = '*';
            this.tPassword.Size = new System.Drawing.Size(230, 20);
            this.tPassword.TabIndex = 8;
            // 
            // bOk
            // 
            this.bOk.Location = new System.Drawing.Point(164, 150);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.TabIndex = 9;
            this.bOk.Text = "Зберегти";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(245, 150);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 10;
            this.bCancel.Text = "Скасувати";
            this.bCancel.UseVisualStyleBackColor = true;
            // 
            // ProxySettingForm
            // 
            this.AcceptButton = this.bOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(332, 185);
            this.Controls.Add(this.bCancel);
            this.Controls.Add(this.bOk);
            this.Controls.Add(this.tPassword);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tLogin);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tPort);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tUrl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cIsProxy);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProxySettingForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Проксі сервер";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox cIsProxy;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tUrl;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tLogin;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tPassword;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.Button bCancel;
    }
}
