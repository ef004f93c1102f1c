/*
 * Masked password prompt: the button stores the typed text in password and sets DialogResult to
 * OK, which closes the dialog so the caller can read the value.
 */
using System;
using System.Windows.Forms;

namespace ValdaLor.Clients.Forms
{
    public partial class EnterPassword : Form
    {
        public string password { get; set; }
        public EnterPassword()
        {
            InitializeComponent();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            password = tPwd.Text;
            this.DialogResult = DialogResult.OK;
        }
    }
}
