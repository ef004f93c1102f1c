/*
 * Operator form for entering a parcel payment by hand. After a fixed password check and field
 * validation, the Pay button stores a PriteniaAutoPayment in UserContext and closes the form with
 * OK. The two check boxes control which fields are visible and set the isCard and isManualCard
 * flags copied into that payment. RRN and PAN are read only for a manual card payment.
 */
using System;
using System.Windows.Forms;
using ValdaLor.Clients.Transactions;
using ValdaLor.Clients.Providers;

namespace ValdaLor.Clients.Forms
{
    public partial class ManualPayment : Form
    {
        private string priteniaNum = string.Empty;
        private string rrn = string.Empty;
        private string pan = string.Empty;
        private bool isCard = false;
        private bool isManualCard = false;
        public ManualPayment()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, EventArgs e)
        {

            // Only an exact match with the fixed string goes on. Otherwise a message is shown and
            // the form stays open with nothing stored.
            if (tPass.Text == "MANUAL_PAYMENT_PASSWORD")
            {
                // The parcel number is trimmed, so an entry of only spaces counts as empty and
                // stops the payment.
                if (!string.IsNullOrEmpty(tPriteniaNumber.Text.Trim()))
                {
                    priteniaNum = tPriteniaNumber.Text.Trim();
                }
                else
                {
                    MessageBox.Show("Fill all fields!");
                    return;
                }

                // RRN and PAN are required only when both boxes are checked. Otherwise they are
                // not read, and the payment carries whatever rrn and pan hold, which is empty on a
                // new form.
                if (cCard.Checked && cManualCard.Checked)
                {
                    if (!string.IsNullOrEmpty(tRrn.Text.Trim()) && !string.IsNullOrEmpty(tPan.Text.Trim()))
                    {
                        rrn = tRrn.Text.Trim();
                        pan = tPan.Text.Trim();
                    }
                    else
                    {
                        MessageBox.Show("Fill all fields!");
                        return;
                    }
                }

                // MerchantId is read from the merchant box even when that box is hidden, that is,
                // when card is unchecked.
                UserContext.priteniaAutoPayment = new PriteniaAutoPayment()
                {
                    ParcelId = priteniaNum,
                    IsCard = isCard,
                    IsManualCard = isManualCard,
                    CardPan = pan,
                    Enabled = true,
                    Rrn = rrn,
                    MerchantId = tMerch.Text
                };

                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("Wrong pass!");
            }

        }

        private void cCard_CheckedChanged(object sender, EventArgs e)
        {
            if (cCard.Checked)
            {
                cManualCard.Visible = true;
                tMerch.Visible = true;
                label4.Visible = true;
                isCard = true;
            }
            else
            {
                cManualCard.Visible = false;
                cManualCard.Checked = false;
                // The direct call hides RRN and PAN and clears isManualCard even when the box was
                // already unchecked and no CheckedChanged event fires.
                cManualCard_CheckedChanged(null, null);
                isCard = false;
                tMerch.Visible = false;
                label4.Visible = false;
            }
        }

        private void cManualCard_CheckedChanged(object sender, EventArgs e)
        {
            if (cManualCard.Checked)
            {
                label2.Visible = true;
                label3.Visible = true;
                tRrn.Visible = true;
                tPan.Visible = true;
                isManualCard = true;
            }
            else
            {
                label2.Visible = false;
                label3.Visible = false;
                tRrn.Visible = false;
                tPan.Visible = false;
                isManualCard = false;
            }
        }
    }
}
