namespace ValdaLor.Clients.Forms
{
    partial class CollectReportForm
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
            this.lOperator = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lPeriod = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.lIncoming = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lOutgoing = new System.Windows.Forms.Label();
            this.gItems = new System.Windows.Forms.DataGridView();
            this.cService = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAmount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAmountOriginal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cDebt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAmountTotal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bPrevious = new System.Windows.Forms.Button();
            this.bNext = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gItems)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Сесія:";
            // 
            // lSession
            // 
            this.lSession.AutoSize = true;
            this.lSession.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lSession.Location = new System.Drawing.Point(140, 12);
            this.lSession.Name = "lSession";
            this.lSession.Size = new System.Drawing.Size(0, 13);
            this.lSession.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(57, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Оператор:";
            // 
            // lOperator
            // 
            this.lOperator.AutoSize = true;
            this.lOperator.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lOperator.Location = new System.Drawing.Point(140, 32);
            this.lOperator.Name = "lOperator";
            this.lOperator.Size = new System.Drawing.Size(0, 13);
            this.lOperator.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 52);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(48, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Період:";
            // 
            // lPeriod
            // 
            this.lPeriod.AutoSize = true;
            this.lPeriod.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lPeriod.Location = new System.Drawing.Point(140, 52);
            this.lPeriod.Name = "lPeriod";
            this.lPeriod.Size = new System.Drawing.Size(0, 13);
            this.lPeriod.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(118, 13);
            this.label4.TabIndex = 6;
            this.label4.Text = "Залишок на початок:";
            // 
            // lIncoming
            // 
            this.lIncoming.AutoSize = true;
            this.lIncoming.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lIncoming.Location = new System.Drawing.Point(140, 72);
            this.lIncoming.Name = "lIncoming";
            this.lIncoming.Size = new System.Drawing.Size(0, 13);
            this.lIncoming.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 92);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(109, 13);
            this.label5.TabIndex = 8;
            this.label5.Text = "Залишок на кінець:";
            // 
            // lOutgoing
            // 
            this.lOutgoing.AutoSize = true;
            this.lOutgoing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lOutgoing.Location = new System.Drawing.Point(140, 92);
            this.lOutgoing.Name = "lOutgoing";
            this.lOutgoing.Size = new System.Drawing.Size(0, 13);
            this.lOutgoing.TabIndex = 9;
            // 
            // gItems
            // 
            this.gItems.AllowUserToAddRows = false;
            this.gItems.AllowUserToDeleteRows = false;
            this.gItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gItems.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.gItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cService,
            this.cCount,
            this.cAmount,
            this.cAmountOriginal,
            this.cDebt,
            this.cAmountTotal});
            this.gItems.Location = new System.Drawing.Point(12, 115);
            this.gItems.Name = "gItems";
            this.gItems.ReadOnly = true;
            this.gItems.RowHeadersVisible = false;
            this.gItems.Size = new System.Drawing.Size(660, 250);
            this.gItems.TabIndex = 10;
            // 
            // cService
            // 
            this.cService.FillWeight = 250F;
            this.cService.HeaderText = "Послуга";
            this.cService.Name = "cService";
            this.cService.ReadOnly = true;
            // 
            // cCount
            // 
            this.cCount.HeaderText = "Кількість";
            this.cCount.Name = "cCount";
            this.cCount.ReadOnly = true;
            // 
            // cAmount
            // 
            this.cAmount.HeaderText = "Сума";
            this.cAmount.Name = "cAmount";
            this.cAmount.ReadOnly = true;
            // 
            // cAmountOriginal
            // 
            this.cAmountOriginal.HeaderText = "Початкова сума";
            this.cAmountOriginal.Name = "cAmountOriginal";
            this.cAmountOriginal.ReadOnly = true;
            // 
            // cDebt
            // 
            this.cDebt.HeaderText = "Борг";
            this.cDebt.Name = "cDebt";
            this.cDebt.ReadOnly = true;
            // 
            // cAmountTotal
            // 
            this.cAmountTotal.HeaderText = "Всього";
            this.cAmountTotal.Name = "cAmountTotal";
            this.cAmountTotal.ReadOnly = true;
            // 
            // bPrevious
            // 
            this.bPrevious.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bPrevious.Enabled = false;
            this.bPrevious.Location = new System.Drawing.Point(12, 376);
            this.bPrevious.Name = "bPrevious";
            this.bPrevious.Size = new System.Drawing.Size(130, 23);
            this.bPrevious.TabIndex = 11;
            this.bPrevious.Text = "<< Попередня сесія";
            this.bPrevious.UseVisualStyleBackColor = true;
            this.bPrevious.Click += new System.EventHandler(this.bPrevious_Click);
            // 
            // bNext
            // 
            this.bNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bNext.Enabled = false;
            this.bNext.Location = new System.Drawing.Point(542, 376);
            this.bNext.Name = "bNext";
            this.bNext.Size = new System.Drawing.Size(130, 23);
            this.bNext.TabIndex = 12;
            this.bNext.Text = "Наступна сесія >>";
            this.bNext.UseVisualStyleBackColor = true;
            this.bNext.Click += new System.EventHandler(this.bNext_Click);
            // 
            // CollectReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 411);
            this.Controls.Add(this.bNext);
            this.Controls.Add(this.bPrevious);
            this.Controls.Add(this.gItems);
            this.Controls.Add(this.lOutgoing);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lIncoming);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.lPeriod);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lOperator);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lSession);
            this.Controls.Add(this.label1);
            this.MinimizeBox = false;
            this.Name = "CollectReportForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Звіт по сесії";
            this.Load += new System.EventHandler(this.CollectReportForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gItems)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lSession;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lOperator;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lPeriod;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label lIncoming;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lOutgoing;
        private System.Windows.Forms.DataGridView gItems;
        private System.Windows.Forms.DataGridViewTextBoxColumn cService;
        private System.Windows.Forms.DataGridViewTextBoxColumn cCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAmountOriginal;
        private System.Windows.Forms.DataGridViewTextBoxColumn cDebt;
        private System.Windows.Forms.DataGridViewTextBoxColumn cAmountTotal;
        private System.Windows.Forms.Button bPrevious;
        private System.Windows.Forms.Button bNext;
    }
}
