/*
 * Keeps a running cash balance that survives restarts. It persists the balance and a per-session
 * operation queue as base64 BinaryFormatter blobs in files. Operate appends an operation to the
 * queue file, and a background thread polls every 100 ms and drains it through TryDequeue. For
 * each operation, ProcessOperation adjusts Cash and SaveBalance writes the whole object to a temp
 * file. Validate then copies that into the session balance file when the change matches the
 * amount, and subscribers of operationComplete get the operation's Guid. Queue entries are only
 * marked picked, never removed, which is what the Get*Cash totals sum.
 */
using ValdaLor.Clients.PRRO;
using ValdaLor.Clients.PRRO.Models;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Newtonsoft.Json;

namespace ValdaLor.Clients.PRRO
{
    [Serializable]
    public class Balance
    {
        /// <summary>
        /// One lock object per instance guards every read-modify-write of the queue and balance
        /// files, so it serializes calls on the same Balance only.
        /// </summary>
        [JsonIgnore]
        private object locker = new object();

        [JsonIgnore]
        private string balanceLocation = UserContext.PrroFolder + "PrroBalance";

        [JsonIgnore]
        private string balanceLocationTemp = UserContext.PrroFolder + "PrroBalanceTemp.bq";

        public Balance()
        {
            Cash = 0.00m;
            Card = 0.00m;
            CashReturn = 0.00m;
            CardReturn = 0.00m;

            // Reading the property may itself create an empty session file when only the temp file
            // exists; an empty or unreadable file falls into the catch and leaves every total at
            // zero.
            if (File.Exists(this.GetBalanceLocation))
            {
                try
                {
                    var balance = (Balance)base64.StringToObject(File.ReadAllText(this.GetBalanceLocation));
                    this.Cash = balance.Cash;
                    this.Card = balance.Card;
                    this.CardReturn = balance.CardReturn;
                    this.CashReturn = balance.CashReturn;
                }
                catch (Exception)
                {
                    this.Cash = 0.00m;
                    this.Card = 0.00m;
                    this.CardReturn = 0.00m;
                    this.CashReturn = 0.00m;
                }
            }

            // Every constructed Balance starts its own polling thread and stores it in the static
            // field below; IsBackground lets the process exit without stopping it.
            operationThread = new Thread(operationPicker);
            operationThread.IsBackground = true;
            operationThread.Start();
        }

        public delegate void operationCompleteDelegate(Guid operationGuid);

        /// <summary>
        /// The event's backing field is excluded from BinaryFormatter, so saving the balance does
        /// not try to serialize its subscribers.
        /// </summary>
        [field: NonSerialized]
        public event operationCompleteDelegate operationComplete;

        [JsonIgnore]
        private static Thread operationThread;

        /// <summary>
        /// Sleeps 100 ms, then processes queued operations one by one until TryDequeue reports
        /// nothing unpicked, and repeats forever on this thread.
        /// </summary>
        private void operationPicker()
        {
            while (true)
            {
                Thread.Sleep(100);
                Operation operation;

                while (TryDequeue(out operation))
                {
                    ProcessOperation(operation);
                }
            }
        }

        private void ProcessOperation(Operation operation)
        {
            // Only Cash changes; Card, CashReturn and CardReturn keep what the constructor loaded.
            // Any other operation type leaves Cash as it is but is still saved and validated.
            switch (operation.operationType)
            {
                case OperationType.Cash:
                    Cash += operation.amount;
                    break;

                case OperationType.CashIncome:
                    Cash += operation.amount;
                    break;

                case OperationType.CashOutgoing:
                    // The amount is added, so an outgoing operation lowers Cash only when its
                    // amount is negative; GetOutgoingCash flips the sign of the summed amounts
                    // back.
                    Cash += operation.amount;
                    break;

                case OperationType.CashReturn:
                    // For example, Cash 100 and a CashReturn of 30 give 70.
                    Cash -= operation.amount;
                    break;
            }

            // The event fires when the temp file was written, whether or not Validate committed
            // the new balance.
            if (SaveBalance(operation))
            {
                this.operationComplete?.Invoke(operation.guid);
            }
        }

        public void Operate(Operation operation)
        {
            // Any Guid already on the operation is replaced, so callers learn the id only through
            // operationComplete.
            operation.guid = Guid.NewGuid();
            Enqueue(operation);
        }

        [JsonIgnore]
        private string operationLocation
        {
            get
            {
                // One queue file per collect session, so a change of CollectSessionId switches to
                // a different file between calls.
                return UserContext.PrroFolder + "PrroOperationQ-" + UserContext.CollectSessionId.ToString() + ".bq";
            }
        }

