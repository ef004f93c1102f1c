/*
 * Payment search (toolbar "Пошук платежів"): a date range, the field to search by (account or
 * transaction id) and its value are sent to the server, and the operations found fill the same
 * grid as CollectOperationsForm.
 */
using System;
using System.Windows.Forms;
using ValdaLor.Clients.ClientAPI.Models;

namespace ValdaLor.Clients.Forms
{
    public partial class SearchForm : Form
    {
        /// <summary>
        /// Ключі пошуку сервера в порядку пунктів cKey
        /// </summary>
        private static readonly string[] searchKeys = { "Account", "TransactionId" };

        public SearchForm()
        {
            InitializeComponent();
            cKey.SelectedIndex = 0;
        }

        private void bSearch_Click(object sender, EventArgs e)
        {
            SearchRequest request = new SearchRequest
            {
                ObjectId = UserContext.ObjectId,
                DateFrom = dtFrom.Value.Date,
                DateTo = dtTo.Value.Date.AddDays(1).AddSeconds(-1),
                SearchKey = searchKeys[cKey.SelectedIndex],
                SearchValue = tValue.Text.Trim()
            };

            try
            {
                CollectOperationsForm.FillOperations(gOperations, UserContext.OperationProvider.GetSearchOperations(request));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
