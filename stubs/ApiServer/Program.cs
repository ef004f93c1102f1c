/*
 * Stand-in for the payment operator's processing server that WinTerminal calls through
 * src/WinHost/Client/HostClient.cs (ApiUrl of src/App.config, http://127.0.0.1:5080/api/): HTTP with
 * JSON (Json.NET default settings), the contract types compiled from src/Services and
 * src/ClientAPI/Models/ChangePasswordModel.cs. It signs operators in, serves the terminal's
 * configuration, checks accounts, bills, web-shop parcels and money transfers, verifies and records
 * payments in the terminal's collection sessions and reports on them, all from data.json and what it
 * is told; what it is told is kept in the state file.
 *
 * Usage: dotnet ApiServer.dll PORT [STATE_FILE]   (default state file: state.json beside data.json)
 */
using System.Globalization;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Pkcs;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;

var inv = CultureInfo.InvariantCulture;
int port = int.Parse(args[0]);
string dir = AppContext.BaseDirectory;
string statePath = args.Length > 1 ? args[1] : Path.Combine(dir, "state.json");
var data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(Path.Combine(dir, "data.json")));
var state = File.Exists(statePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(statePath)) : new State();

// The key and certificate of each terminal, made once and kept in the state file
var certs = new Dictionary<int, X509Certificate2>();
foreach (int terminal in data.Operators.Select(o => o.Terminal).Distinct())
{
    if (!state.Certs.ContainsKey(terminal))
    {
        using var rsa = RSA.Create(2048);
        var request = new CertificateRequest("CN=Terminal " + terminal, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
        request.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature, true));
        request.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.2.804.2.1.1.1.1.3.1.1") }, false));
        using var made = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(5));
        state.Certs[terminal] = Convert.ToBase64String(made.ExportPkcs12(Pkcs12ExportPbeParameters.Pkcs12TripleDesSha1, "gardatro" + terminal));
    }
    certs[terminal] = X509CertificateLoader.LoadPkcs12(Convert.FromBase64String(state.Certs[terminal]), "gardatro" + terminal);
}
Save();

var serverKeys = new Dictionary<string, string>();
var listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("Processing server stand-in on http://127.0.0.1:" + port + "/api/, state " + statePath);

while (true)
{
    var ctx = listener.GetContext();
    try
    {
        Reply(ctx, 200, Handle(ctx));
    }
    catch (Refusal r)
    {
        Reply(ctx, r.Status, new { Message = r.Message });
    }
    catch (Exception e)
    {
        Console.WriteLine(e);
        Reply(ctx, 500, new { Message = e.Message });
    }
}

