using Newtonsoft.Json.Linq;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;

/// <summary>data.json: what the server knows from the start</summary>
class Data
{
    public List<Operator> Operators;
    public TransactionSystems ObjectSystem;
    public SystemConfig Config;
    public MerchantConfig Merchants;
    public List<ErrorMessage> ErrorMessages;
    public List<ServiceInfo> Services;
    public List<KnownAccount> Accounts;
    public List<Parcel> Parcels;
    public List<Transfer> Transfers;
}

class Operator
{
    public int UserId;
    public string Login;
    public string Password;
    public string Name;
    public int Terminal;
}

/// <summary>
/// A service payments are accepted for. Its accounts are checked by Kind (Parcel: the web-shop
/// parcels; TransferSend / TransferReceive: money transfers), else among the known accounts and
/// bills, else by AccountPattern, else against the lines of the Catalog file.
/// </summary>
class ServiceInfo
{
    public int ServiceId;
    public string Name;
    public string Kind;
    public string AccountPattern;
    public string Catalog;
}

/// <summary>An account of a service; Info becomes the AccountInfo XML; Amount, when set, is the only sum payable (once)</summary>
class KnownAccount
{
    public int ServiceId;
    public string Account;
    public JObject Info;
    public decimal? Amount;
    public List<BillProduct> Products;
}

class BillProduct
{
    public int ServiceId;
    public string Name;
    public string Account;
    public decimal Debt;
    public List<BillMeter> Meters = new List<BillMeter>();
}

class BillMeter
{
    public string Id;
    public string Name;
    public decimal Tariff;
    public decimal OldValue;
    public string Unit;
}

class Parcel
{
    public string ParcelId;
    public string Phone;
    public decimal Amount;
    public string ProductId;
    public string ReceiptId;
    public JObject Info;
}

class Transfer
{
    public long Number;
    public string PayerName;
    public string PayeeName;
    public DateTime DateSend;
    public decimal Amount;
    /// <summary>The payment that sent it through a terminal (0 for the transfers of data.json)</summary>
    public long SendTransactionId;
}

/// <summary>The state file: what the server was told, and the terminals' keys</summary>
class State
{
    public Dictionary<int, string> Certs = new Dictionary<int, string>();
    public Dictionary<string, string> Passwords = new Dictionary<string, string>();
    public Dictionary<string, SignedIn> Tokens = new Dictionary<string, SignedIn>();
    public List<Session> Sessions = new List<Session>();
    public List<Record> Transactions = new List<Record>();
    public List<Transfer> Transfers = new List<Transfer>();
    public List<StatusRecord> Statuses = new List<StatusRecord>();
    public List<ZRecord> ZReports = new List<ZRecord>();
}

class SignedIn
{
    public string Login;
    public int Terminal;
    public int UserId;
    public string UserName;
}

class Session
{
    public int SessionId;
    public int Terminal;
    public int UserId;
    public string UserName;
    public Guid SessionUID;
    public DateTime DateFrom;
    public DateTime? DateTo;
    public decimal IncomingBalance;
    public decimal OutgoingBalance;
}

class Record
{
    public long TransactionId;
    public long RequestId;
    public Guid GUID;
    public int Terminal;
    public int SessionId;
    public int UserId;
    public int ServiceId;
    public string Account;
    public decimal Amount;
    public decimal Commission;
    public decimal Total;
    public DateTime DateInput;
    public TransactionStatus Status;
    public bool Cancelled;
    public ItemCollection RequestItems;
    public ItemCollection ResponseItems;
    public SumCollection Sum;
}

class StatusRecord
{
    public DateTime DateReceived;
    public TerminalStatus Status;
}

class ZRecord
{
    public DateTime DateReceived;
    public int Terminal;
    public zReport Report;
}

/// <summary>Body of Session/OpenCollectionSession (the client's class imports a library the server has not)</summary>
class OpenCollectSessionRequest
{
    public Guid SessionUID;
    public decimal OutgoingBalance;
    public decimal IncomingBalance;
}

/// <summary>A refused call: HTTP status and a message for {"Message": ...}</summary>
class Refusal : Exception
{
    public int Status;
    public Refusal(int status, string message) : base(message) { Status = status; }
}
