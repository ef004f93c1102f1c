/*
 * Checks the state the collection's sign-in leaves: a logged-in user on object 1001 with an open
 * session, a filled service menu and no loading window, and a day log that contains neither the
 * access token nor the signing certificate. It also checks that the first menu category opens its
 * group page.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValdaLor.Clients;
using WinHost.Client;
using Xunit;

namespace WinTerminal.Tests
{
    [Collection("terminal")]
    public class StartTests
    {
        readonly Terminal t;
        public StartTests(Terminal t) { this.t = t; }

        [Fact]
        public void SignsInAndLoadsTheServiceMenu()
        {
            Assert.True(UserContext.IsLogged);
            Assert.Equal(1001, UserContext.ObjectId);
            Assert.True(UserContext.CollectSessionId > 0);
            var tree = (TreeView)Terminal.Get(t.Form, "treeMenu");
            Assert.True(t.Ui(() => tree.Nodes.Count) > 0);
            Assert.DoesNotContain(t.Ui(() => Application.OpenForms.Cast<Form>().ToList()), f => f is ValdaLor.Clients.Forms.LoadingIndicator);
            // the sign-in's token and the signing certificate stay out of the log
            string log;
            // The log is opened with FileShare.ReadWrite so it can be read while the logger may
            // still hold it open for writing. LoggerFolder must end in a path separator for the
            // file name to join.
            using (var reader = new StreamReader(new FileStream(UserContext.LoggerFolder + DateTime.Now.ToString("yyyy-MM-dd") + ".log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                log = reader.ReadToEnd();
            Assert.DoesNotContain(HostClient.getInstance().loginSession.AccessToken, log);
            Assert.DoesNotContain(HostClient.getInstance().certResponse.Cert, log);
        }

        [Fact]
        public void ACategoryOpensItsGroupPage()
        {
            var tree = (TreeView)Terminal.Get(t.Form, "treeMenu");
            // The AfterSelect handler is called directly with the first node, so this test relies
            // on mobile being the first category.
            t.Ui(() => t.Form.treeMenu_AfterSelect(tree, new TreeViewEventArgs(tree.Nodes[0])));
            var page = Assert.IsType<ValdaLor.Clients.Controls.GroupControl>(t.Page);
            Assert.Equal("Мобільний зв'язок", page.lCaption.Text);
            Assert.Equal("Поповнення рахунку мобільного телефону", page.lHint.Text);
        }
    }
}