object Handle(HttpListenerContext ctx)
{
    string raw = ctx.Request.RawUrl;
    string path = raw.Split('?')[0];
    if (!path.StartsWith("/api/", StringComparison.OrdinalIgnoreCase))
        throw new Refusal(404, "Невідомий шлях " + path);
    string call = path.Substring(5).TrimEnd('/').ToLowerInvariant();
    var q = new Dictionary<string, string>();
    foreach (var pair in raw.Contains('?') ? raw.Substring(raw.IndexOf('?') + 1).Split('&', StringSplitOptions.RemoveEmptyEntries) : new string[0])
    {
        var kv = pair.Split('=', 2);
        q[Uri.UnescapeDataString(kv[0]).ToLowerInvariant()] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1]) : "";
    }
    string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
    Console.WriteLine(ctx.Request.HttpMethod + " " + path);

    if (call == "auth/signinfirst")
    {
        string key = Convert.ToBase64String(RandomNumberGenerator.GetBytes(32));
        serverKeys[Arg(q, "login") + "|" + Arg(q, "objectid")] = key;
        return new SignInFirst { ServerKey = key };
    }
    if (call == "auth/signinsecond")
    {
        string login = Arg(q, "login"), objectId = Arg(q, "objectid");
        serverKeys.Remove(login + "|" + objectId, out string key);
        var op = data.Operators.FirstOrDefault(o => o.Login == login && o.Terminal.ToString() == objectId);
        if (key == null || op == null || KeyHash(PasswordOf(op), key) != Arg(q, "passwordhash").Replace(' ', '+'))
            throw new Refusal(401, "Невірний логін, пароль або номер терміналу");
        string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
        state.Tokens[token] = new SignedIn { Login = op.Login, Terminal = op.Terminal, UserId = op.UserId, UserName = op.Name };
        Save();
        return new LoginResponse
        {
            UserId = op.UserId,
            UserName = op.Name,
            CollectSessionId = CurrentSession(op.Terminal)?.SessionId ?? 0,
            CertificateSerialNumber = certs[op.Terminal].SerialNumber,
            ObjectSystem = data.ObjectSystem,
            AccessToken = token
        };
    }

    string auth = ctx.Request.Headers["Authorization"];
    if (auth == null || !auth.StartsWith("Bearer ") || !state.Tokens.TryGetValue(auth.Substring(7).Trim(), out var who))
        throw new Refusal(401, "Потрібна авторизація: увійдіть у програму знову");

    switch (call)
    {
        case "auth/cert":
            return new CertResponse { Cert = state.Certs[who.Terminal] };

        case "account/changepassword":
        {
            var op = data.Operators.First(o => o.Login == who.Login);
            bool ok = PasswordOf(op) == Arg(q, "oldpassword") && Arg(q, "newpassword") != "";
            if (ok)
            {
                state.Passwords[op.Login] = Arg(q, "newpassword");
                Save();
            }
            return new ChangePasswordResponse { result = ok };
        }

        case "operation/dotransaction":
            return DoTransaction(who, body);

        case "profile/getconfig":
            return data.Config;
        case "profile/geterrormessages":
            return data.ErrorMessages.Where(m => m.Lang == Arg(q, "lang")).ToList();
        case "profile/getmerchants":
            return data.Merchants;
        case "commission/getcommissionprofile":
            return data.Config.CommissionProfile;
        case "profile/getterminalservicecommissions":
        {
            int serviceId = int.Parse(Arg(q, "serviceid"));
            var config = data.Config.CommissionProfile.CommissionConfig;
            var bindings = config.Bindings.Where(b => b.ServiceId == serviceId).ToList();
            return new CommissionConfig { Bindings = bindings, Commissions = config.Commissions.Where(c => bindings.Any(b => b.CommissionId == c.CommissionId)).ToList() };
        }

        case "behaivor/getfiledropdownlist":
            return Catalog(Arg(q, "autocompletecatalog"));
        case "behaivor/getfiledropdownlisthashed":
        {
            byte[] file = Catalog(Arg(q, "autocompletecatalog"));
            return Convert.ToBase64String(MD5.HashData(file)) == Arg(q, "hash").Replace(' ', '+') ? new byte[0] : file;
        }
        case "behaivor/processstatus":
            state.Statuses.Add(new StatusRecord { DateReceived = DateTime.Now, Status = JsonConvert.DeserializeObject<TerminalStatus>(body) });
            Save();
            return new ProcessStatusResult { status = 1 };
        case "behaivor/clientservicesget":
        {
            string msisdn = JsonConvert.DeserializeObject<string>(body);
            return state.Transactions.Where(r => r.Terminal == who.Terminal && Paid(r) && (r.Account == msisdn || r.RequestItems["Phone"] == msisdn))
                .OrderByDescending(r => r.DateInput)
                .GroupBy(r => (r.ServiceId, r.Account)).Select(g => g.First())
                .Select(r => new ClientServiceInfo { ServiceId = r.ServiceId, Account = r.Account, LastPaymentDate = r.DateInput, BankingDetails = r.RequestItems["BankingDetails"] })
                .ToList();
        }

        case "collection/getcollectionoperations":
        {
            int sessionId = int.Parse(Arg(q, "collectsessionid"));
            return Records(who).Where(r => r.SessionId == sessionId).Select(Operation).ToList();
        }
        case "collection/getcollectionreport":
            return Report(who, int.Parse(Arg(q, "collectsessionid")));
        case "collection/getsearchoperations":
        {
            var search = JsonConvert.DeserializeObject<SearchRequest>(body);
            return Records(who).Where(r => r.DateInput >= search.DateFrom && r.DateInput <= search.DateTo
                    && (search.SearchKey == "Account" ? r.Account == search.SearchValue
                        : search.SearchKey == "TransactionId" ? r.TransactionId.ToString() == search.SearchValue : true))
                .Select(Operation).ToList();
        }
        case "collection/getoperationparameters":
        {
            var r = Find(who, Arg(q, "operationid"));
            var items = new ItemCollectionResponse();
            foreach (var i in r.RequestItems.Concat(r.ResponseItems))
                items.AddorUpdate(i.Name, i.Value);
            items.AddorUpdate("Account", r.Account);
            items.AddorUpdate("Amount", Money(r.Amount));
            items.AddorUpdate("Commission", Money(r.Commission));
            items.AddorUpdate("Total", Money(r.Total));
            items.AddorUpdate("DateInput", r.DateInput.ToString("yyyy-MM-dd HH:mm:ss", inv));
            items.AddorUpdate("ServiceId", r.ServiceId.ToString());
            items.AddorUpdate("TransactionId", r.TransactionId.ToString());
            items.AddorUpdate("RequestId", r.RequestId.ToString());
            items.AddorUpdate("ProviderName", ServiceName(r.ServiceId));
            return items;
        }

        case "transaction/docancel":
        {
            var r = Find(who, Arg(q, "transactionid"));
            if (!Paid(r))
                throw new Refusal(400, r.Cancelled ? "Платіж уже скасовано" : "Платіж не проведено, скасовувати нічого");
            r.Cancelled = true;
            Save();
            return "OK";
        }
        case "transaction/gettransactionrecalculation":
        {
            var r = Find(who, Arg(q, "transactionid"));
            return new TransactionRecalculation
            {
                TransactionId = r.TransactionId,
                TerminalId = r.Terminal,
                ServiceId = r.ServiceId,
                AmountOriginal = r.Total,
                AmountTotal = r.Amount,
                ProjectedCommissionClient = r.Commission,
                OperationId = 1,
                Cash = 1
            };
        }

        case "session/getcollectionsession":
            return new CollectionSessionResponse { Status = CurrentSession(who.Terminal)?.SessionId ?? 0 };
        case "session/opencollectionsession":
        {
            var open = JsonConvert.DeserializeObject<OpenCollectSessionRequest>(body);
            var old = CurrentSession(who.Terminal);
            if (old != null)
            {
                old.OutgoingBalance = open.OutgoingBalance;
                old.DateTo = DateTime.Now;
            }
            var session = new Session
            {
                SessionId = state.Sessions.Count == 0 ? 1 : state.Sessions.Max(s => s.SessionId) + 1,
                Terminal = who.Terminal,
                UserId = who.UserId,
                UserName = who.UserName,
                SessionUID = open.SessionUID,
                DateFrom = DateTime.Now,
                IncomingBalance = open.IncomingBalance
            };
            state.Sessions.Add(session);
            Save();
            return new OpenCollectionResponse { Status = session.SessionId };
        }

        case "report/z":
            state.ZReports.Add(new ZRecord { DateReceived = DateTime.Now, Terminal = who.Terminal, Report = JsonConvert.DeserializeObject<zReport>(body) });
            Save();
            return "OK";
    }
    throw new Refusal(404, "Невідомий виклик " + path);
}

