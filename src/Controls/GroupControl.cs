/*
 * A page with a header, a caption and a hint and no behaviour of its own. Callers fill the public
 * labels and header, and nothing here sets the focus properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Сторінка категорії меню (або шаблону без власної сторінки): заголовок і підказка
    /// </summary>
    public class GroupControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        /// <summary>
        /// It is public and named "tGroup" as a direct child, so callers can set it and
        /// ControlHelper.SetControl can copy its text into a following page.
        /// </summary>
        public TextBox tGroup;
        public Label lCaption;
        public Label lHint;
        /// <summary>
        /// AutoScroll lets a long hint scroll inside the area below the header.
        /// </summary>
        private Panel pClient;
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        public GroupControl()
        {
            InitializeComponent();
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
            this.tGroup = new System.Windows.Forms.TextBox();
            this.pClient = new System.Windows.Forms.Panel();
            this.lCaption = new System.Windows.Forms.Label();
            this.lHint = new System.Windows.Forms.Label();
            this.pClient.SuspendLayout();
            this.SuspendLayout();
            // 
            // tGroup
            // 
            this.tGroup.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.tGroup.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tGroup.Dock = System.Windows.Forms.DockStyle.Top;
            this.tGroup.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tGroup.ForeColor = System.Drawing.SystemColors.WindowText;
            this.tGroup.Location = new System.Drawing.Point(0, 0);
            this.tGroup.Multiline = true;
            this.tGroup.Name = "tGroup";
            this.tGroup.ReadOnly = true;
            this.tGroup.Size = new System.Drawing.Size(700, 20);
            this.tGroup.TabIndex = 64;
            // 
            // pClient
            // 
            this.pClient.AutoScroll = true;
            this.pClient.Controls.Add(this.lHint);
            this.pClient.Controls.Add(this.lCaption);
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 20);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 456);
            this.pClient.TabIndex = 65;
            // 
            // lCaption
            // 
            this.lCaption.AutoSize = true;
            this.lCaption.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lCaption.Location = new System.Drawing.Point(20, 20);
            this.lCaption.Name = "lCaption";
            this.lCaption.Size = new System.Drawing.Size(0, 24);
            this.lCaption.TabIndex = 0;
            // 
            // lHint
            // 
            this.lHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lHint.Location = new System.Drawing.Point(20, 60);
            this.lHint.Name = "lHint";
            this.lHint.Size = new System.Drawing.Size(660, 380);
            this.lHint.TabIndex = 1;
            // 
            // GroupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.tGroup);
            this.Name = "GroupControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pClient.ResumeLayout(false);
            this.pClient.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
