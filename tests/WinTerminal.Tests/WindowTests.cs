/*
 * Tests the main window's own menu and status jobs through the shared Terminal: POS X and Z
 * reports shown in TextViewer, the settings form, printing on the RRO, the connection status and
 * About text, restoring from the tray, and the menu tree's search and region filter. Each test
 * clicks items by their field names and answers the forms they open with handlers given to Dialog
 * or OnDialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValdaLor.Clients;
using ValdaLor.Clients.Forms;
using Xunit;

namespace WinTerminal.Tests
{
    /// <summary>The main window's own jobs: POS reports, settings, RRO printing, status, search.</summary>
    [Collection("terminal")]
    public class WindowTests
    {
        readonly Terminal t;
        public WindowTests(Terminal t) { this.t = t; }

        /// <summary>
        /// Toolbar and status items are private fields, so they are read by name.
        /// </summary>
        ToolStripItem Item(string name) => (ToolStripItem)Terminal.Get(t.Form, name);

        [Fact]
        public void ShowsThePosXAndZReportsAndSendsTheZTotals()
        {
            // The reports only work once the POS status label says it is connected.
            Terminal.WaitUntil(() => t.Ui(() => Item("posConnectionState").Text) == "POS: Підключено");
            foreach (var report in new[] { "xREPORTposToolStripMenuItem1", "zReportPosToolStripMenuItem" })
            {
                string text = null;
                // The handler is replaced on each pass, so each report's text goes into a fresh
                // variable; closing the viewer lets the next click open a new one.
                t.OnDialog<TextViewer>(f => { text = string.Join("\n", f.Controls.OfType<TextBox>().Select(b => b.Text)); f.Close(); });
                t.Ui(() => Terminal.Click(t.Form, report));
                Terminal.WaitUntil(() => text != null);
                Assert.Contains(report.StartsWith("x") ? "X-ЗВІТ" : "Z-ЗВІТ", text);
            }
            Assert.Equal(0, UserContext.Pos.PosStatus.LastErrorCode);
            Terminal.WaitUntil(() => File.ReadAllText(t.StateFile).Contains("SHP02281"));
        }

        [Fact]
        public void SettingsCapReceiptCopiesAndPrintTheTestPage()
        {
            Exception noPrinter = null;
            t.Dialog<SettingsForm>("settingsToolStripMenuItem", f =>
            {
                // no printer chosen: the test page has nowhere to go
                var printers = (ComboBox)Terminal.Get(f, "printersBox");
                int chosen = printers.SelectedIndex;
                printers.SelectedIndex = -1;
                // Record.Exception catches anything the click throws, so a test page with no
                // printer chosen has to pass quietly; the earlier choice is restored right after.
                noPrinter = Record.Exception(() => Terminal.Click(f, "bPrint"));
                printers.SelectedIndex = chosen;
                Terminal.Text(f, "tReceiptNumber", "7");
                Terminal.Click(f, "bPrint");
                Terminal.Click(f, "bOk");
            });
            Assert.Null(noPrinter);
            // 7 copies were typed, yet the setting saved is 4.
            Assert.Equal("4", UserConfig.Get("ReceiptNumber"));
            Assert.Contains("qwertyuiopasdfghjklzxcvbnm", MainForm.DocumentToPrint);
            // Reset so later receipts print one copy.
            UserConfig.Set("ReceiptNumber", "1");
        }

        [Fact]
        public void PrintsOnTheRroWhenSettingsSaySo()
        {
            // The RRO journal is today's file in the rro folder beside the LibRro assembly.
            string journal = Path.Combine(Path.GetDirectoryName(typeof(LibRro.RroCommander).Assembly.Location), "rro", DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            Action<bool> rro = on => t.Dialog<SettingsForm>("settingsToolStripMenuItem", f =>
            {
                ((CheckBox)Terminal.Get(f, "cPrintOnRro")).Checked = on;
                Terminal.Click(f, "bOk");
            });
            rro(true);
            // Turning the option on has to give the main window an RRO commander.
            Assert.NotNull(t.Form.commander);
            var page = t.Open(101);
            t.Ui(() => Terminal.Field(page, 0).Text = "0501230005");
            t.Do(page, "bNext");
            // A 70 payment for service 101 makes a transaction whose print line the journal has to
            // hold.
            t.Do(t.Page, "bPayment", "tAmount", "70");
            rro(false);
            Assert.Contains("PRINT Транзакція: " + UserContext.CurrentTransaction.TransactionId, File.ReadAllText(journal));
        }

        [Fact]
        public void ShowsTheConnectionStatusAndAbout()
        {
            Terminal.WaitUntil(() => UserContext.SyncMessage == "CONNECTED");
            // The status label follows the sync message on the UI thread, so it is waited for on
            // its own.
            Terminal.WaitUntil(() => t.Ui(() => Item("tStatus").Text) == "CONNECTED");
            t.Ui(() => Terminal.Click(t.Form, "AboutToolStripMenuItem"));
            // The About box is a message box, so Terminal answers it and keeps its text.
            Assert.Contains("Версія програми: " + typeof(MainForm).Assembly.GetName().Version, t.LastMessage());
            Assert.Contains("Меню: 1.1", t.LastMessage());
        }

        [Fact]
        public void RestoresTheWindowFromTheTray()
        {
            t.Ui(() => t.Form.WindowState = FormWindowState.Minimized);
            // The tray handler is private and is called with a left double click; the window has
            // to come back to Normal.
            t.Ui(() => t.Form.GetType().GetMethod("notifyIconTray_MouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(t.Form, new object[] { null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0) }));
            Assert.Equal(FormWindowState.Normal, t.Ui(() => t.Form.WindowState));
        }

        [Fact]
        public void SearchesTheMenuAndFiltersItByRegion()
        {
            var tree = (TreeView)Terminal.Get(t.Form, "treeMenu");
            Func<string[]> services = () => t.Ui(() => tree.GetAllNodes().Select(n => ((ServiceItem)n.Tag).Name).ToArray());
            Action<Action> andWait = change =>
            {
                t.Ui(change);
                // The menu is rebuilt by a timer after each change, so the tree is read only once
                // that timer has stopped.
                Terminal.WaitUntil(() => !t.Ui(() => ((Timer)Terminal.Get(t.Form, "timer")).Enabled));
            };
            Assert.DoesNotContain("Львів Мобайл", services());   // another city's service
            // The filter button toggles: one click shows another city's services, a second click
            // hides them again.
            andWait(() => Terminal.Click(t.Form, "filterButton"));
            Assert.Contains("Львів Мобайл", services());
            andWait(() => Terminal.Click(t.Form, "filterButton"));
            Assert.DoesNotContain("Львів Мобайл", services());

            andWait(() => Item("searchBox").Text = "телеком");
            // The search has to leave exactly these two services, in this order; clearing it
            // brings the full menu back.
            Assert.Equal(new[] { "Мобільний зв'язок", "ТелеКом Плюс" }, services());
            andWait(() => Item("searchBox").Text = "");
            Assert.Contains("Благодійний внесок", services());
        }
    }
}