TransactionResponse DoTransaction(SignedIn who, string body)
{
    var req = JsonConvert.DeserializeObject<TransactionRequest>(body);
    // DateInput as the client's clock wrote it (yyyy-MM-ddTHH:mm:ss...), which is what it signed
    string date = ((string)JsonConvert.DeserializeObject<JObject>(body, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None })["DateInput"]).Substring(0, 19).Replace('T', ' ');
    var service = data.Services.FirstOrDefault(s => s.ServiceId == req.ServiceId);

    switch (req.Operation)
    {
        case TransactionOperation.CheckPayment:
        case TransactionOperation.Authorization:
        case TransactionOperation.Payment when req.Type == TransactionType.Prepare:
        {
            if (service == null)
                return Declined("SERVICE_NOT_FOUND");
            var found = Lookup(service, req.Items["Account"] ?? "");
            return found.Error != null ? Declined(found.Error) : new TransactionResponse { Status = TransactionStatus.Success, Items = found.Items };
        }

        case TransactionOperation.Payment:
        {
            if (service == null)
                return Declined("SERVICE_NOT_FOUND");
            string account = req.Items.Find(i => i.Name == "Account")?.Value;
            var sum = req.Sum?.Find(s => s.PaymentType == PaymentType.Cash || s.PaymentType == PaymentType.Voucher) ?? req.Sum?.FirstOrDefault();
            decimal amount = sum?.Amount ?? 0m;
            string buffer = req.RequestId + ";" + req.System + ";" + req.ServiceId + ";" + req.ObjectId + ";"
                + amount.ToString("##.00", inv) + ";" + date + ";" + account;
            if (req.Items["AvtorBuffer"] != buffer || !SignatureOk(who.Terminal, req.Items["AvtorSign"], buffer))
                return Declined("INVALID_SIGNATURE");
            var session = CurrentSession(who.Terminal);
            if (session == null)
                return Declined("SESSION_NOT_FOUND");
            var found = Lookup(service, account ?? "");
            if (found.Error != null)
                return Declined(found.Error);
            if (found.Amount != null && Math.Abs(amount) != found.Amount)
                return Declined("AMOUNT_INVALID");

            var r = new Record
            {
                TransactionId = state.Transactions.Count == 0 ? 1000001 : state.Transactions.Max(t => t.TransactionId) + 1,
                RequestId = req.RequestId,
                GUID = req.GUID,
                Terminal = who.Terminal,
                SessionId = session.SessionId,
                UserId = who.UserId,
                ServiceId = req.ServiceId,
                Account = account,
                Amount = amount,
                Commission = sum?.Commission ?? 0m,
                Total = amount + (sum?.Commission ?? 0m),
                DateInput = DateTime.ParseExact(date, "yyyy-MM-dd HH:mm:ss", inv),
                Status = TransactionStatus.Accepted,
                RequestItems = req.Items,
                Sum = req.Sum,
                ResponseItems = new ItemCollection()
            };
            r.ResponseItems.AddRange(found.Items.Where(i => i.Name != "Products" && i.Name != "ProviderInfo"));
            r.ResponseItems.AddorUpdate("ServiceName", service.Name);
            r.ResponseItems.AddorUpdate("ResponseDetail", "Платіж прийнято");
            // The receipt template the client asked for, so its receipt of this payment uses it
            if (req.Items["ReceiptTemplateId"] != null)
                r.ResponseItems.AddorUpdate("ReceiptTemplateId", req.Items["ReceiptTemplateId"]);
            if (service.Kind == "TransferSend")
            {
                var t = new Transfer
                {
                    Number = RandomNumberGenerator.GetInt32(100000000, int.MaxValue) + 4000000000L,
                    PayerName = req.Items["PayerName"] ?? "",
                    PayeeName = req.Items["PayeeName"] ?? "",
                    DateSend = r.DateInput.Date,
                    Amount = amount,
                    SendTransactionId = r.TransactionId
                };
                state.Transfers.Add(t);
                r.ResponseItems.AddorUpdate("Number", t.Number.ToString());
            }
            state.Transactions.Add(r);
            Save();
            return Response(r);
        }

        case TransactionOperation.PaymentConfirm:
        {
            var r = Records(who).FirstOrDefault(t => t.TransactionId.ToString() == req.Items["TransactionId"]);
            if (r == null)
                return Declined("TRANSACTION_NOT_FOUND");
            if (r.Status == TransactionStatus.Accepted && !r.Cancelled)
            {
                r.Status = TransactionStatus.Success;
                r.ResponseItems.AddorUpdate("ResponseDetail", "Платіж проведено");
                Save();
            }
            return Paid(r) ? Response(r) : Declined("TRANSACTION_DECLINED", r.TransactionId);
        }

        case TransactionOperation.PaymentReject:
        {
            var r = Records(who).FirstOrDefault(t => t.TransactionId.ToString() == req.Items["TransactionId"]);
            if (r == null)
                return Declined("TRANSACTION_NOT_FOUND");
            if (r.Status == TransactionStatus.Accepted)
            {
                r.Status = TransactionStatus.Declined;
                r.ResponseItems.AddorUpdate("ResponseDetail", "Платіж відхилено");
                Save();
            }
            return Response(r);
        }

        case TransactionOperation.BatchWaitingCheck:
        {
            var r = Records(who).LastOrDefault(t => t.RequestId.ToString() == req.Items["RequestId"]);
            return r == null ? Declined("TRANSACTION_NOT_FOUND") : Response(r);
        }

        case TransactionOperation.PaySearchTransfer:
        {
            string name = (req.Items["Name"] ?? "").Trim();
            var t = req.Items["SearchBy"] == "Number"
                ? OpenTransfers().FirstOrDefault(x => x.Number.ToString() == (req.Items["Number"] ?? "").Trim())
                : OpenTransfers().FirstOrDefault(x => (string.Equals(x.PayeeName, name, StringComparison.OrdinalIgnoreCase) || string.Equals(x.PayerName, name, StringComparison.OrdinalIgnoreCase))
                    && x.DateSend.ToString("yyyy-MM-dd", inv) == req.Items["Date"]);
            return t == null ? Declined("TRANSFER_NOT_FOUND") : new TransactionResponse { Status = TransactionStatus.Success, Items = TransferItems(t) };
        }
    }
    return Declined("INVALID_OPERATION");
}

