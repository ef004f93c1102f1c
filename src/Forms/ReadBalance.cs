/*
 * Desk balance of the current collection session (toolbar "Деталі"): the cash now in the desk and
 * the processed PRRO operations summed by kind.
 */
using System;
using System.Windows.Forms;

namespace ValdaLor.Clients.Forms
{
    public partial class ReadBalance : Form
    {
        public ReadBalance()
        {
            InitializeComponent();
        }

        private void ReadBalance_Load(object sender, EventArgs e)
        {
            lCash.Text = UserContext.balance.Cash.ToString("0.00");
            lIncome.Text = UserContext.balance.GetIncomeCash().ToString("0.00");
            lOutgoing.Text = UserContext.balance.GetOutgoingCash().ToString("0.00");
            lPayments.Text = UserContext.balance.GetCash().ToString("0.00");
            lVoid.Text = UserContext.balance.GetVoidCash().ToString("0.00");
        }
    }
}
