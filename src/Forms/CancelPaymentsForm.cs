/*
 * Cancellation of a payment (toolbar "Скасування"). "Знайти" asks the server for the
 * transaction's recalculation and shows the amount, the commission and the total; "Скасувати
 * платіж" then sends the cancellation, and when the server accepts it (answers "OK") the total is
 * returned from the desk through the PRRO.
 */
using System;
using System.Windows.Forms;
using ValdaLor.Clients.PRRO;
using ValdaLor.Clients.Transactions.Recalculation;

namespace ValdaLor.Clients.Forms
{
    public partial class CancelPaymentsForm : Form
    {
        /// <summary>
        /// Both fields are set only after a successful search and are read by bCancelPayment_Click;
        /// the cancel button stays disabled until they describe the same transaction.
        /// </summary>
        private long transactionId;
        private RecalculationResult recalculation;

        public CancelPaymentsForm()
        {
            InitializeComponent();
        }

        private void bFind_Click(object sender, EventArgs e)
        {
            // The button is disabled first, so a bad number or a server error cannot leave it
            // enabled for totals from an earlier search while the box holds a different number.
            bCancelPayment.Enabled = false;

            long id;
            // Surrounding spaces are allowed; empty text, letters or a number beyond the long
            // range fail the parse.
            if (!long.TryParse(tTransactionId.Text.Trim(), out id))
            {
                MessageBox.Show("Номер транзакції має бути числом", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                recalculation = RecalculationHelper.RecalculateTransaction(UserContext.OperationProvider.GetTransactionRecalculation(id));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The id is stored only after the server answered, so it always names the transaction
            // whose totals are shown.
            transactionId = id;
            // With "0.00", 12.5 is shown as "12.50", using the current culture's decimal
            // separator.
            lAmount.Text = recalculation.Amount.ToString("0.00");
            lCommission.Text = recalculation.Commission.ToString("0.00");
            lTotal.Text = recalculation.Total.ToString("0.00");
            bCancelPayment.Enabled = true;
        }

        private void bCancelPayment_Click(object sender, EventArgs e)
        {
            string result;
            try
            {
                result = UserContext.OperationProvider.DoCancel(transactionId.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Only the exact text "OK" counts as accepted; any other answer is shown to the
            // operator as the reason.
            if (result == "OK")
            {
                // Money is returned through the PRRO only after the server accepted, for the total
                // from the last search.
                Prro.VoidCash(recalculation.Total, UserContext.UserName);
                MessageBox.Show("Платіж " + transactionId + " скасовано", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Платіж не скасовано: " + result, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
