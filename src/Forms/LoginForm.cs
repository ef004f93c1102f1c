/*
 * Operator sign-in shown by MainForm.Login before anything else. OK sends the login, the password
 * and the terminal number to the processing server through AuthProvider; when the server lets the
 * operator in, the login and the terminal number are stored in UserContext and remembered with
 * UserStoreSettings for the next start, and the dialog closes with OK. A remembered terminal
 * number is read-only until the password from App.config (ChangeTerminalPassword) is typed in
 * EnterPassword.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using ValdaLor.Clients.Providers;

namespace ValdaLor.Clients.Forms
{
    public partial class LoginForm : Form
    {
        public LoginForm()
        {
            InitializeComponent();

            tLogin.Text = UserStoreSettings.GetValue("Login");
            tTerminal.Text = UserStoreSettings.GetValue("TerminalId");
            tTerminal.ReadOnly = !string.IsNullOrEmpty(tTerminal.Text);
            bChangeTerminal.Enabled = tTerminal.ReadOnly;
        }

        /// <summary>
        /// Текст помилки сервера: HostClient кидає Exception з тілом відповіді, напр. {"Message":"..."}
        /// </summary>
        internal static string ServerMessage(Exception ex)
        {
            if (ex is System.Net.WebException)
                return "Немає зв'язку з сервером";
            try
            {
                return (string)JObject.Parse(ex.Message)["Message"] ?? ex.Message;
            }
            catch
            {
                return ex.Message;
            }
        }

        private void bChangeTerminal_Click(object sender, EventArgs e)
        {
            EnterPassword f = new EnterPassword();
            if (f.ShowDialog() != DialogResult.OK)
                return;

            if (f.password == ConfigurationManager.AppSettings["ChangeTerminalPassword"])
            {
                tTerminal.ReadOnly = false;
                tTerminal.Focus();
            }
            else
            {
                MessageBox.Show("Невірний пароль", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            string login = tLogin.Text.Trim();
            if (login == string.Empty || tPassword.Text == string.Empty)
            {
                MessageBox.Show("Введіть логін та пароль", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            int terminal;
            if (!int.TryParse(tTerminal.Text.Trim(), out terminal))
            {
                MessageBox.Show("Номер терміналу має бути числом", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                new AuthProvider().Login(login, terminal, tPassword.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!UserContext.IsLogged)
            {
                MessageBox.Show("Немає зв'язку з сервером", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            UserContext.Login = login;
            UserContext.ObjectId = terminal;

            UserStoreSettings settings = new UserStoreSettings();
            settings.Read();
            settings.Add("Login", login);
            settings.Add("TerminalId", terminal.ToString());
            settings.Save();

            this.DialogResult = DialogResult.OK;
        }
    }
}