// The account of a service as the server knows it: an error code, or the items that describe it
// (Description, AccountInfo, Products, ProviderInfo, ...) and the one payable amount if it has one
(string Error, ItemCollection Items, decimal? Amount) Lookup(ServiceInfo service, string account)
{
    var items = new ItemCollection();
    if (service.Kind == "Parcel")
    {
        var p = data.Parcels.FirstOrDefault(x => x.ParcelId == account);
        if (p == null)
            return ("ORDER_NOT_FOUND", items, null);
        if (PaidFor(service.ServiceId, account).Any())
            return ("ALREADY_PAID", items, null);
        var info = Xml("AccountInfo", p.Info);
        items.AddorUpdate("Description", "Замовлення № " + account);
        items.AddorUpdate("AccountInfo", info.ToString(SaveOptions.DisableFormatting));
        items.AddorUpdate("ProviderInfo", new XElement("ProviderInfo",
            new XElement("Products", new XElement("Product",
                new XElement("Phone", p.Phone),
                new XElement("PaymentAmount", Money(p.Amount)),
                new XElement("ProductId", p.ProductId),
                new XElement("ReceiptId", p.ReceiptId))),
            info).ToString(SaveOptions.DisableFormatting));
        return (null, items, p.Amount);
    }
    if (service.Kind == "TransferReceive")
    {
        var t = OpenTransfers().FirstOrDefault(x => x.Number.ToString() == account);
        if (t == null)
            return ("TRANSFER_NOT_FOUND", items, null);
        items = TransferItems(t);
        items.AddorUpdate("Description", "Переказ № " + account);
        return (null, items, t.Amount);
    }

    var known = data.Accounts.FirstOrDefault(a => a.ServiceId == service.ServiceId && a.Account == account);
    if (known != null)
    {
        if (known.Amount != null && PaidFor(service.ServiceId, account).Any())
            return ("ALREADY_PAID", items, null);
        items.AddorUpdate("Description", service.Name + ": " + account);
        if (known.Info != null)
            items.AddorUpdate("AccountInfo", Xml("AccountInfo", known.Info).ToString(SaveOptions.DisableFormatting));
        if (known.Amount != null)
            items.AddorUpdate("Amount", Money(known.Amount.Value));
        if (known.Products != null)
            items.AddorUpdate("Products", new XElement("Products", known.Products.Select(p => new XElement("Product",
                new XElement("ServiceId", p.ServiceId),
                new XElement("Name", new XAttribute("lang", "uk"), p.Name),
                new XElement("Account", p.Account),
                new XElement("Debt", Money(Debt(p))),
                new XElement("Meters", p.Meters.Select(m => new XElement("Meter",
                    new XElement("Id", m.Id),
                    new XElement("Name", new XAttribute("lang", "uk"), m.Name),
                    new XElement("Tariff", Money(m.Tariff)),
                    new XElement("OldValue", Money(m.OldValue)),
                    new XElement("Unit", m.Unit)))))))
                .ToString(SaveOptions.DisableFormatting));
        return (null, items, known.Amount);
    }

    var bill = data.Accounts.Where(a => a.Products != null).FirstOrDefault(a => a.Products.Any(p => p.ServiceId == service.ServiceId && p.Account == account));
    if (bill != null)
    {
        var product = bill.Products.First(p => p.ServiceId == service.ServiceId && p.Account == account);
        items.AddorUpdate("Description", product.Name + ": " + account);
        if (bill.Info != null)
            items.AddorUpdate("AccountInfo", Xml("AccountInfo", bill.Info).ToString(SaveOptions.DisableFormatting));
        items.AddorUpdate("Debt", Money(Debt(product)));
        return (null, items, null);
    }

    if (service.AccountPattern != null)
    {
        if (!Regex.IsMatch(account, service.AccountPattern))
            return ("INVALID_ACCOUNT", items, null);
        items.AddorUpdate("Description", service.Name + ": " + account);
        return (null, items, null);
    }

    if (service.Catalog != null)
    {
        // The client sends the number of the chosen line as the account (or the line itself)
        var lines = File.ReadAllLines(Path.Combine(dir, service.Catalog)).Where(l => l.Trim() != "").ToArray();
        string line = int.TryParse(account, out int index) && index >= 0 && index < lines.Length ? lines[index] : lines.FirstOrDefault(l => l == account);
        if (line == null)
            return ("ACCOUNT_NOT_FOUND", items, null);
        items.AddorUpdate("Description", service.Name + ": " + line);
        return (null, items, null);
    }

    return ("ACCOUNT_NOT_FOUND", items, null);
}

