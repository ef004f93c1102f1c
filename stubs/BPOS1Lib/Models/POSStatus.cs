// Stand-in for the bank POS terminal driver: the outcome of its last operation (see POS.cs).
namespace BPOS1Lib.Models
{
    /// <summary>
    /// Стан POS-термінала після останньої операції
    /// </summary>
    public class POSStatus
    {
        /// <summary>0 - успішно, інакше код помилки</summary>
        public int LastErrorCode { get; set; }
        public string LastErrorDescription { get; set; }
        /// <summary>Час операції, "yyMMddHHmmss"</summary>
        public string DateTime { get; set; }
        public string TerminalID { get; set; }

        // Покупка
        public string Rrn { get; set; }
        /// <summary>Маскований номер картки</summary>
        public string CardPan { get; set; }

        // X/Z-звіт: суми в копійках
        public long TotalsDebitAmt { get; set; }
        public long TotalsDebitNum { get; set; }
        public long TotalsCancelledAmt { get; set; }
        public long TotalsCancelledNum { get; set; }
    }
}
