namespace ValdaLor.Clients.Forms
{
    partial class CollectOperationsForm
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
            this.gOperations = new System.Windows.Forms.DataGridView();
            this.bRefresh = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gOperations)).BeginInit();
            this.SuspendLayout();
            // 
            // gOperations
            // 
            this.gOperations.AllowUserToAddRows = false;
            this.gOperations.AllowUserToDeleteRows = false;
            this.gOperations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gOperations.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gOperations.Location = new System.Drawing.Point(12, 12);
            this.gOperations.Name = "gOperations";
            this.gOperations.ReadOnly = true;
            this.gOperations.RowHeadersVisible = false;
            this.gOperations.Size = new System.Drawing.Size(760, 378);
            this.gOperations.TabIndex = 0;
            // 
            // bRefresh
            // 
            this.bRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bRefresh.Location = new System.Drawing.Point(672, 400);
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(100, 23);
            this.bRefresh.TabIndex = 1;
            this.bRefresh.Text = "Оновити";
            this.bRefresh.UseVisualStyleBackColor = true;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // CollectOperationsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 435);
            this.Controls.Add(this.bRefresh);
            this.Controls.Add(this.gOperations);
            this.Name = "CollectOperationsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Платежі за сесію";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.CollectOperationsForm_FormClosed);
            this.Load += new System.EventHandler(this.CollectOperationsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gOperations)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView gOperations;
        private System.Windows.Forms.Button bRefresh;
    }
}