ItemCollection TransferItems(Transfer t)
{
    var items = new ItemCollection();
    items.AddorUpdate("Number", t.Number.ToString());
    items.AddorUpdate("PayerName", t.PayerName);
    items.AddorUpdate("PayeeName", t.PayeeName);
    items.AddorUpdate("DateSend", t.DateSend.ToString("yyyy-MM-dd", inv));
    items.AddorUpdate("Amount", Money(t.Amount));
    items.AddorUpdate("Account", t.Number.ToString());
    return items;
}

// Transfers that can be paid out: those of data.json and those sent through a terminal (by a payment
// still standing), less those already paid out
IEnumerable<Transfer> OpenTransfers()
{
    int receive = data.Services.First(s => s.Kind == "TransferReceive").ServiceId;
    return data.Transfers
        .Concat(state.Transfers.Where(t => state.Transactions.Any(r => r.TransactionId == t.SendTransactionId && Paid(r))))
        .Where(t => !PaidFor(receive, t.Number.ToString()).Any());
}

decimal Debt(BillProduct p) => Math.Max(0m, p.Debt - PaidFor(p.ServiceId, p.Account).Sum(r => r.Amount));

bool Paid(Record r) => !r.Cancelled && (r.Status == TransactionStatus.Accepted || r.Status == TransactionStatus.Success);

