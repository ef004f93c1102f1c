/*
 * Looks up a client's templates by phone number and lists them in pClient, one row per template. A
 * search replaces the shared UserContext.Template list with new TemplateServiceInfo entries and
 * rebuilds the rows. The constructor builds rows from whatever that list already holds, so
 * reopening the page shows the last result. Each row has three labels and the template's own
 * payment button. The first label is a service name found in the menu tree, the second is the
 * account, and the third is the last payment date.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ValdaLor.Clients.Controls
{
    /// <summary>
    /// Пошук шаблонів клієнта за номером телефону: рядок на послугу, яку клієнт уже сплачував, з кнопкою оплати
    /// (TemplateServiceInfo відкриває сторінку послуги із заповненим рахунком)
    /// </summary>
    public class TemplatesControl : UserControl, ICustomControl
    {
        private IContainer components = null;

        public TextBox tGroup;
        private Panel pHeader;
        private Label lPhone;
        private TextBox tPhone;
        private Button bSearch;
        private Panel pClient;
        public Control FirstFocusControl { get; set; }
        public Control LastFocusControl { get; set; }
        public Control NextControl { get; set; }
        public Control PrevControl { get; set; }

        public TemplatesControl()
        {
            InitializeComponent();
            FirstFocusControl = tPhone;
            LastFocusControl = bSearch;
            // Rows come from the existing UserContext.Template contents, not from a new search.
            FillTemplates();
        }

        private void bSearch_Click(object sender, EventArgs e)
        {
            string phone = tPhone.Text.Trim();
            if (phone == string.Empty)
            {
                MessageBox.Show("Вкажіть номер телефону клієнта", "Шаблони", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // Template is cleared only after ClientServicesGet returns, so a failed call
                // leaves the previous list in place. A null result leaves the list empty.
                var services = UserContext.OperationProvider.ClientServicesGet(phone);
                UserContext.Template.Clear();
                if (services != null)
                    UserContext.Template.AddRange(services.Select(s => new TemplateServiceInfo
                    {
                        ServiceId = s.ServiceId,
                        Account = s.Account,
                        LastPaymentDate = s.LastPaymentDate,
                        BankingDetails = s.BankingDetails
                    }));
            }
            catch (Exception ex)
            {
                MessageBox.Show("Помилка з'єднання з сервером\r\n" + ex.Message, "Шаблони", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Rows are rebuilt before the message box is shown, so an empty result also clears the
            // old rows.
            FillTemplates();
            if (UserContext.Template.Count == 0)
                MessageBox.Show("Шаблонів не знайдено", "Шаблони", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void FillTemplates()
        {
            pClient.SuspendLayout();
            // Кнопки оплати належать шаблонам, тому з панелі їх тільки прибирають
            pClient.Controls.OfType<Label>().ToList().ForEach(label => label.Dispose());
            pClient.Controls.Clear();

            // Rows start at 5 and are 28 pixels apart, so the third row sits at 61. The button is
            // placed 3 pixels higher than its labels.
            int top = 5;
            UserContext.Template.ForEach(template =>
            {
                AddLabel(ServiceName(template.ServiceId), 10, 280, top);
                AddLabel(template.Account, 295, 170, top);
                // A template without a date gets an empty label, which keeps the button column
                // aligned.
                AddLabel(template.LastPaymentDate.HasValue ? template.LastPaymentDate.Value.ToString("dd.MM.yyyy") : string.Empty, 470, 100, top);

                template.bPayment.Location = new Point(590, top - 3);
                template.bPayment.Size = new Size(90, 24);
                pClient.Controls.Add(template.bPayment);

                top += 28;
            });
            pClient.ResumeLayout();
        }

        /// <summary>
        /// Labels have a fixed height of 20. Text that does not fit the given width ends in an
        /// ellipsis.
        /// </summary>
        private void AddLabel(string text, int left, int width, int top)
        {
            pClient.Controls.Add(new Label
            {
                Text = text,
                Location = new Point(left, top),
                Size = new Size(width, 20),
                AutoEllipsis = true
            });
        }

        /// <summary>
        /// Назва послуги з меню (українська, коли є)
        /// </summary>
        private static string ServiceName(int serviceId)
        {
            // Searches the menu tree depth first for the first menu whose ServiceId property
            // equals the id as text. The result is that menu's Ukrainian Caption, or its Name when
            // there is no such caption, or the id itself when no menu matches.
            ClientAPI.Models.Menu found = null;
            Action<ClientAPI.Models.Menu> traverse = null;
            // traverse is declared as null first so the lambda can refer to itself. The found
            // check stops the remaining branches once a match exists.
            traverse = menu =>
            {
                if (found != null)
                    return;
                if (menu.Properties.Any(p => p.Name == "ServiceId" && p.Value == serviceId.ToString()))
                    found = menu;
                else
                    menu.MenuItems.ForEach(traverse);
            };
            traverse(UserContext.MenuConfig.Menu);

            if (found == null)
                return serviceId.ToString();
            var caption = found.Properties.FirstOrDefault(p => p.Name == "Caption" && p.Language == "uk");
            return caption != null ? caption.Value : found.Name;
        }

        /// <summary>
        /// Unlike the order page, Enter here runs the search directly.
        /// </summary>
        private void tPhone_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                bSearch_Click(sender, e);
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
            this.pHeader = new System.Windows.Forms.Panel();
            this.lPhone = new System.Windows.Forms.Label();
            this.tPhone = new System.Windows.Forms.TextBox();
            this.bSearch = new System.Windows.Forms.Button();
            this.pClient = new System.Windows.Forms.Panel();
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
            this.tGroup.Text = "    Пошук шаблонів";
            // 
            // pHeader
            // 
            this.pHeader.Controls.Add(this.lPhone);
            this.pHeader.Controls.Add(this.tPhone);
            this.pHeader.Controls.Add(this.bSearch);
            this.pHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pHeader.Location = new System.Drawing.Point(0, 20);
            this.pHeader.Name = "pHeader";
            this.pHeader.Size = new System.Drawing.Size(700, 55);
            this.pHeader.TabIndex = 0;
            // 
            // lPhone
            // 
            this.lPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lPhone.Location = new System.Drawing.Point(10, 18);
            this.lPhone.Name = "lPhone";
            this.lPhone.Size = new System.Drawing.Size(150, 22);
            this.lPhone.TabIndex = 2;
            this.lPhone.Text = "Телефон клієнта";
            // 
            // tPhone
            // 
            this.tPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.tPhone.Location = new System.Drawing.Point(170, 15);
            this.tPhone.MaxLength = 12;
            this.tPhone.Name = "tPhone";
            this.tPhone.Size = new System.Drawing.Size(200, 22);
            this.tPhone.TabIndex = 0;
            this.tPhone.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tPhone_KeyUp);
            // 
            // bSearch
            // 
            this.bSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.bSearch.Location = new System.Drawing.Point(385, 12);
            this.bSearch.Name = "bSearch";
            this.bSearch.Size = new System.Drawing.Size(111, 28);
            this.bSearch.TabIndex = 1;
            this.bSearch.Text = "Знайти";
            this.bSearch.UseVisualStyleBackColor = true;
            this.bSearch.Click += new System.EventHandler(this.bSearch_Click);
            // 
            // pClient
            // 
            this.pClient.AutoScroll = true;
            this.pClient.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pClient.Location = new System.Drawing.Point(0, 75);
            this.pClient.Name = "pClient";
            this.pClient.Size = new System.Drawing.Size(700, 401);
            this.pClient.TabIndex = 1;
            // 
            // TemplatesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pClient);
            this.Controls.Add(this.pHeader);
            this.Controls.Add(this.tGroup);
            this.Name = "TemplatesControl";
            this.Size = new System.Drawing.Size(700, 476);
            this.pHeader.ResumeLayout(false);
            this.pHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
