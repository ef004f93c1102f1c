/*
 * Opens a new collection session (menu Сесії → Створити нову сесію). The form shows the current
 * session and the cash in the desk; OK sends the desk's cash as the outgoing balance of the old
 * session and the entered amount (0 by default) as the incoming balance of the new one, and the
 * session id the server returns becomes UserContext.CollectSessionId.
 */
using System;
using System.Windows.Forms;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Services.Common;

namespace ValdaLor.Clients.Forms
{
    public partial class NewSessionFormPritenia : Form
    {
        public NewSessionFormPritenia()
        {
            InitializeComponent();

            lSession.Text = UserContext.CollectSessionId.ToString();
            lCash.Text = string.Format("{0:0.00} грн", UserContext.balance.Cash);
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            decimal incoming;
            try
            {
                incoming = Utilities.ParseDecimal(tIncoming.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Сума введена невірно", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                UserContext.CollectSessionId = UserContext.OperationProvider.OpenCollectionSession(new OpenCollectSessionRequest()
                {
                    SessionUID = Guid.NewGuid(),
                    OutgoingBalance = UserContext.balance.Cash,
                    IncomingBalance = incoming
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show("Відкрито сесію №" + UserContext.CollectSessionId, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            this.DialogResult = DialogResult.OK;
        }
    }
}
