/*
 * Collection report of a session (menu Сесії → Звiт): operator, period, incoming and outgoing
 * balance and a row per service. It opens on the current session; the arrow buttons move to the
 * previous or the next session where the report names one (a non-zero id).
 */
using System;
using System.Windows.Forms;
using ValdaLor.Clients.ClientAPI.Models;

namespace ValdaLor.Clients.Forms
{
    public partial class CollectReportForm : Form
    {
        private CollectionInfo report;

        public CollectReportForm()
        {
            InitializeComponent();
        }

        private void CollectReportForm_Load(object sender, EventArgs e)
        {
            ShowReport(UserContext.CollectSessionId);
        }

        private void bPrevious_Click(object sender, EventArgs e)
        {
            ShowReport(report.PreviousSessionId);
        }

        private void bNext_Click(object sender, EventArgs e)
        {
            ShowReport(report.NextSessionId);
        }

        private void ShowReport(int sessionId)
        {
            try
            {
                report = UserContext.OperationProvider.GetCollectionReport(sessionId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(LoginForm.ServerMessage(ex), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            lSession.Text = sessionId.ToString();
            lOperator.Text = report.UserName;
            lPeriod.Text = report.DateFrom.ToString("dd.MM.yyyy HH:mm") + " - " + report.DateTo.ToString("dd.MM.yyyy HH:mm");
            lIncoming.Text = report.IncomingBalance.ToString("0.00");
            lOutgoing.Text = report.OutgoingBalance.ToString("0.00");

            gItems.Rows.Clear();
            foreach (CollectionItem item in report.Items)
                gItems.Rows.Add(item.ServiceName, item.Count, item.Amount.ToString("0.00"), item.AmountOriginal.ToString("0.00"), item.Debt.ToString("0.00"), item.AmountTotal.ToString("0.00"));

            bPrevious.Enabled = report.PreviousSessionId != 0;
            bNext.Enabled = report.NextSessionId != 0;
        }
    }
}
