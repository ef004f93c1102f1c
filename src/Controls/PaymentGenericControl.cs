/*
 * Builds a service payment page whose inputs come from the current service's field list, and
 * checks the payment before moving on. The constructor stacks one input per field in pClient,
 * ordered by Index, or a single account field when the service has none. Fields with an
 * autocomplete catalog get a list input and the rest get a text input. On Next, each input is
 * validated in panel order. The account parts are joined with commas and named values are
 * collected as items for PaymentManager.CheckPayment. A successful check opens the communal page
 * when the response carries Products, and the plain payment page otherwise.
 */
using ValdaLor.Clients.Transactions;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Сторінка послуги (шаблони GenericPayment і GenericCommunal): поля реквізитів послуги і перевірка платежу
    /// </summary>
    public class PaymentGenericControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        public TextBox tGroup;
        private Panel pBottom;
        private Button bCancel;
        private Button bNext;
        private Panel pHeader;
        private Label lHint;
        private Label lCommission;
        public Panel pClient;
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        public PaymentGenericControl(TreeNode node)
        {
            InitializeComponent();
            // The first focus target is not known until the first field is built, so only the last
            // one is fixed here.
            LastFocusControl = bNext;

            lHint.Text = UserContext.CurrentService.Hint;
            lCommission.Text = UserContext.CurrentService.CommissionDecription;

            // ToList makes a new list, so the fallback field added below never enters
            // CurrentService.Fields.
            var fields = UserContext.CurrentService.Fields.OrderBy(f => f.Index).ToList();
            if (fields.Count == 0)
                fields.Add(new Field { Heading = "Рахунок", Hint = UserContext.CurrentService.AccountHint, Max = 30 });

            // pClient.Controls[i] - i-те поле: TemplateServiceInfo заповнює поля за частинами рахунку в цьому ж порядку
            int top = 0;
            fields.ForEach(field =>
            {
                Control fieldControl;
                Control focusControl;
                if (!string.IsNullOrEmpty(field.AutocompleteCatalog))
                {
                    var listControl = new AccountListControl(field);
                    fieldControl = listControl;
                    focusControl = listControl.tField;
                }
                else
                {
                    var accountControl = new AccountControl(field);
                    fieldControl = accountControl;
                    focusControl = accountControl.tField;
                }
                // Focus starts in the input of the first field in Index order.
                if (FirstFocusControl == null)
                    FirstFocusControl = focusControl;
                fieldControl.Top = top;
                // TabIndex is the child count before the Add, so fields get 0, 1, 2. With heights
                // of 30 each, their Top values are 0, 30 and 60.
                fieldControl.TabIndex = pClient.Controls.Count;
                top += fieldControl.Height;
                pClient.Controls.Add(fieldControl);
            });
        }

        private void bNext_Click(object sender, EventArgs e)
        {
            var values = new List<string>();
            var items = new ItemCollection();
            foreach (Control control in pClient.Controls)
            {
                Field field;
                string value;
                string accountValue;
                if (control is AccountListControl)
                {
                    var listControl = (AccountListControl)control;
                    field = listControl.Field;
                    // A list with no selected item counts as empty, even if text was typed into
                    // it, so the empty-field check below rejects it.
                    value = listControl.tField.SelectedIndex < 0 ? string.Empty : listControl.tField.Text;
                    // Для поля зі списком у рахунку номер пункту (TemplateServiceInfo ставить його назад у SelectedIndex)
                    accountValue = listControl.tField.SelectedIndex.ToString();
                }
                else
                {
                    var accountControl = (AccountControl)control;
                    field = accountControl.Field;
                    // Only text inputs are trimmed, and the trimmed text is both the shown value
                    // and the account part.
                    value = accountControl.tField.Text.Trim();
                    accountValue = value;
                }

                // Validation stops at the first bad field and names it by Heading, or by Hint when
                // Heading is empty.
                if (value == string.Empty)
                {
                    MessageBox.Show("Заповніть поле «" + (string.IsNullOrEmpty(field.Heading) ? field.Hint : field.Heading) + "»",
                        "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // Min is compared with the trimmed length. With Min 5, "1234" is rejected and
                // "12345" passes.
                if (value.Length < field.Min)
                {
                    MessageBox.Show("Поле «" + (string.IsNullOrEmpty(field.Heading) ? field.Hint : field.Heading) + "» має містити не менше " + field.Min + " символів",
                        "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Every field adds an account part, but only fields with a FieldName add an item.
                // A text field "123" and a list at index 2 give the account "123,2".
                values.Add(accountValue);
                if (!string.IsNullOrEmpty(field.FieldName))
                    items.Add(new Item(string.Empty, field.FieldName, value));
            }

            // Попередній рахунок комунальних послуг цього сервісу не має потрапити до звичайного платежу
            UserContext.CurrentService.Products.Clear();
            try
            {
                // If CheckPayment throws, its message is shown and the page stays open without
                // navigating.
                PaymentManager.CheckPayment(string.Join(",", values), items);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // A check that ran but did not succeed shows UserContext.LastMessage, or a generic
            // text when that is empty.
            if (UserContext.CurrentTransaction.Status != TransactionStatus.Success)
            {
                MessageBox.Show(string.IsNullOrEmpty(UserContext.LastMessage) ? "Платіж неможливий" : UserContext.LastMessage,
                    "Платіж", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The presence of a Products entry in the response decides between the communal page
            // and the plain payment page.
            if (UserContext.CurrentTransaction.ResponseItems["Products"] != null)
                ControlHelper.SetControl<CommunalGenericControl>(this);
            else
                ControlHelper.SetControl<PaymentControl>(this);
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            // Cancel hands control back through ControlHelper without checking or saving anything.
            ControlHelper.BackFromControl(this);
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
            this.pBottom = new System.Windows.Forms.Panel();
            this.bCancel = new System.Windows.Forms.Button();
            this.bNext = new System.Windows.Forms.Button();
            this.pHeader = new System.Windows.Forms.Panel();
            this.lHint = new System.Windows.Forms.Label();
            this.lCommission = new System.Windows.Forms.Label();
            this.pClient = new System.Windows.Forms.Panel();
            this.pBottom.SuspendLayout();
            this.pHeader.SuspendLayout();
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
            this.tGroup.TabStop = false;
            // 
            // pBottom
            // 
            this.pBottom.Controls.Add(this.bCancel);
            this.pBottom.Controls.Add(this.bNext);
            this.pBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pBottom.Location = new System.Drawing.Point(0, 404);
            this.pBottom.Name = "pBottom";
            this.pBottom.Size = new System.Drawing.Size(700, 72);
            this.pBottom.TabIndex = 65;
            // 
            // bCancel
            // 
            this.bCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bCancel.Location = new System.Drawing.Point(452, 21);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(111, 31);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Відмінити";
            this.bCancel.UseVisualStyleBackColor = true;
            this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
            // 
            // bNext
            // 
            this.bNext.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bNext.Location = new System.Drawing.Point(569, 21);
            this.bNext.Name = "bNext";
            this.bNext.Size = new System.Drawing.Size(111, 31);
            this.bNext.TabIndex = 5;
            this.bNext.Text = "Далі";
            this.bNext.UseVisualStyleBackColor = true;
            this.bNext.Click += new System.EventHandler(this.bNext_Click);
            // 
            // pHeader
            // 
            this.pHeader.Controls.Add(this.lCommission);
            this.pHeader.Controls.Add(this.lHint);
            this.pHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pHeader.Location = new System.Drawing.Point(0, 20);
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new System.Drawing.Size(700, 75);
            this.pHeader.TabIndex = 66;
            // 
            // lHint
            // 
            this.lHint.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lHint.Location = new System.Drawing.Point(20, 5);
            this.lHint.Name = "lHint";
            this.lHint.Size = new System.Drawing.Size(360, 65);
            this.lHint.TabIndex = 0;
            // 
            // lCommission
            // 
            this.lCommission.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lCommission.ForeColor = System.Drawing.SystemColors.GrayText;
            this.lCommission.Location = new System.Drawing.Point(390, 5);
            this.lCommission.Name = "lCommission";
            this.lCommission.Size = new System.Drawing.Size(300, 65);
            this.lCommission.TabIndex = 1;
            // 
            // pClient
            // 
            this.pClient.AutoScroll = true;
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 95);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 309);
            this.pClient.TabIndex = 0;
            // 
            // PaymentGenericControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pHeader);
            this.Controls.Add(this.pBottom);
            this.Controls.Add(this.tGroup);
            this.Name = "PaymentGenericControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pBottom.ResumeLayout(false);
            this.pHeader.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