        public void Enqueue(Operation data)
        {
            // Serialization happens before taking the lock. Base64 output has no line breaks,
            // which lets each operation occupy exactly one line.
            var operationBase64 = base64.ObjectToString(data);

            lock (locker)
            {
                if (File.Exists(operationLocation))
                {
                    var currentOperations = File.ReadAllText(operationLocation);
                    // The whole file is rewritten with the new entry after a newline rather than
                    // appended in place.
                    File.WriteAllText(operationLocation, currentOperations + Environment.NewLine + operationBase64);
                }
                else
                {
                    File.WriteAllText(operationLocation, operationBase64);
                }
            }
        }

        public bool TryDequeue(out Operation result)
        {
            bool ret = false;
            result = null;

            lock (locker)
            {
                if (File.Exists(operationLocation))
                {
                    // Blank lines are dropped before each remaining line is deserialized. A line
                    // that fails to decode throws out of this method and out of the polling loop.
                    var operations = File.ReadAllLines(operationLocation).ToList().Where(a => a != "")
                                        .ToArray().Select(a => (Operation)base64.StringToObject(a)).ToList();
                    result = null;

                    if (operations.Count > 0)
                    {
                        if (operations.Any(d => !d.picked))
                        {
                            // The first unpicked entry in file order is returned, giving FIFO
                            // order. Marking it picked and rewriting every line keeps it in the
                            // file for the Get*Cash totals while preventing a second pickup.
                            result = operations.First(f => !f.picked);
                            operations[operations.IndexOf(result)].picked = true;
                            File.WriteAllLines(operationLocation, operations.ToArray().
                                Select(a => base64.ObjectToString(a)).ToArray());
                            ret = true;
                        }

                    }
                }
            }
            // Returns false with a null result when the file is missing, empty or fully picked.
            return ret;
        }

        [JsonIgnore]
        private string GetBalanceLocation
        {
            get
            {
                var tbalanceLocation = balanceLocation + "-" + UserContext.CollectSessionId.ToString() + ".bq";

                lock (locker)
                {
                    // Creates an empty placeholder for a new session once a temp balance exists.
                    // Later File.Exists checks then pass, and reading it fails to deserialize,
                    // which sends Validate to its branch that copies the temp balance in.
                    if (File.Exists(balanceLocationTemp) && !File.Exists(tbalanceLocation))
                    {
                        File.WriteAllText(tbalanceLocation, "");
                    }
                }

                return tbalanceLocation;
            }
        }

        private bool SaveBalance(Operation operation)
        {
            var ret = false;

            lock (locker)
            {
                try
                {
                    // Serializes the whole object, including Cash and the other totals, into the
                    // temp file; a write failure is swallowed and reported as false, which skips
                    // Validate and the event.
                    File.WriteAllText(balanceLocationTemp, base64.ObjectToString(this));
                    ret = true;
                }
                catch (Exception)
                {
                }
            }

            if (ret)
            {
                // Exceptions thrown by Validate are not caught here and propagate to
                // ProcessOperation.
                Validate(operation);
            }

            return ret;
        }

        private void Validate(Operation operation)
        {
            Balance BalanceBack = null;

            if (File.Exists(this.GetBalanceLocation))
            {
                try
                {
                    // The committed balance from the session file is the baseline that the new
                    // temp balance is compared against.
                    BalanceBack = (Balance)base64.StringToObject(File.ReadAllText(this.GetBalanceLocation));
                }
                catch (SerializationException se)
                {
                    // An unreadable session file, such as the empty placeholder, is replaced by
                    // the temp balance with no amount check.
                    if (File.Exists(balanceLocationTemp))
                    {
                        var balance = (Balance)base64.StringToObject(File.ReadAllText(balanceLocationTemp));
                        File.WriteAllText(this.GetBalanceLocation, base64.ObjectToString(balance));
                    }
                    else
                    {
                        throw new Exception("Balance error! Trying to validate empty command!");
                    }

                    return;
                }

                if (File.Exists(balanceLocationTemp))
                {
                    var BalanceBackTemp = (Balance)base64.StringToObject(File.ReadAllText(balanceLocationTemp));
                    var commandComplete = false;

                    switch (operation.operationType)
                    {
                        case OperationType.CashIncome:
                        case OperationType.Cash:

                            // Commits only if Cash grew by exactly the amount: committed 100,
                            // amount 25 and temp 125 give 125 − 100 = 25, so the temp balance
                            // becomes the committed one.
                            if (BalanceBackTemp.Cash - BalanceBack.Cash == operation.amount)
                                commandComplete = true;

                            break;

                        case OperationType.CashReturn:

                            // A return must have lowered Cash by the amount, so the subtraction
                            // runs the other way.
                            if (BalanceBack.Cash - BalanceBackTemp.Cash == operation.amount)
                                commandComplete = true;

                            break;

                        case OperationType.CashOutgoing:

                            if (BalanceBackTemp.Cash - BalanceBack.Cash == operation.amount)
                                commandComplete = true;

                            break;
                    }

                    // On a mismatch, or for a type not listed above, the session file keeps its
                    // previous balance.
                    if (commandComplete)
                    {
                        File.WriteAllText(this.GetBalanceLocation, base64.ObjectToString(BalanceBackTemp));
                    }
                }
                else
                {
                    throw new Exception("Balance error!");
                }
            }
            else
            {
                // The first save of a session with no balance file adopts the temp balance
                // directly.
                if (File.Exists(balanceLocationTemp))
                {
                    var balance = (Balance)base64.StringToObject(File.ReadAllText(balanceLocationTemp));
                    File.WriteAllText(this.GetBalanceLocation, base64.ObjectToString(balance));
                }
                else
                {
                    throw new Exception("Balance error!");
                }
            }
        }

