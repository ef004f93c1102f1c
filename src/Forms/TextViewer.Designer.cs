namespace ValdaLor.Clients.Forms
{
    partial class TextViewer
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
            this.tText = new System.Windows.Forms.TextBox();
            this.tText2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tText
            // 
            this.tText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tText.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tText.Location = new System.Drawing.Point(12, 12);
            this.tText.Multiline = true;
            this.tText.Name = "tText";
            this.tText.ReadOnly = true;
            this.tText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tText.Size = new System.Drawing.Size(460, 380);
            this.tText.TabIndex = 0;
            this.tText.WordWrap = false;
            // 
            // tText2
            // 
            this.tText2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tText2.Font = new System.Drawing.Font("Courier New", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tText2.Location = new System.Drawing.Point(12, 398);
            this.tText2.Multiline = true;
            this.tText2.Name = "tText2";
            this.tText2.ReadOnly = true;
            this.tText2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tText2.Size = new System.Drawing.Size(460, 90);
            this.tText2.TabIndex = 1;
            this.tText2.WordWrap = false;
            // 
            // TextViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 500);
            this.Controls.Add(this.tText2);
            this.Controls.Add(this.tText);
            this.Name = "TextViewer";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Звіт POS терміналу";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TextBox tText;
        private System.Windows.Forms.TextBox tText2;
    }
}
