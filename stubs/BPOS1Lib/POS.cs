// Stand-in for the bank POS terminal driver: the terminal is whatever listens on address:port (a
// TCP connection that opens counts as the terminal answering), and the card payments it approves
// are kept in a journal file in the folder given to the constructor, from which the X/Z reports
// are made.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using BPOS1Lib.Models;

namespace BPOS1Lib
{
    /// <summary>
    /// Банківський POS-термінал за адресою address:port.
    /// Журнал: &lt;folder&gt;/pos-journal.txt, рядок на подію, поля через ';':
    /// "PURCHASE;yyyy-MM-dd HH:mm:ss;мерчант;сума в копійках;RRN;маскована картка;TerminalID" та
    /// "Z;yyyy-MM-dd HH:mm:ss;мерчант" (Z-звіт закриває період мерчанта: до звітів ідуть покупки після його останнього Z).
    /// </summary>
    public class POS
    {
        public delegate void ConnectionHandler(bool connected);
        public delegate void PrintOnRroHandler(string text, string text2);

        /// <summary>Результат перевірки зв'язку з терміналом</summary>
        public event ConnectionHandler connectionState;
        /// <summary>Текст X/Z-звіту для друку на РРО: text - звіт, text2 - короткий підсумок</summary>
        public event PrintOnRroHandler PrintOnRro;

        public POSStatus PosStatus { get; private set; } = new POSStatus();

        private static readonly object locker = new object();
        private static readonly Random random = new Random();

        private readonly string journal;
        private readonly string address;
        private readonly string port;

        public POS(string folder, string address, string port)
        {
            this.journal = Path.Combine(folder, "pos-journal.txt");
            this.address = address;
            this.port = port;
        }

        public async Task CheckConnection()
        {
            PosStatus = new POSStatus();
            bool connected = await Connect(PosStatus);
            connectionState?.Invoke(connected);
        }

        /// <summary>
        /// Оплата карткою на суму amount (грн) на мерчанта merchant
        /// </summary>
        public async Task Purchase(decimal amount, int merchant)
        {
            POSStatus status = new POSStatus();
            if (await Connect(status))
            {
                try
                {
                    DateTime now = DateTime.Now;
                    status.TerminalID = TerminalId(merchant);
                    status.DateTime = now.ToString("yyMMddHHmmss");
                    lock (locker)
                    {
                        int number = ReadJournal().Count(r => r[0] == "PURCHASE") + 1;
                        status.Rrn = now.ToString("yy").Substring(1) + now.DayOfYear.ToString("000") + now.ToString("HH") + (number % 1000000).ToString("000000");
                        lock (random)
                            status.CardPan = "4" + random.Next(100000).ToString("00000") + "******" + random.Next(10000).ToString("0000");
                        File.AppendAllText(journal, string.Join(";", "PURCHASE", now.ToString("yyyy-MM-dd HH:mm:ss"), merchant,
                            (long)Math.Round(amount * 100m), status.Rrn, status.CardPan, status.TerminalID) + Environment.NewLine);
                    }
                    status.LastErrorDescription = "Оплату схвалено";
                }
                catch (Exception ex)
                {
                    status.LastErrorCode = -1;
                    status.LastErrorDescription = ex.Message;
                }
            }
            PosStatus = status;
        }

        /// <summary>
        /// X-звіт (без закриття періоду) по всіх мерчантах термінала
        /// </summary>
        public Task XBalance()
        {
            return Task.Run(() => Balance("X-ЗВІТ", null));
        }

        /// <summary>
        /// Z-звіт мерчанта merchant; закриває його період
        /// </summary>
        public Task ZBalance(int merchant)
        {
            return Task.Run(() => Balance("Z-ЗВІТ", merchant));
        }

