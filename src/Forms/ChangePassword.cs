/*
 * Operator's password change (menu Додатково → Змінити пароль). All three fields must be filled
 * and the new password typed twice the same, otherwise nothing is sent; the server's answer says
 * whether the password changed.
 */
using System;
using System.Windows.Forms;

namespace ValdaLor.Clients.Forms
{
    public partial class ChangePassword : Form
    {
        public ChangePassword()
        {
            InitializeComponent();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            // Only truly empty text is rejected; a field of spaces passes and is sent as typed.
            if (tOldPassword.Text == string.Empty || tNewPassword.Text == string.Empty || tRepeatPassword.Text == string.Empty)
            {
                MessageBox.Show("Заповніть усі поля", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The mismatch check runs before the server call, so a mistyped repeat never reaches
            // the server.
            if (tNewPassword.Text != tRepeatPassword.Text)
            {
                MessageBox.Show("Новий пароль і його повтор не збігаються", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            bool changed;
            try
            {
                // A thrown error, such as a failed connection, is shown by the catch and leaves
                // the dialog open with its fields kept.
                changed = UserContext.OperationProvider.ChangePassword(tOldPassword.Text, tNewPassword.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // On false the dialog stays open so the operator can retry; setting DialogResult on
            // success closes it with OK.
            if (changed)
            {
                MessageBox.Show("Пароль змінено", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Пароль не змінено", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
