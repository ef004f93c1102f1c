using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValdaLor.Clients;
using ValdaLor.Clients.PRRO;
using ValdaLor.Clients.PRRO.Models;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WinTerminal.Tests
{
    /// <summary>
    /// The program as an operator runs it: the processing-server stand-in (stubs/ApiServer) on
    /// 127.0.0.1:5081 (the tests' App.config), and the real MainForm on its own UI thread, signed in
    /// through its LoginForm. Message boxes the program shows are answered (Answer) and their texts
    /// kept in Messages; other dialogs are driven by the handlers given to OnDialog.
    /// </summary>
    public class Terminal : IDisposable
    {
        public const int ApiPort = 5081;
        public const string Login = "operator", Password = "oper1001", TerminalId = "1001";

        public MainForm Form { get; private set; }
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.Yes;

        Process api;
        readonly Thread ui;
        readonly Dictionary<Type, Action<Form>> dialogs = new Dictionary<Type, Action<Form>>();
        readonly HashSet<Form> handled = new HashSet<Form>();
        public readonly string StateFile = Path.Combine(Path.GetTempPath(), "wt-api-" + Guid.NewGuid() + ".json");

        public Terminal()
        {
            StartServer();

            // the POS terminal as Параметри sets it: something listens on the stand-in's port
            UserConfig.Set("TerminalMac", "127.0.0.1");
            UserConfig.Set("TerminalPort", ApiPort.ToString());
            OnDialog<ValdaLor.Clients.Forms.LoginForm>(f =>
            {
                Text(f, "tLogin", Login);
                Text(f, "tPassword", Password);
                Text(f, "tTerminal", TerminalId);
                Click(f, "bOk");
            });
            var shown = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => HandleDialogs();
                timer.Start();
                Form = new MainForm();
                Form.Shown += (s, e) => shown.Set();
                Application.Run(Form);
            }) { IsBackground = true };
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Assert.True(shown.WaitOne(120000), "the main window did not open");
        }

        /// <summary>Starts the processing-server stand-in; it keeps what it was told in StateFile.</summary>
        public void StartServer()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            // the stand-in says when it listens: a connection made while its listener starts can crash it
            var listening = new ManualResetEvent(false);
            api = new Process { StartInfo = new ProcessStartInfo("dotnet",
                $"\"{root}/stubs/ApiServer/bin/Release/net10.0/ApiServer.dll\" {ApiPort} \"{StateFile}\"") { UseShellExecute = false, RedirectStandardOutput = true } };
            api.OutputDataReceived += (s, e) => { if (e.Data != null) listening.Set(); };
            api.Start();
            api.BeginOutputReadLine();
            Assert.True(listening.WaitOne(60000), "the processing-server stand-in did not start");
        }

        public void StopServer()
        {
            api.Kill();
            api.WaitForExit();
        }

        /// <summary>Runs the handler on each dialog of type T the program opens from now on.</summary>
        public void OnDialog<T>(Action<T> handler) where T : Form
        {
            lock (dialogs) dialogs[typeof(T)] = f => handler((T)f);
        }

        /// <summary>
        /// Clicks a menu or toolbar item of the main window and runs act on the form of type T it
        /// opens; the form is closed after act unless act gave it a DialogResult.
        /// </summary>
        public T Dialog<T>(string item, Action<T> act) where T : Form
        {
            T seen = null;
            OnDialog<T>(f =>
            {
                act(f);
                if (f.DialogResult == DialogResult.None)
                    f.Close();
                seen = f;
            });
            Ui(() => Click(Form, item));
            WaitUntil(() => seen != null);
            return seen;
        }

        void HandleDialogs()
        {
            foreach (var f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (handled.Contains(f) || !f.Visible)
                    continue;
                if (f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm")
                {
                    handled.Add(f);
                    lock (Messages) Messages.Add((string)Get(f, "msgbox_text"));
                    f.DialogResult = Answer;
                    continue;
                }
                Action<Form> handler;
                lock (dialogs) dialogs.TryGetValue(f.GetType(), out handler);
                if (handler != null)
                {
                    // run outside the timer's tick, so message boxes it opens are answered too
                    handled.Add(f);
                    f.BeginInvoke(new Action(() => handler(f)));
                }
            }
        }

        /// <summary>Runs code on the UI thread, as the program's own events run.</summary>
        public T Ui<T>(Func<T> code) => (T)Form.Invoke(code);
        public void Ui(Action code) => Form.Invoke(code);

        public string LastMessage() { lock (Messages) return Messages.LastOrDefault(); }

        /// <summary>The page the operator sees in the right panel.</summary>
        public Control Page => Ui(() => UserContext.MainControl.Controls.Cast<Control>().FirstOrDefault());

        /// <summary>Selects the service in the menu tree, as the operator does, and returns its page.</summary>
        public Control Open(int serviceId) => Ui(() =>
        {
            var tree = (TreeView)Get(Form, "treeMenu");
            var node = tree.GetAllNodes().First(n => ((ServiceItem)n.Tag).ServiceId == serviceId);
            Form.treeMenu_AfterSelect(tree, new TreeViewEventArgs(node));
            return UserContext.MainControl.Controls[0];
        });

        /// <summary>Types into the page's controls and clicks its button on the UI thread.</summary>
        public void Do(Control page, string button, params string[] controlsAndTexts)
        {
            Ui(() =>
            {
                for (int i = 0; i < controlsAndTexts.Length; i += 2)
                    Text(page, controlsAndTexts[i], controlsAndTexts[i + 1]);
                Click(page, button);
            });
        }

        public static void WaitUntil(Func<bool> condition, int seconds = 30)
        {
            var sw = Stopwatch.StartNew();
            while (!condition())
            {
                if (sw.Elapsed.TotalSeconds > seconds)
                    throw new TimeoutException();
                Thread.Sleep(100);
            }
        }

        // A control or member of a form or page, by the name the program gives it.
        public static object Get(object owner, string name)
        {
            for (var t = owner.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (f != null) return f.GetValue(owner);
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (p != null) return p.GetValue(owner);
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        /// <summary>The text box of a service page's i-th field.</summary>
        public static Control Field(Control page, int i) => (Control)Get(((ValdaLor.Clients.Controls.PaymentGenericControl)page).pClient.Controls[i], "tField");

        public static void Text(object owner, string control, string text) => ((Control)Get(owner, control)).Text = text;

        /// <summary>Clicks a button the way the user does: its Click handlers run.</summary>
        public static void Click(object owner, string button)
        {
            var b = Get(owner, button);
            b.GetType().GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(b, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Closes the program once the desk's queued cash operations are done (the balance thread
        /// reports each to the main window), so that no thread of it is left for the runner to abort.
        /// </summary>
        public void Dispose()
        {
            WaitForTheDesk();
            // the dialogs the program left undisposed go with their owner still open
            Ui(() => handled.ToList().ForEach(f => f.Dispose()));
            Ui(() => Application.ExitThread());
            ui.Join(10000);
            // the WebSocket server's thread starts itself again after every error, port 0 stops it
            var server = UserContext.tcpServer;
            server.GetType().GetField("port", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(server, 0);
            server.tcpListener.Stop();
            ((TcpClient)server.GetType().GetField("connectedTcpClient", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(server))?.Close();
            try { api.Kill(); } catch { }
        }

        /// <summary>Waits until the desk has booked every cash operation queued so far.</summary>
        public static void WaitForTheDesk()
        {
            string commands = UserContext.PrroFolder + "PrroBequest.bq";
            string operations = UserContext.PrroFolder + "PrroOperationQ-" + UserContext.CollectSessionId + ".bq";
            WaitUntil(() =>
            {
                try
                {
                    return (!File.Exists(commands) || File.ReadAllText(commands).Trim() == "") &&
                        (!File.Exists(operations) || File.ReadAllLines(operations).Where(l => l != "").All(l => ((Operation)base64.StringToObject(l)).picked));
                }
                catch { return false; }
            });
            Thread.Sleep(300);
        }
    }

    [CollectionDefinition("terminal")]
    public class TerminalCollection : ICollectionFixture<Terminal> { }
}
