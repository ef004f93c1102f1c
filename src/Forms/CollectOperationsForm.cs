/*
 * Payments of a collection session (toolbar "Платежі за сесію"), one grid row per operation. The
 * form is modeless: MainForm keeps it in CForm while it is open and only focuses it, so closing it
 * clears CForm. FillOperations also fills the grid of SearchForm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValdaLor.Clients.ClientAPI.Models;

namespace ValdaLor.Clients.Forms
{
    public partial class CollectOperationsForm : Form
    {
        public bool IsManualStart { get; set; }
        public int SessionId { get; set; }

        public CollectOperationsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Заповнює таблицю операціями: дата, послуга, рахунок, сума, всього, статус, номер транзакції
        /// </summary>
        internal static void FillOperations(DataGridView grid, List<CollectOperation> operations)
        {
            if (grid.Columns.Count == 0)
            {
                grid.Columns.Add("cDate", "Дата");
                grid.Columns.Add("cService", "Послуга");
                grid.Columns.Add("cAccount", "Рахунок");
                grid.Columns.Add("cAmount", "Сума");
                grid.Columns.Add("cTotal", "Всього");
                grid.Columns.Add("cStatus", "Статус");
                grid.Columns.Add("cTransactionId", "Номер транзакції");
            }

            grid.Rows.Clear();
            foreach (CollectOperation operation in operations)
                grid.Rows.Add(operation.DateInput.ToString("dd.MM.yyyy HH:mm:ss"), operation.ServiceName, operation.Account,
                    operation.Amount.ToString("0.00"), operation.Total.ToString("0.00"), operation.StatusName, operation.TransactionId);
        }

        private void CollectOperationsForm_Load(object sender, EventArgs e)
        {
            this.Text = "Платежі за сесію №" + SessionId;
            bRefresh_Click(sender, e);
        }

        private void bRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                FillOperations(gOperations, UserContext.OperationProvider.GetCollectionOperations(SessionId));
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CollectOperationsForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainForm.Instance.CForm = null;
        }
    }
}