IEnumerable<Record> PaidFor(int serviceId, string account) => state.Transactions.Where(r => Paid(r) && r.ServiceId == serviceId && r.Account == account);

IEnumerable<Record> Records(SignedIn who) => state.Transactions.Where(r => r.Terminal == who.Terminal);

Record Find(SignedIn who, string transactionId) =>
    Records(who).FirstOrDefault(r => r.TransactionId.ToString() == transactionId) ?? throw new Refusal(400, "Транзакцію " + transactionId + " не знайдено");

Session CurrentSession(int terminal) => state.Sessions.LastOrDefault(s => s.Terminal == terminal && s.DateTo == null);

decimal Outgoing(Session s) => s.IncomingBalance + state.Transactions.Where(r => r.SessionId == s.SessionId && Paid(r)).Sum(r => r.Total);

CollectionInfo Report(SignedIn who, int sessionId)
{
    var sessions = state.Sessions.Where(s => s.Terminal == who.Terminal).OrderBy(s => s.SessionId).ToList();
    int at = sessions.FindIndex(s => s.SessionId == sessionId);
    if (at < 0)
        throw new Refusal(400, "Сесію інкасації " + sessionId + " не знайдено");
    var session = sessions[at];
    return new CollectionInfo
    {
        PreviousSessionId = at > 0 ? sessions[at - 1].SessionId : 0,
        NextSessionId = at < sessions.Count - 1 ? sessions[at + 1].SessionId : 0,
        UserName = session.UserName,
        DateFrom = session.DateFrom,
        DateTo = session.DateTo ?? DateTime.Now,
        IncomingBalance = session.IncomingBalance,
        OutgoingBalance = session.DateTo == null ? Outgoing(session) : session.OutgoingBalance,
        Items = state.Transactions.Where(r => r.SessionId == sessionId && Paid(r)).GroupBy(r => r.ServiceId)
            .Select(g => new CollectionItem
            {
                ServiceName = ServiceName(g.Key),
                Count = g.Count(),
                Amount = g.Sum(r => r.Amount),
                AmountOriginal = g.Sum(r => r.Amount),
                Debt = 0m,
                AmountTotal = g.Sum(r => r.Total)
            }).ToList()
    };
}

