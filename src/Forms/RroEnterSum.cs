/*
 * Service cash operation (toolbar "Внесення"): the amount put into the desk, or taken out of it
 * when negative, goes to the PRRO queue; the "В касі" label of MainForm follows when the balance
 * has processed it.
 */
using System;
using System.Windows.Forms;
using ValdaLor.Clients.PRRO;
using ValdaLor.Services.Common;

namespace ValdaLor.Clients.Forms
{
    public partial class RroEnterSum : Form
    {
        public RroEnterSum()
        {
            InitializeComponent();
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            decimal amount;
            try
            {
                amount = Utilities.ParseDecimal(tAmount.Text);
            }
            catch (FormatException)
            {
                MessageBox.Show("Сума введена невірно", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            Prro.ServiceCash(amount, UserContext.UserName);
            this.DialogResult = DialogResult.OK;
        }
    }
}
