/*
 * Duplicate of a payment receipt (menu Каса → Дублікат). The server returns the parameters of the
 * transaction with the given id; they are put together as a Transaction, formatted with the
 * receipt template like any receipt, and printed where receipts are printed (the RRO or the
 * printer).
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Controls;
using ValdaLor.Clients.Providers;
using ValdaLor.Services.Common;

namespace ValdaLor.Clients.Forms
{
    public partial class RRO_dublicate : Form
    {
        public RRO_dublicate()
        {
            InitializeComponent();
        }

        private void bPrint_Click(object sender, EventArgs e)
        {
            long id;
            if (!long.TryParse(tTransactionId.Text.Trim(), out id))
            {
                MessageBox.Show("Номер транзакції має бути числом", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                ItemCollectionResponse items = UserContext.OperationProvider.GetOperationParameters(id);

                Transaction transaction = new Transaction
                {
                    TransactionId = id,
                    RequestId = long.Parse(items["RequestId"]),
                    ServiceId = int.Parse(items["ServiceId"]),
                    Account = items["Account"],
                    Amount = Utilities.ParseDecimal(items["Amount"]),
                    Commission = Utilities.ParseDecimal(items["Commission"]),
                    Total = Utilities.ParseDecimal(items["Total"]),
                    DateInput = DateTime.ParseExact(items["DateInput"], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                    RequestItems = items.toCommonItems(),
                    ResponseItems = items.toCommonItems()
                };

                ControlHelper.PrintReceipt(ConfigProvider.FormatReceipt(transaction));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            this.DialogResult = DialogResult.OK;
        }
    }
}