CollectOperation Operation(Record r) => new CollectOperation
{
    ServiceId = r.ServiceId,
    ServiceName = ServiceName(r.ServiceId),
    TransactionId = r.TransactionId,
    Account = r.Account,
    Amount = r.Amount,
    Total = r.Total,
    StatusId = (int)(r.Cancelled ? TransactionStatus.Declined : r.Status),
    StatusName = r.Cancelled ? "Скасовано" : r.Status == TransactionStatus.Success ? "Проведено" : r.Status == TransactionStatus.Accepted ? "Прийнято" : "Відхилено",
    DateInput = r.DateInput,
    CardPan = "",
    ParentTransactionId = "",
    Rrn = "",
    MerchantId = data.Merchants.Bindings.FirstOrDefault(b => b.ServiceId == r.ServiceId)?.MerchantId ?? ""
};

TransactionResponse Response(Record r) =>
    new TransactionResponse { TransactionId = r.TransactionId, Status = r.Cancelled ? TransactionStatus.Declined : r.Status, Items = r.ResponseItems };

TransactionResponse Declined(string errorCode, long transactionId = 0) =>
    new TransactionResponse { Status = TransactionStatus.Declined, ErrorCode = errorCode, TransactionId = transactionId };

bool SignatureOk(int terminal, string sign, string buffer)
{
    if (string.IsNullOrEmpty(sign))
        return false;
    try
    {
        var cms = new SignedCms();
        cms.Decode(Convert.FromBase64String(sign));
        cms.CheckSignature(new X509Certificate2Collection(certs[terminal]), true);
        return cms.ContentInfo.Content.AsSpan().SequenceEqual(Encoding.UTF8.GetBytes(buffer));
    }
    catch (Exception e) when (e is CryptographicException || e is FormatException)
    {
        return false;
    }
}

// Utils.CreateKeyHash of the client: HMAC-SHA256 of the server key, keyed with SHA256 of the password
string KeyHash(string password, string serverKey) =>
    Convert.ToBase64String(HMACSHA256.HashData(SHA256.HashData(Encoding.UTF8.GetBytes(password)), Convert.FromBase64String(serverKey)));

string PasswordOf(Operator op) => state.Passwords.TryGetValue(op.Login, out string changed) ? changed : op.Password;

string ServiceName(int serviceId) => data.Services.FirstOrDefault(s => s.ServiceId == serviceId)?.Name ?? serviceId.ToString();

byte[] Catalog(string name)
{
    string file = Path.Combine(dir, Path.GetFileName(name));
    if (name == "" || !File.Exists(file))
        throw new Refusal(400, "Довідник " + name + " не знайдено");
    return File.ReadAllBytes(file);
}

XElement Xml(string name, JObject fields) => new XElement(name, fields.Properties().Select(p => new XElement(p.Name, (string)p.Value)));

string Money(decimal value) => value.ToString("0.00", inv);

string Arg(Dictionary<string, string> q, string name) => q.TryGetValue(name, out string value) ? value : "";

void Save()
{
    File.WriteAllText(statePath + ".tmp", JsonConvert.SerializeObject(state, Formatting.Indented));
    File.Move(statePath + ".tmp", statePath, true);
}

static void Reply(HttpListenerContext ctx, int status, object value)
{
    byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
    ctx.Response.StatusCode = status;
    ctx.Response.ContentType = "application/json; charset=utf-8";
    ctx.Response.ContentLength64 = bytes.Length;
    ctx.Response.OutputStream.Write(bytes);
    ctx.Response.Close();
}
