/*
 * Cash operations are queued by the caller and applied to the user's balance on a single
 * background thread. ServiceCash, SellCash and VoidCash each wrap their arguments in a PrroCommand
 * and pass it to AddCommand, which stamps a fresh guid before enqueueing it into the shared
 * Bequest. The thread is started by the static constructor on first use of Prro. It wakes every
 * 100 ms, drains the queue, and turns each command into an Operation. It hands that to
 * UserContext.balance.Operate and then confirms the command by its guid. Because of this hand-off,
 * a balance read straight after a call may not include that call yet.
 */
using ValdaLor.Clients.PRRO.Models;
using System;
using System.Threading;
using System.Windows.Forms;

namespace ValdaLor.Clients.PRRO
{
    /// <summary>
    /// Prro - статический класс, реализует:
    /// очередь команд кассовых операций, обрабатываемых в фоновом потоке,
    /// регистрацию служебного внесения/изъятия <see cref="ServiceCash"/>,
    /// регистрацию платежей <see cref="SellCash"/>,
    /// регистрацию возвратов <see cref="VoidCash"/>.
    /// </summary>
    public static class Prro
    {
        private static System.Threading.Thread thread;
        static Bequest bequest;

        /// <summary>
        /// Runs once, on first access to Prro; bequest is assigned before Start, so the thread
        /// never sees it unset.
        /// </summary>
        static Prro()
        {
            thread = new Thread(new ThreadStart(commandPicker));
            // A background thread does not keep the process alive after the UI exits.
            thread.IsBackground = true;
            bequest = new Bequest();
            thread.Start();
        }

        private static void commandPicker()
        {
            // The loop never exits, so the thread lives as long as the process.
            while (true)
            {
                // Polling interval: a queued command waits up to about 100 ms before it is
                // applied.
                System.Threading.Thread.Sleep(100);

                PrroCommand command;

                // Everything queued so far is processed before the thread sleeps again, so a burst
                // of calls is handled in one wake-up.
                while (bequest.TryDequeue(out command))
                {
                    ProcessCommand(command);
                }
            }
        }

        public static void AddCommand(PrroCommand command)
        {

            // Any guid or picked value set by the caller is replaced; this guid is the one later
            // passed to ComfirmPrroCommand.
            command.guid = Guid.NewGuid();
            command.picked = false;
            bequest.Enqueue(command);
        }

        private static void ProcessCommand(PrroCommand command)
        {
            // A commandType outside these three cases is dequeued and dropped without touching the
            // balance.
            switch (command.commandType)
            {
                case PrroCommandType.ServiceCash:
                    ProcessServiceCash(command.amount, command.cashierName,command.guid);
                    break;
                case PrroCommandType.SellCash:
                    ProcessSellCash(command.amount, command.cashierName, command.guid);
                    break;
                case PrroCommandType.VoidCash:
                    ProcessVoidCash(command.amount, command.cashierName, command.guid);
                    break;
            }
        }

        private static void ProcessServiceCash(decimal amount, string cashierName, Guid guid)
        {
            Operation newOperation = new Operation
            {
                dateCreated = DateTime.Now,
                amount = amount,
                operationType = OperationType.CashIncome
            };

            // The sign decides the direction: -50 becomes CashOutgoing with the amount kept at
            // -50, while zero and positive amounts stay CashIncome.
            if (amount < 0)
                newOperation.operationType = OperationType.CashOutgoing;
            UserContext.balance.Operate(newOperation);
            // Confirmation comes only after Operate has returned.
            bequest.ComfirmPrroCommand(guid);
        }

        private static void ProcessSellCash(decimal amount, string cashierName, Guid guid)
        {
            Operation newOperation = new Operation();

            newOperation.dateCreated = DateTime.Now;
            newOperation.amount = amount;
            // Sales are recorded with the amount exactly as given; no sign check is made.
            newOperation.operationType = OperationType.Cash;

            UserContext.balance.Operate(newOperation);
            bequest.ComfirmPrroCommand(guid);

        }

        private static void ProcessVoidCash(decimal amount, string cashierName, Guid guid)
        {

            Operation newOperation = new Operation
            {
                dateCreated = DateTime.Now,
                amount = amount,
                operationType = OperationType.CashReturn
            };

            UserContext.balance.Operate(newOperation);
            bequest.ComfirmPrroCommand(guid);
        }

        public static decimal GetCashAmount()
        {
            // Reads the balance directly on the caller's thread, without waiting for commands
            // still in the queue.
            return UserContext.balance.Cash;
        }

        public static void ServiceCash(decimal Amount, string cashierName)
        {
            PrroCommand command = new PrroCommand
            {
                amount = Amount,
                cashierName = cashierName,
                commandType = PrroCommandType.ServiceCash
            };

            AddCommand(command);
        }

        public static void SellCash(decimal Amount, string cashierName)
        {
            PrroCommand command = new PrroCommand();

            command.amount = Amount;
            command.cashierName = cashierName;
            command.commandType = PrroCommandType.SellCash;

            AddCommand(command);
        }

        public static void VoidCash(decimal Amount, string cashierName)
        {
            PrroCommand command = new PrroCommand();

            command.amount = Amount;
            command.cashierName = cashierName;
            command.commandType = PrroCommandType.VoidCash;

            AddCommand(command);
        }

        public static bool OpenShift()
        {
            return false;
        }

        public static bool SendZReport()
        {
            return false;
        }
    }
}
