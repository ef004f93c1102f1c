/*
 * Starts the terminal application and lets one instance keep running, offering to kill an earlier
 * one. It registers ECRCommX.dll from the working folder when the output of check.bat does not
 * mention that folder. The main form then runs, and after it closes the sync manager is stopped.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Windows.Forms;
using ValdaLor.Clients.Providers;

namespace ValdaLor.Clients
{
	internal static class MainApp
	{
		private const int SW_RESTORE = 9;

		[DllImport("User32")]
		private static extern int SetForegroundWindow(IntPtr hwnd);

		[DllImport("User32.DLL")]
		private static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

		[STAThread]
		static void Main()
		{
			bool newInstanse;
			// The named mutex is owned by the first instance, so a later start sees newInstanse
			// false and asks whether to kill the running copy.
			System.Threading.Mutex instanceCountMutex = new System.Threading.Mutex(true, "WinTerminal", out newInstanse);
			if (!newInstanse)
			{
				DialogResult dlRes = MessageBox.Show("WinTerminal уже запущен. Остановить его и запустить новый?", "WinTerminal", MessageBoxButtons.YesNo);
				if (dlRes == DialogResult.Yes)
				{
					SingleInstance(Process.GetCurrentProcess());
				}
				else if (dlRes == DialogResult.No)
				{
					return;
				}
			}
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			string currentFolder = Environment.CurrentDirectory;
			string registryOutput = ReadOut();
			// The first ten characters of the script output are skipped before the output is
			// searched for the current folder path.
			if (!registryOutput.Substring(10, registryOutput.Length - 10).Contains(currentFolder))
			{
				RegisterComponent(currentFolder);
			}
			Application.Run(new MainForm());
			SyncManager.Stop();
			// Keeps the mutex reachable until Main ends, so the name stays held and later starts
			// still detect this instance.
			GC.KeepAlive(instanceCountMutex);
		}

		public static void SingleInstance(this Process thisProcess)
		{
			// Every other process with the same name is restored, brought to the front and then
			// killed. The current process is skipped by comparing ids.
			var instances = Process.GetProcessesByName(thisProcess.ProcessName);
			foreach (var instance in instances)
			{
				if (instance.Id == thisProcess.Id)
				{
					continue;
				}
				ShowWindow(instance.MainWindowHandle, SW_RESTORE);
				SetForegroundWindow(instance.MainWindowHandle);
				instance.Kill();
			}
		}

		private static string ReadOut()
		{
			Process drivers = new Process();
			drivers.StartInfo.UseShellExecute = false;
			drivers.StartInfo.RedirectStandardOutput = true;
			drivers.StartInfo.FileName = @"check.bat";
			drivers.StartInfo.CreateNoWindow = true;
			drivers.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
			drivers.Start();
			string strOutput = drivers.StandardOutput.ReadToEnd();
			drivers.WaitForExit();
			drivers.Dispose();
			return strOutput;
		}

		private static void RegisterComponent(string component)
		{
			Process p = new Process();

			ProcessStartInfo startinfo = new ProcessStartInfo();
			startinfo.UseShellExecute = true;
			startinfo.WorkingDirectory = @"C:\Windows\System32";
			startinfo.FileName = @"C:\Windows\System32\cmd.exe";
			startinfo.Verb = "runas";
			// Runs the 32-bit regsvr32 from syswow64 through an elevated cmd on ECRCommX.dll in
			// the given folder. The runas verb needs UseShellExecute, and the process is started
			// without waiting for it to finish.
			startinfo.Arguments = "/c %windir%\\syswow64\\regsvr32 \"" + component + "\\ECRCommX.dll\"";
			startinfo.WindowStyle = ProcessWindowStyle.Hidden;
			p.StartInfo = startinfo;
			p.Start();
		}
	}
}
