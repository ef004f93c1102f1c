/*
 * Drives the dialogs that the main window opens from its menu and toolbar items, and checks what
 * each one leaves behind: in the static UserContext, in MainForm.DocumentToPrint, in the server's
 * state file and in the operations the server returns. All tests in the "terminal" collection get
 * one Terminal instance, so sessions, balance and password carry over from test to test. Many
 * tests first pay a phone top-up through PayPhone, each with a number no other test uses. A later
 * lookup by account or transaction id therefore finds only that payment.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ValdaLor.Clients;
using ValdaLor.Clients.Forms;
using ValdaLor.Clients.Providers;
using Xunit;

namespace WinTerminal.Tests
{
    /// <summary>The forms the main window opens from its menus and toolbar.</summary>
    [Collection("terminal")]
    public class FormTests
    {
        readonly Terminal t;
        public FormTests(Terminal t) { this.t = t; }

        /// <summary>
        /// Reads the Text of the named control on the form; the cast throws InvalidCastException if
        /// the name resolves to something that is not a Control.
        /// </summary>
        static string Label(Form f, string name) => ((Control)Terminal.Get(f, name)).Text;

        /// <summary>A phone top-up paid through its pages; returns its transaction id.</summary>
        long PayPhone(string phone, string amount)
        {
            var page = t.Open(101);
            t.Ui(() => Terminal.Field(page, 0).Text = phone);
            t.Do(page, "bNext");
            t.Do(t.Page, "bPayment", "tAmount", amount);
            // Read straight after the payment, while CurrentTransaction still holds the paid
            // transaction and no other page has replaced it.
            return UserContext.CurrentTransaction.TransactionId;
        }

        [Fact]
        public void LoginRefusesEmptyFieldsAndTheServersNo()
        {
            var form = t.Ui(() => new LoginForm());
            // An empty login is refused with the form's own message even when a password is typed.
            t.Ui(() => { Terminal.Text(form, "tLogin", ""); Terminal.Text(form, "tPassword", "x"); Terminal.Click(form, "bOk"); });
            Assert.Equal("Введіть логін та пароль", t.LastMessage());
            t.Ui(() => { Terminal.Text(form, "tLogin", Terminal.Login); Terminal.Text(form, "tPassword", "wrong"); Terminal.Click(form, "bOk"); });
            Assert.Contains("Невірний", t.LastMessage());
            // After both refusals DialogResult is still None, so the form stays open for another
            // try.
            Assert.Equal(DialogResult.None, form.DialogResult);
        }

        [Fact]
        public void TheRememberedTerminalChangesOnlyWithThePasswordFromAppConfig()
        {
            var form = t.Ui(() => new LoginForm());
            var terminal = (TextBox)Terminal.Get(form, "tTerminal");
            // The remembered terminal id is shown but locked until the right password is given.
            Assert.Equal(Terminal.TerminalId, terminal.Text);
            Assert.True(terminal.ReadOnly);
            string typed = "guess";
            // The handler captures the variable typed, not its value, so the reassignment below
            // changes what the second EnterPassword dialog receives: "guess" leaves the field
            // locked and "terminal-change" unlocks it.
            t.OnDialog<EnterPassword>(f => { Terminal.Text(f, "tPwd", typed); Terminal.Click(f, "bOk"); });
            t.Ui(() => Terminal.Click(form, "bChangeTerminal"));
            Assert.True(terminal.ReadOnly);
            typed = "terminal-change";
            t.Ui(() => Terminal.Click(form, "bChangeTerminal"));
            Assert.False(terminal.ReadOnly);
        }

        [Fact]
        public void OpensANewSessionAndReportsBothSessions()
        {
            // Paying first makes sure the session about to be closed has a row in its report.
            PayPhone("0501230001", "40");
            int old = UserContext.CollectSessionId;
            // Opening a new session with 100 as incoming cash gives a larger CollectSessionId,
            // which every later test in the collection then works in.
            t.Dialog<NewSessionFormPritenia>("ReopenToolStripMenuItem", f => { Terminal.Text(f, "tIncoming", "100"); Terminal.Click(f, "bOk"); });
            Assert.True(UserContext.CollectSessionId > old);

            string incoming = null, previous = null, rows = null;
            t.Dialog<CollectReportForm>("ReportToolStripMenuItem", f =>
            {
                incoming = Label(f, "lIncoming");
                // bPrevious switches the same report to the session before the current one, so its
                // label must show old.
                Terminal.Click(f, "bPrevious");
                previous = Label(f, "lSession");
                // Joins column 0 of every row with ";", so Contains finds the provider of the
                // top-up in any row.
                rows = string.Join(";", ((DataGridView)Terminal.Get(f, "gItems")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            });
            Assert.Equal("100.00", incoming);
            Assert.Equal(old.ToString(), previous);
            Assert.Contains("ТелеКом Плюс", rows);
        }

        [Fact]
        public void ListsThePaymentsOfTheSessionAndFindsThemByAccount()
        {
            long id = PayPhone("0501230002", "30");
            object listed = null;
            t.Dialog<CollectOperationsForm>("toolStripLabel1", f =>
                listed = ((DataGridView)Terminal.Get(f, "gOperations")).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[6].Value).FirstOrDefault(v => v.Equals(id)));
            Assert.Equal(id, listed);
            // Once the dialog has closed, the main form no longer keeps it in CForm.
            Assert.Null(t.Form.CForm);   // closed: the toolbar opens it again

            int found = 0;
            t.Dialog<SearchForm>("toolStripLabel2", f =>
            {
                Terminal.Text(f, "tValue", "0501230002");
                Terminal.Click(f, "bSearch");
                found = ((DataGridView)Terminal.Get(f, "gOperations")).Rows.Count;
            });
            // Exactly one row, because 0501230002 is paid only in this test.
            Assert.Equal(1, found);
        }

        [Fact]
        public void ChangesThePasswordOnlyWhenTheRepeatMatches()
        {
            // Old password right, but the repeat differs from the new one, so nothing changes.
            t.Dialog<ChangePassword>("ChangePasswordToolStripMenuItem", f =>
            {
                Terminal.Text(f, "tOldPassword", Terminal.Password);
                Terminal.Text(f, "tNewPassword", "new-pass-1");
                Terminal.Text(f, "tRepeatPassword", "new-pass-2");
                Terminal.Click(f, "bOk");
            });
            Assert.Equal("Новий пароль і його повтор не збігаються", t.LastMessage());

            // Changes the password to new-pass-1 and then back to Terminal.Password, so tests that
            // sign in later still use the original password.
            foreach (var pair in new[] { new[] { Terminal.Password, "new-pass-1" }, new[] { "new-pass-1", Terminal.Password } })
            {
                t.Dialog<ChangePassword>("ChangePasswordToolStripMenuItem", f =>
                {
                    Terminal.Text(f, "tOldPassword", pair[0]);
                    Terminal.Text(f, "tNewPassword", pair[1]);
                    Terminal.Text(f, "tRepeatPassword", pair[1]);
                    Terminal.Click(f, "bOk");
                });
                Assert.Equal("Пароль змінено", t.LastMessage());
            }
        }

        [Fact]
        public void RequestsGoThroughTheProxySetInTheForm()
        {
            // Each call opens the proxy dialog and sets the switch, the address and port 3128 in
            // one go.
            Action<bool, string> proxy = (on, url) => t.Dialog<ProxySettingForm>("ProxyServerToolStripMenuItem", f =>
            {
                ((CheckBox)Terminal.Get(f, "cIsProxy")).Checked = on;
                Terminal.Text(f, "tUrl", url);
                Terminal.Text(f, "tPort", "3128");
                Terminal.Click(f, "bOk");
            });
            try
            {
                proxy(true, "http://");   // an address the program cannot use
                Assert.Throws<UriFormatException>(() => UserContext.OperationProvider.GetCollectionOperations(UserContext.CollectSessionId));
            }
            finally { proxy(false, ""); }
            Assert.NotNull(UserContext.OperationProvider.GetCollectionOperations(UserContext.CollectSessionId));
        }

        [Fact]
        public void AServerOutOfReachIsAnErrorAndItsEventsWait()
        {
            var page = t.Open(101);
            t.Ui(() => Terminal.Field(page, 0).Text = "0501230030");
            t.Do(page, "bNext");
            // Counts the refusals recorded in the server's state file. Taking the count before the
            // server stops lets the test prove that exactly one more arrives.
            Func<int> reported = () => Regex.Matches(File.ReadAllText(t.StateFile), "платіж відхилено").Count;
            int before = reported();
            t.StopServer();
            try
            {
                // With the server stopped, a direct request fails at once with WebException.
                Assert.Throws<WebException>(() => UserContext.OperationProvider.GetCollectionOperations(UserContext.CollectSessionId));
                t.Do(t.Page, "bPayment", "tAmount", "10");   // refused: its event waits to be reported
                // While the server is down, Sync can only report DISCONNECTED, and the refusal
                // stays queued.
                OperationProvider.Sync();
                Assert.Equal("DISCONNECTED", UserContext.SyncMessage);
            }
            finally { t.StartServer(); }
            OperationProvider.Sync();
            Assert.Equal("CONNECTED", UserContext.SyncMessage);
            // After reconnecting, the queued refusal is sent once: with n refusals before, n + 1
            // are counted, not more.
            Assert.Equal(before + 1, reported());
        }

        [Fact]
        public void PutsCashIntoTheDeskAndRefusesANonNumber()
        {
            // The starting cash is read only after WaitForTheDesk returns, and every later check
            // compares against it.
            Terminal.WaitForTheDesk();
            decimal before = UserContext.balance.Cash;
            // A non-number is refused with a message.
            t.Dialog<RroEnterSum>("toolStripLabelEnterSum", f => { Terminal.Text(f, "tAmount", "abc"); Terminal.Click(f, "bOk"); });
            Assert.Equal("Сума введена невірно", t.LastMessage());
            // A comma decimal is accepted: "12,50" adds 12.50.
            t.Dialog<RroEnterSum>("toolStripLabelEnterSum", f => { Terminal.Text(f, "tAmount", "12,50"); Terminal.Click(f, "bOk"); });
            // The balance is waited for rather than asserted at once, since the test polls until
            // it becomes before + 12.50.
            Terminal.WaitUntil(() => UserContext.balance.Cash == before + 12.50m);
            // The decimal keeps its scale, so 100 + 12.50m prints as "112.50", or with a comma in
            // a comma culture. The toolbar label must contain exactly that text.
            Terminal.WaitUntil(() => t.Ui(() => ((ToolStripItem)Terminal.Get(t.Form, "toolStripLabel4")).Text).Contains((before + 12.50m).ToString()));

            string income = null;
            t.Dialog<ReadBalance>("tBalanceDetails", f => income = Label(f, "lIncome"));
            // The income label must show GetIncomeCash in "0.00" format.
            Assert.Contains(UserContext.balance.GetIncomeCash().ToString("0.00"), income);
        }

        [Fact]
        public void CancelsAPaymentAndReturnsItsCash()
        {
            // 50 at 2% gives a commission of 1.00, so the payment's total is 51.
            long id = PayPhone("0501230003", "50");
            Terminal.WaitForTheDesk();
            decimal cash = UserContext.balance.Cash;
            string total = null;
            t.Dialog<CancelPaymentsForm>("toolStripCancel", f =>
            {
                // An unknown id is looked up first; searching again with the real id must still
                // fill the form for it.
                Terminal.Text(f, "tTransactionId", "999");
                Terminal.Click(f, "bFind");
                Terminal.Text(f, "tTransactionId", id.ToString());
                Terminal.Click(f, "bFind");
                total = Label(f, "lTotal");
                Terminal.Click(f, "bCancelPayment");
            });
            // The total shown includes the commission: 50 + 1 = 51.00.
            Assert.Equal("51.00", total);
            Assert.Equal("Платіж " + id + " скасовано", t.LastMessage());
            // Cancelling returns the whole total, commission included, so the desk's cash falls by
            // 51.
            Terminal.WaitUntil(() => UserContext.balance.Cash == cash - 51m);
            Assert.Contains(UserContext.OperationProvider.GetCollectionOperations(UserContext.CollectSessionId),
                o => o.TransactionId == id && o.StatusName.Contains("Скасовано"));
        }

        [Fact]
        public void PrintsADuplicateOfAReceipt()
        {
            long id = PayPhone("0501230004", "60");
            // DocumentToPrint is static and shared, so it is cleared first so the asserts see only
            // the duplicate's text.
            MainForm.DocumentToPrint = "";
            t.Dialog<RRO_dublicate>("dublicateToolStripMenuItem", f => { Terminal.Text(f, "tTransactionId", id.ToString()); Terminal.Click(f, "bPrint"); });
            Assert.Contains("Транзакція: " + id, MainForm.DocumentToPrint);
            // The duplicate repeats the provider and account line, not just the id.
            Assert.Contains("ТелеКом Плюс: 0501230004", MainForm.DocumentToPrint);   // the payment's description line
        }
    }
}
