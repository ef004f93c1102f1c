namespace ValdaLor.Clients.ClientAPI.UserControl
{
    /// <summary>
    /// Рівень події терміналу, що надсилається з синхронізацією (TerminalLogInfo.Type)
    /// </summary>
    public enum TerminalLogType
    {
        Error = 1,
        Critical = 2
    }
}
