namespace ValdaLor.Services.Common
{
    /// <summary>
    /// Система, з якої надійшла транзакція
    /// </summary>
    public enum TransactionSystems
    {
        ClientApi = 1,
        NewWinTerminal = 2,
        WinTerminalPritenia = 3
    }

    /// <summary>
    /// Статус транзакції
    /// </summary>
    public enum TransactionStatus
    {
        Waiting = 0,
        InProcess = 1,
        Accepted = 2,
        Success = 3,
        Declined = 4,
        Failure = 5
    }

    /// <summary>
    /// Тип транзакції
    /// </summary>
    public enum TransactionType
    {
        Payment = 1,
        Debit = 2,
        Prepare = 3
    }

    /// <summary>
    /// Операція над транзакцією
    /// </summary>
    public enum TransactionOperation
    {
        CheckPayment = 1,
        Authorization = 2,
        Payment = 3,
        PaymentConfirm = 4,
        PaymentReject = 5,
        BatchWaitingCheck = 6,
        PaySearchTransfer = 7
    }

    /// <summary>
    /// Вид оплати
    /// </summary>
    public enum PaymentType
    {
        Cash = 1,
        Cashless = 2,
        Voucher = 3
    }

    public enum Currency
    {
        UAH = 980
    }
}
