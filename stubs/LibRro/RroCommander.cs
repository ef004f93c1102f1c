// Stand-in for the fiscal printer (RRO) driver: instead of a device it writes what it would print
// and display to a text file, one file per day.
using System;
using System.IO;
using System.Threading;

namespace LibRro
{
    /// <summary>
    /// Фіскальний реєстратор (РРО). Все, що надруковано чи показано на дисплеї, дописується у файл
    /// &lt;папка LibRro.dll&gt;/rro/yyyy-MM-dd.txt, рядок на рядок:
    /// "HH:mm:ss PRINT текст" для кожного рядка чека, "HH:mm:ss DISPLAY n текст" для рядка n дисплея,
    /// "HH:mm:ss CLOSE" після Close().
    /// </summary>
    public class RroCommander
    {
        private static readonly object locker = new object();

        private readonly string folder;

        /// <summary>
        /// Скільки разів пробувати записати, коли пристрій (файл) зайнятий; між спробами 100 мс
        /// </summary>
        public int waitTimes { get; set; } = 1;

        public RroCommander()
        {
            folder = Path.Combine(Path.GetDirectoryName(typeof(RroCommander).Assembly.Location), "rro");
            Directory.CreateDirectory(folder);
        }

        public void PrintNewText(string[] lines)
        {
            string time = DateTime.Now.ToString("HH:mm:ss");
            string text = "";
            foreach (string line in lines)
                text += time + " PRINT " + line + Environment.NewLine;
            Write(text);
        }

        public void DisplayText(string text, int line)
        {
            Write(DateTime.Now.ToString("HH:mm:ss") + " DISPLAY " + line + " " + text + Environment.NewLine);
        }

        public void Close()
        {
            Write(DateTime.Now.ToString("HH:mm:ss") + " CLOSE" + Environment.NewLine);
        }

        private void Write(string text)
        {
            string file = Path.Combine(folder, DateTime.Now.ToString("yyyy-MM-dd") + ".txt");
            for (int attempt = 1; ; attempt++)
            {
                try
                {
                    lock (locker)
                        File.AppendAllText(file, text);
                    return;
                }
                catch (IOException)
                {
                    if (attempt >= waitTimes)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }
    }
}
