namespace ValdaLor.Clients.Forms
{
    partial class SearchForm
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
            this.dtFrom = new System.Windows.Forms.DateTimePicker();
            this.label2 = new System.Windows.Forms.Label();
            this.dtTo = new System.Windows.Forms.DateTimePicker();
            this.cKey = new System.Windows.Forms.ComboBox();
            this.tValue = new System.Windows.Forms.TextBox();
            this.bSearch = new System.Windows.Forms.Button();
            this.gOperations = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.gOperations)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Період з";
            // 
            // dtFrom
            // 
            this.dtFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtFrom.Location = new System.Drawing.Point(70, 12);
            this.dtFrom.Name = "dtFrom";
            this.dtFrom.Size = new System.Drawing.Size(110, 20);
            this.dtFrom.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(186, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(19, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "по";
            // 
            // dtTo
            // 
            this.dtTo.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtTo.Location = new System.Drawing.Point(211, 12);
            this.dtTo.Name = "dtTo";
            this.dtTo.Size = new System.Drawing.Size(110, 20);
            this.dtTo.TabIndex = 3;
            // 
            // cKey
            // 
            this.cKey.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cKey.FormattingEnabled = true;
            this.cKey.Items.AddRange(new object[] {
            "Номер рахунку",
            "Номер транзакції"});
            this.cKey.Location = new System.Drawing.Point(335, 12);
            this.cKey.Name = "cKey";
            this.cKey.Size = new System.Drawing.Size(140, 21);
            this.cKey.TabIndex = 4;
            // 
            // tValue
            // 
            this.tValue.Location = new System.Drawing.Point(481, 12);
            this.tValue.Name = "tValue";
            this.tValue.Size = new System.Drawing.Size(185, 20);
            this.tValue.TabIndex = 5;
            // 
            // bSearch
            // 
            this.bSearch.Location = new System.Drawing.Point(672, 10);
            this.bSearch.Name = "bSearch";
            this.bSearch.Size = new System.Drawing.Size(100, 23);
            this.bSearch.TabIndex = 6;
            this.bSearch.Text = "Пошук";
            this.bSearch.UseVisualStyleBackColor = true;
            this.bSearch.Click += new System.EventHandler(this.bSearch_Click);
            // 
            // gOperations
            // 
            this.gOperations.AllowUserToAddRows = false;
            this.gOperations.AllowUserToDeleteRows = false;
            this.gOperations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gOperations.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gOperations.Location = new System.Drawing.Point(12, 41);
            this.gOperations.Name = "gOperations";
            this.gOperations.ReadOnly = true;
            this.gOperations.RowHeadersVisible = false;
            this.gOperations.Size = new System.Drawing.Size(760, 382);
            this.gOperations.TabIndex = 7;
            // 
            // SearchForm
            // 
            this.AcceptButton = this.bSearch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 435);
            this.Controls.Add(this.gOperations);
            this.Controls.Add(this.bSearch);
            this.Controls.Add(this.tValue);
            this.Controls.Add(this.cKey);
            this.Controls.Add(this.dtTo);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.dtFrom);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Name = "SearchForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Пошук платежів";
            ((System.ComponentModel.ISupportInitialize)(this.gOperations)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dtFrom;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.DateTimePicker dtTo;
        private System.Windows.Forms.ComboBox cKey;
        private System.Windows.Forms.TextBox tValue;
        private System.Windows.Forms.Button bSearch;
        private System.Windows.Forms.DataGridView gOperations;
    }
}
