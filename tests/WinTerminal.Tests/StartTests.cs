using System.Linq;
using System.Windows.Forms;
using ValdaLor.Clients;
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
        }
    }
}