        public decimal GetIncomeCash()
        {
            // Totals come from picked entries in the current session's queue file; operations
            // still waiting in the queue are not counted.
            var ret = 0.0m;
            lock (locker)
            if (File.Exists(operationLocation))
            {
                ret = File.ReadAllLines(operationLocation).ToList().Where(a => a != "")
                                        .ToArray().Select(a => (Operation)base64.StringToObject(a)).Where(b => b.picked && b.operationType == OperationType.CashIncome).Sum(c => c.amount);
            }

            return ret;
        }

        public decimal GetOutgoingCash()
        {
            decimal ret = 0.0m;
            lock (locker)
            if (File.Exists(operationLocation))
            {
                ret = File.ReadAllLines(operationLocation).ToList().Where(a => a != "")
                                        .ToArray().Select(a => (Operation)base64.StringToObject(a)).Where(b => b.picked && b.operationType == OperationType.CashOutgoing).Sum(c => c.amount);
                // Outgoing amounts are stored negative, so picked amounts of −40 and −10 sum to
                // −50 and are returned as 50.
                ret *= -1;
            }

            return ret;
        }

        public decimal GetCash()
        {
            var ret = 0.0m;
            lock (locker)
            if (File.Exists(operationLocation))
            {
                ret = File.ReadAllLines(operationLocation).ToList().Where(a => a != "")
                                        .ToArray().Select(a => (Operation)base64.StringToObject(a)).Where(b => b.picked && b.operationType == OperationType.Cash).Sum(c => c.amount);
            }

            return ret;
        }

        public decimal GetVoidCash()
        {
            var ret = 0.0m;
            lock (locker)
            if (File.Exists(operationLocation))
            {
                ret = File.ReadAllLines(operationLocation).ToList().Where(a => a != "")
                                        .ToArray().Select(a => (Operation)base64.StringToObject(a)).Where(b => b.picked && b.operationType == OperationType.CashReturn).Sum(c => c.amount);
            }

            return ret;
        }

        public decimal Cash { get; set; }

        public decimal Card { get; set; }

        public decimal CashReturn { get; set; }

        public decimal CardReturn { get; set; }
    }

    public static class base64
    {
        /// <summary>
        /// Encodes with BinaryFormatter into memory and returns the bytes as base64 text.
        /// </summary>
        public static string ObjectToString(Object obj)
        {
            using (var ms = new MemoryStream())
            {
                new BinaryFormatter().Serialize(ms, obj);
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static object StringToObject(string base64String)
        {
            byte[] bytes = Convert.FromBase64String(base64String);
            // The stream is built over the decoded bytes; the Write puts the same bytes back, and
            // resetting Position to 0 makes Deserialize read from the start.
            using (var memStream = new MemoryStream(bytes, 0, bytes.Length))
            {
                memStream.Write(bytes, 0, bytes.Length);
                memStream.Position = 0;
                return new BinaryFormatter { Binder = new KnownTypesBinder() }.Deserialize(memStream);
            }
        }

        /// <summary>
        /// Limits deserialization to types from this assembly or from mscorlib, minus delegate
        /// holders and the System.Reflection and System.Security namespaces. Anything else throws
        /// SerializationException before the type is loaded.
        /// </summary>
        private sealed class KnownTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                var assembly = new AssemblyName(assemblyName).Name;
                var allowed = assembly == typeof(base64).Assembly.GetName().Name
                    || (assembly == "mscorlib"
                        && !typeName.StartsWith("System.DelegateSerializationHolder", StringComparison.Ordinal)
                        && !typeName.StartsWith("System.Reflection.", StringComparison.Ordinal)
                        && !typeName.StartsWith("System.Security.", StringComparison.Ordinal));

                if (!allowed)
                    throw new SerializationException("Type is not allowed: " + typeName);

                // Resolves the type with its full assembly name and throws instead of returning
                // null when it cannot be found.
                return Type.GetType(typeName + ", " + assemblyName, true);
            }
        }
    }
}
