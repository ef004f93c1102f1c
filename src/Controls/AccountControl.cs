using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Поле реквізиту послуги: заголовок, поле вводу, підказка і маска
    /// </summary>
    public class AccountControl : UserControl
    {
        private IContainer components = null;

        private Label lHeading;
        public TextBox tField;
        private Label lHint;

        /// <summary>
        /// Опис поля з меню (назва, мінімальна довжина)
        /// </summary>
        public Field Field { get; private set; }

        public AccountControl(Field field)
        {
            InitializeComponent();

            Field = field;
            lHeading.Text = field.Heading;
            if (field.Max > 0)
                tField.MaxLength = field.Max;
            lHint.Text = field.Hint;
            if (!string.IsNullOrEmpty(field.Mask))
                lHint.Text += (string.IsNullOrEmpty(lHint.Text) ? "" : "\r\n") + "Формат: " + field.Mask;
        }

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
            this.lHeading = new System.Windows.Forms.Label();
            this.tField = new System.Windows.Forms.TextBox();
            this.lHint = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lHeading
            // 
            this.lHeading.AutoSize = true;
            this.lHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lHeading.Location = new System.Drawing.Point(20, 6);
            this.lHeading.Name = "lHeading";
            this.lHeading.Size = new System.Drawing.Size(0, 16);
            this.lHeading.TabIndex = 0;
            // 
            // tField
            // 
            this.tField.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tField.Location = new System.Drawing.Point(20, 26);
            this.tField.Name = "tField";
            this.tField.Size = new System.Drawing.Size(300, 22);
            this.tField.TabIndex = 1;
            // 
            // lHint
            // 
            this.lHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lHint.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lHint.Location = new System.Drawing.Point(330, 26);
            this.lHint.Name = "lHint";
            this.lHint.Size = new System.Drawing.Size(350, 40);
            this.lHint.TabIndex = 2;
            // 
            // AccountControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lHint);
            this.Controls.Add(this.tField);
            this.Controls.Add(this.lHeading);
            this.Name = "AccountControl";
            this.Size = new System.Drawing.Size(700, 70);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