        private void Balance(string title, int? zMerchant)
        {
            POSStatus status = new POSStatus();
            string text = "";
            string text2 = "";
            List<string> terminals = new List<string>();
            try
            {
                DateTime now = DateTime.Now;
                lock (locker)
                {
                    List<string[]> records = ReadJournal();
                    IEnumerable<int> merchants = zMerchant.HasValue ? new[] { zMerchant.Value }
                        : new[] { 1, 2 }.Union(records.Select(r => int.Parse(r[2]))).OrderBy(m => m);

                    foreach (int merchant in merchants)
                    {
                        // Покупки мерчанта після його останнього Z-звіту
                        int lastZ = records.FindLastIndex(r => r[0] == "Z" && r[2] == merchant.ToString());
                        List<string[]> purchases = records.Skip(lastZ + 1).Where(r => r[0] == "PURCHASE" && r[2] == merchant.ToString()).ToList();
                        long amount = purchases.Sum(r => long.Parse(r[3]));
                        terminals.Add(TerminalId(merchant));

                        status.TotalsDebitNum += purchases.Count;
                        status.TotalsDebitAmt += amount;
                        // Скасувань цей термінал не проводить: TotalsCancelledAmt/Num лишаються 0

                        text += title + Environment.NewLine
                            + "Термінал: " + TerminalId(merchant) + "  Мерчант: " + merchant + Environment.NewLine
                            + "Період з: " + (lastZ >= 0 ? records[lastZ][1] : purchases.Count > 0 ? purchases[0][1] : "-") + Environment.NewLine
                            + "       по: " + now.ToString("yyyy-MM-dd HH:mm:ss") + Environment.NewLine
                            + "----------------------------------------" + Environment.NewLine;
                        foreach (string[] p in purchases)
                            text += p[1] + "  RRN " + p[4] + Environment.NewLine
                                + "  " + p[5] + "  " + Money(long.Parse(p[3])) + " грн" + Environment.NewLine;
                        text += "----------------------------------------" + Environment.NewLine
                            + "ОПЛАТА      кількість: " + purchases.Count + "  сума: " + Money(amount) + " грн" + Environment.NewLine
                            + "СКАСУВАННЯ  кількість: 0  сума: 0.00 грн" + Environment.NewLine
                            + Environment.NewLine;

                        text2 += title + " " + TerminalId(merchant) + " " + now.ToString("dd.MM.yyyy HH:mm") + ": оплат "
                            + purchases.Count + " на " + Money(amount) + " грн" + Environment.NewLine;
                    }

                    if (zMerchant.HasValue)
                        File.AppendAllText(journal, string.Join(";", "Z", now.ToString("yyyy-MM-dd HH:mm:ss"), zMerchant.Value) + Environment.NewLine);
                }

                status.TerminalID = string.Join(",", terminals);
                status.DateTime = now.ToString("yyMMddHHmmss");
                status.LastErrorDescription = title + " сформовано";
            }
            catch (Exception ex)
            {
                status.LastErrorCode = -1;
                status.LastErrorDescription = ex.Message;
            }
            PosStatus = status;

            if (status.LastErrorCode == 0)
                PrintOnRro?.Invoke(text, text2);
        }

        private async Task<bool> Connect(POSStatus status)
        {
            try
            {
                using (TcpClient client = new TcpClient())
                    await client.ConnectAsync(address, int.Parse(port));
                status.LastErrorCode = 0;
                status.LastErrorDescription = "Термінал на зв'язку";
                return true;
            }
            catch (SocketException ex)
            {
                status.LastErrorCode = (int)ex.SocketErrorCode;
                status.LastErrorDescription = "Немає зв'язку з терміналом " + address + ":" + port + ": " + ex.Message;
            }
            catch (Exception ex)
            {
                status.LastErrorCode = -1;
                status.LastErrorDescription = "Немає зв'язку з терміналом " + address + ":" + port + ": " + ex.Message;
            }
            return false;
        }

        private List<string[]> ReadJournal()
        {
            if (!File.Exists(journal))
                return new List<string[]>();
            return File.ReadAllLines(journal).Where(l => l.Length > 0).Select(l => l.Split(';')).ToList();
        }

        private static string TerminalId(int merchant)
        {
            // Мерчант 1 - SHP02281, мерчант 2 - FC2A0002 (як у меню Z-звітів програми)
            switch (merchant)
            {
                case 1: return "SHP02281";
                case 2: return "FC2A0002";
                default: return "T" + merchant.ToString("0000000");
            }
        }

        private static string Money(long kopecks)
        {
            return (kopecks / 100m).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
