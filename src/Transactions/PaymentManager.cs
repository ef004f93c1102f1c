/*
 * Sends terminal payments to the server through UserContext.OperationProvider in two phases. A
 * Payment request goes first, and a PaymentConfirm follows only when its status comes back
 * Accepted; any other outcome goes to PostToCancel, which rejects the payment. CheckPayment runs
 * earlier: it creates UserContext.CurrentTransaction and stores the request and response items
 * that Payment later forwards. Payment handles one service, or passes to PaymentBatch when the
 * current service has products; PaymentBatch pays each product as its own transaction and confirms
 * the group only when every one is Accepted. PaymentBasket runs the single flow for a transaction
 * and basket item given by the caller, and all methods report through shared UserContext state
 * instead of return values.
 */
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.ClientAPI.UserControl;
using ValdaLor.Clients.Providers;
using ValdaLor.Clients.Transactions.Recalculation;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;


namespace ValdaLor.Clients.Transactions
{
    /// <summary>
    /// Every member is static and reads or writes the shared UserContext. Two payments running at
    /// the same time would therefore overwrite each other's CurrentTransaction, Transactions and
    /// LastMessage.
    /// </summary>
    public class PaymentManager
    {
        /// <summary>
        /// Expects CurrentTransaction to be already filled by CheckPayment with Account, Amount,
        /// Commission, GUID and ServiceId. The outcome is left in CurrentTransaction.Status and
        /// UserContext.LastMessage.
        /// </summary>
        public static void Payment()
        {
            // Preset to Failure so that every path that gets no server response, including the
            // catch below, reaches the cancel branch instead of confirmation.
            UserContext.CurrentTransaction.Status = TransactionStatus.Failure;

            // A service with products is paid as a batch of separate transactions, and none of the
            // single-transaction steps below run.
            if (UserContext.CurrentService.Products.Count() > 0)
            {
                PaymentBatch();
                return;
            }


            // A new order id and timestamp are drawn for each call. PostToCancel uses this
            // RequestId to look the transaction up when no TransactionId came back.
            UserContext.CurrentTransaction.RequestId = UserContext.GetNextOrderId();
            UserContext.CurrentTransaction.DateInput = DateTime.Now;
            
            // For the MoneyTransfer:Receive template the amount and commission are sent negated:
            // Amount 500 and Commission 10 go out as -500 and -10. Every other template sends them
            // unchanged. The sum here is Cash, while PaymentBatch and PaymentBasket send Cashless.
            var request = new TransactionRequest()
            {
                DateInput = UserContext.CurrentTransaction.DateInput,
                ObjectId = UserContext.ObjectId,
                Type = TransactionType.Payment,
                RequestId = UserContext.CurrentTransaction.RequestId,
                System = TransactionSystems.NewWinTerminal,
                Operation = TransactionOperation.Payment,
                ObjectName = "WinTerminal",
                GUID = UserContext.CurrentTransaction.GUID,
                ServiceId = UserContext.CurrentTransaction.ServiceId,
                Items = new ItemCollection
                {
                     new Item(string.Empty,"Account", UserContext.CurrentTransaction.Account),
                     new Item(string.Empty,"Description",UserContext.CurrentService.ProviderName),
                },
                Sum = new SumCollection
                { 
                    new Sum (PaymentType.Cash, Currency.UAH,
                            UserContext.CurrentService.Template == "MoneyTransfer:Receive" ?  (-1 *UserContext.CurrentTransaction.Amount): UserContext.CurrentTransaction.Amount,
                            UserContext.CurrentService.Template == "MoneyTransfer:Receive" ?  (-1 *UserContext.CurrentTransaction.Commission) :UserContext.CurrentTransaction.Commission,
                            false)
                }
            };

            // Everything CheckPayment stored, including Service.Parameter, is appended as it is.
            // There is no check by name, so a name already in Items, such as Account, is added a
            // second time.
            foreach (var item in UserContext.CurrentTransaction.RequestItems)
                request.Items.Add(item);

            // Of the check response, only BankingDetails, ProductId and SessionId (see
            // IsTransitItems) are sent back to the server.
            foreach(var item in UserContext.CurrentTransaction.ResponseItems.Where(i=>IsTransitItems(i.Name)))
                request.Items.Add(item);

            // Appended before the zero check. With a template id of 0 the method throws before any
            // server call, leaving Status as Failure and sending no cancel.
            request.Items.Add(new Item(string.Empty, "ReceiptTemplateId", UserContext.CurrentService.ReceiptTemplateId.ToString()));

            if (UserContext.CurrentService.ReceiptTemplateId==0)
            {
                Logger.FileWrite("Payment:Exception: ReceiptTemplateId:0");
                throw new Exception("Неверный шаблон чека, обновите конфигурацию");
            }

            try
            {
                // Called without the second argument that PaymentBatch (40) and CheckPayment (100)
                // pass.
                var response = UserContext.OperationProvider.DoTransaction(request);

                UserContext.CurrentTransaction.Status = response.Status;
                UserContext.CurrentTransaction.TransactionId = response.TransactionId;
                UserContext.CurrentTransaction.AddResponseItems(response.Items);
                // Replaces LastMessage. Confirm later adds its own detail after a line break.
                UserContext.LastMessage = UserContext.GetDetail(response.Items, response.ErrorCode);
            }
            catch (Exception e)
            {
                // No TransactionId is known at this point, so PostToCancel is given 0 and first
                // asks the server for the id by RequestId.
                Logger.FileWrite("Payment [RequestId:" + request.RequestId + "] Exception "+e.Message);
                PostToCancel(UserContext.CurrentTransaction.ServiceId, 0, UserContext.CurrentTransaction.RequestId, UserContext.CurrentTransaction.GUID);
                UserContext.LastMessage = "Помилка з'єднання з сервером, платіж відхилено";
            }
            // Only Accepted goes to confirmation, starting at attempt 1. Any other status,
            // including the Failure preset that survives an exception, logs a terminal event and
            // calls PostToCancel with the TransactionId currently held.
            if(UserContext.CurrentTransaction.Status == TransactionStatus.Accepted)
                            Confirm(1);

            else
            {
                // terminalEvents is a static queue on OperationProvider. The message queued is
                // whatever LastMessage holds at this moment, either the server detail or the
                // connection text.
                OperationProvider.terminalEvents.Enqueue(new TerminalLogInfo { Source="Payment", LogDate = DateTime.Now, Type = (int)ClientAPI.UserControl.TerminalLogType.Error, Message = UserContext.LastMessage });
                PostToCancel(UserContext.CurrentTransaction.ServiceId, UserContext.CurrentTransaction.TransactionId, UserContext.CurrentTransaction.RequestId, UserContext.CurrentTransaction.GUID);
            }

        }







        /// <summary>
        /// Treats the products as all-or-nothing. Each one is sent as its own Payment, and if any
        /// ends not Accepted, every transaction in the batch is passed to PostToCancel, the
        /// Accepted ones included. Only when all are Accepted does ConfirmBatch run.
        /// </summary>
        private static void PaymentBatch()
        {
            // Emptied at the start of each batch; the failure count, ConfirmBatch and the cancel
            // pass all read this list.
            UserContext.Transactions.Clear();

            // Products are handled in order. A throw from the ReceiptTemplateId check is outside
            // the try, so it ends the loop and the method after earlier products were already
            // sent.
            UserContext.CurrentService.Products.ForEach(product=>
            {
                // Each product gets its own GUID and order id, and Total is derived as Amount +
                // Commission, for example 200 + 5 = 205.
                var transaction = new Transaction
                {
                    GUID = Guid.NewGuid(),
                    Status = TransactionStatus.Failure,
                    Account = product.Account,
                    RequestId = UserContext.GetNextOrderId(),
                    DateInput = DateTime.Now,
                    Amount = product.Amount,
                    Commission = product.Commission,
                    Total = product.Amount + product.Commission,
                    LastMessage = string.Empty,
                    ServiceId = product.ServiceId,

                };

                // The receipt template comes from the current service, so every product in the
                // batch carries the same value.
                transaction.RequestItems.Add(new Item(string.Empty, "ReceiptTemplateId", UserContext.CurrentService.ReceiptTemplateId.ToString()));

                if (UserContext.CurrentService.ReceiptTemplateId == 0)
                {
                    Logger.FileWrite("PaymentBatch:Exception: ReceiptTemplateId:0");
                    throw new Exception("Неверный шаблон чека, обновите конфигурацию");
                }

                // The shared CheckPayment items are copied into every product's transaction,
                // followed by the product's own items. The product items are also seeded into
                // ResponseItems.
                transaction.RequestItems.AddRange(UserContext.CurrentTransaction.RequestItems);
            


                transaction.RequestItems.AddRange(product.Items);
                transaction.ResponseItems.AddRange(product.Items);

                // Added before the server call so that a request that throws still counts as a
                // failure and is included in the cancel pass.
                UserContext.Transactions.Add(transaction);

                try
                {
                    // The sum is always Cashless and is never negated, whatever the template.
                    var request = new TransactionRequest()
                    {
                        DateInput = transaction.DateInput,
                        ObjectId = UserContext.ObjectId,
                        Type = TransactionType.Payment,
                        RequestId = transaction.RequestId,
                        System = TransactionSystems.NewWinTerminal,
                        Operation = TransactionOperation.Payment,
                        ObjectName = "WinTerminal",
                        GUID =  transaction.GUID,
                        ServiceId = product.ServiceId,
                        Items = new ItemCollection
                    {
                         new Item(string.Empty,"Account", transaction.Account),
                         new Item(string.Empty,"Description",UserContext.CurrentService.ProviderName),
                    },
                        Sum = new SumCollection
                    {
                        new Sum (PaymentType.Cashless, Currency.UAH,
                        transaction.Amount, transaction.Commission)
                    }
                    };

                    foreach (var item in transaction.RequestItems)
                        request.Items.Add(item);

                    // Passes 40 as the second argument.
                    var response = UserContext.OperationProvider.DoTransaction(request, 40);

                    transaction.Status = response.Status;
                    transaction.TransactionId = response.TransactionId;
                    transaction.AddResponseItems(response.Items);
                    transaction.LastMessage = UserContext.GetDetail(response.Items, response.ErrorCode);
                }
                catch (Exception e)
                {
                    // The exception leaves Status as Failure and TransactionId unset, keeps the
                    // text in ErrorCode, and the loop goes on to the next product.
                    Logger.FileWrite("PaymentBatch [RequestId:" + transaction.RequestId + "] Exception " + e.Message);
                    transaction.LastMessage = "Помилка з'єднання з сервером, платіж відхилено\r\n" + e.Message;
                    transaction.ErrorCode = e.Message;
                }
            });

            // Appends to any text already in LastMessage instead of replacing it. TrimEnd removes
            // line breaks left when the last messages are empty: joining "ok" and "" gives
            // "ok\r\n", which becomes "ok".
            UserContext.LastMessage += string.Join("\r\n", UserContext.Transactions.Select(e => e.LastMessage).ToArray());
            UserContext.LastMessage = UserContext.LastMessage.TrimEnd(new char[] { '\n', '\r' });

            // Counts every status other than Accepted. With 2 Accepted and 1 Failure, failures is
            // 1 and all three transactions are cancelled.
            var failures = UserContext.Transactions.Count(t => t.Status != TransactionStatus.Accepted);
           
            if (failures == 0)
            {
                // CurrentTransaction holds the summary status of the whole batch.
                UserContext.CurrentTransaction.Status = TransactionStatus.Accepted;
                ConfirmBatch();
            }
            else
            {
                UserContext.CurrentTransaction.Status = TransactionStatus.Failure;
                UserContext.Transactions.ForEach(t=>
                {
                    // A transaction whose request threw passes its unset TransactionId, and
                    // PostToCancel falls back to the lookup by RequestId when that id is 0.
                    PostToCancel(t.ServiceId, t.TransactionId, t.RequestId, t.GUID);
                });
            }
                    
        }

        /// <summary>
        /// Follows the Payment flow, but on the transaction passed in, with the description,
        /// template and receipt template taken from the basket item. Items are merged by name, so
        /// existing entries are overwritten, not duplicated. Status is written to the transaction;
        /// LastMessage is still the shared UserContext one.
        /// </summary>
        public static void PaymentBasket(Transaction transaction, BasketItem item,bool isCard=false)
        {
            // Preset to Failure, so an exception before any response ends in the cancel branch.
            transaction.Status = TransactionStatus.Failure;
            transaction.RequestId = UserContext.GetNextOrderId();
            transaction.DateInput = DateTime.Now;

            // The sum defaults to Cashless, and negation for MoneyTransfer:Receive follows
            // item.Template, not the current service.
            var request = new TransactionRequest()
            {
                DateInput = transaction.DateInput,
                ObjectId = UserContext.ObjectId,
                Type = TransactionType.Payment,
                RequestId = transaction.RequestId,
                System = TransactionSystems.NewWinTerminal,
                Operation = TransactionOperation.Payment,
                ObjectName = "WinTerminal",
                GUID =  transaction.GUID,
                ServiceId = transaction.ServiceId,
                Items = new ItemCollection
                {
                    new Item(string.Empty, "Account", transaction.Account),
                    new Item(string.Empty, "Description", item.ServiceName),
                },
                Sum = new SumCollection
                {
                    new Sum(PaymentType.Cashless, Currency.UAH,
                            item.Template == "MoneyTransfer:Receive" ? (-1 * transaction.Amount) : transaction.Amount, 
                            item.Template == "MoneyTransfer:Receive" ? (-1 * transaction.Commission) : transaction.Commission)
                }
            };

            // Only one Sum was added above, so FirstOrDefault finds it. isCard switches its type
            // to Cash.
            if (isCard)
                request.Sum.FirstOrDefault().PaymentType = PaymentType.Cash;

            // The indexer looks an item up by name. When the name already exists, for example
            // Account, its value is replaced, so the transaction's request items override the
            // defaults above; otherwise the item is appended.
            transaction.RequestItems.ForEach(i =>
            {
                if (request.Items[i.Name] != null)
                    request.Items[i.Name] = i.Value;
                else
                    request.Items.Add(i);
            });

            // Only transit names are taken from the response; all other response items are
            // ignored.
            transaction.ResponseItems.ForEach(i =>
            {
                if (request.Items[i.Name] != null && IsTransitItems(i.Name))
                    request.Items[i.Name] = i.Value;
                else if (IsTransitItems(i.Name))
                    request.Items.Add(i);
            });

            // ReceiptTemplateId always ends up as the basket item's value, replacing any copy that
            // came in from the transaction's items.
            if (request.Items["ReceiptTemplateId"] == null)
            {
                request.Items.Add(new Item(string.Empty, "ReceiptTemplateId", item.ReceiptTemplateId.ToString()));
            }
            else
            {
                request.Items["ReceiptTemplateId"] = item.ReceiptTemplateId.ToString();
            }

            // Checked after the merge but before any server call; a zero template throws and
            // nothing is sent or cancelled.
            if (item.ReceiptTemplateId == 0)
            {
                Logger.FileWrite("Payment:Exception: ReceiptTemplateId:0");
                throw new Exception("Неверный шаблон чека, обновите конфигурацию");
            }

            try
            {
                var response = UserContext.OperationProvider.DoTransaction(request);

                transaction.Status = response.Status;
                transaction.TransactionId = response.TransactionId;
                transaction.AddResponseItems(response.Items);
                UserContext.LastMessage = UserContext.GetDetail(response.Items, response.ErrorCode);
            }
            catch (Exception e)
            {
                Logger.FileWrite("Payment [RequestId:" + request.RequestId + "] Exception " + e.Message);
                // 0 makes PostToCancel look the id up by RequestId. ErrorCode keeps the exception
                // text for the caller.
                PostToCancel(transaction.ServiceId, 0, transaction.RequestId, transaction.GUID);
                UserContext.LastMessage = "Помилка з'єднання з сервером, платіж відхилено";
                transaction.ErrorCode = e.Message;
            }
            // ConfirmBasket starts at attempt 1 and makes one more call if the first throws.
            if (transaction.Status == TransactionStatus.Accepted)
                ConfirmBasket(1,ref transaction);

            else
            {
                // Same terminal event as Payment, using the shared LastMessage.
                OperationProvider.terminalEvents.Enqueue(new TerminalLogInfo { Source = "Payment", LogDate = DateTime.Now, Type = (int)ClientAPI.UserControl.TerminalLogType.Error, Message = UserContext.LastMessage });
                PostToCancel(transaction.ServiceId, transaction.TransactionId, transaction.RequestId, transaction.GUID);
            }

        }



        /// <summary>
        /// Sends a PaymentConfirm for each batch transaction, then sets the summary status: Failure
        /// if all failed, Success if all succeeded, otherwise InProcess. Exceptions are caught per
        /// transaction and mark it InProcess, so one failed confirm does not stop the others, and
        /// there is no retry.
        /// </summary>
        private static void ConfirmBatch()
        {
            UserContext.Transactions.ForEach(transaction=>
            {
                try
                {
                    // No RequestId is set here; the transaction is identified by its GUID and the
                    // TransactionId item.
                    var request = new TransactionRequest()
                    {
                        DateInput = transaction.DateInput,
                        ObjectId = UserContext.ObjectId,
                        Type = TransactionType.Payment,
                        System = TransactionSystems.NewWinTerminal,
                        Operation = TransactionOperation.PaymentConfirm,
                        ObjectName = "WinTerminal",
                        GUID = transaction.GUID,
                        ServiceId = transaction.ServiceId,
                        Items = new ItemCollection
                    {
                        new Item(String.Empty, "TransactionId", transaction.TransactionId.ToString())
                    }
                    };

                    var response = UserContext.OperationProvider.DoTransaction(request);

                    transaction.Status = response.Status;
                    transaction.LastMessage = UserContext.GetDetail(response.Items, response.ErrorCode);
                    transaction.AddResponseItems(response.Items);
                }
                catch (Exception e)
                {
                    // InProcess, not Failure: the outcome of the confirm is unknown.
                    transaction.Status = TransactionStatus.InProcess;
                    transaction.LastMessage = e.Message;
                }
            });


            // Default for a mixed result. For example, 2 Success and 1 InProcess leave InProcess,
            // because neither count below equals 3.
            UserContext.CurrentTransaction.Status = TransactionStatus.InProcess;

            // With 3 transactions all Failure, failures is 3, which equals Count, so the summary
            // becomes Failure.
            var failures = UserContext.Transactions.Count(t => t.Status == TransactionStatus.Failure);
            if (failures == UserContext.Transactions.Count)
                UserContext.CurrentTransaction.Status = TransactionStatus.Failure;

            var success = UserContext.Transactions.Count(t => t.Status == TransactionStatus.Success);
            if( success == UserContext.Transactions.Count)
                UserContext.CurrentTransaction.Status = TransactionStatus.Success;

            // Appended after the payment messages PaymentBatch already added, so LastMessage shows
            // both phases.
            UserContext.LastMessage += string.Join("\r\n", UserContext.Transactions.Select(e => e.LastMessage).ToArray());
            UserContext.LastMessage = UserContext.LastMessage.TrimEnd(new char[] { '\n', '\r' });

            
        }

        /// <summary>
        /// Makes one attempt to reject a payment. If transactionId is 0, a BatchWaitingCheck by
        /// RequestId asks the server for the id; if that also gives 0, nothing is rejected.
        /// Otherwise a PaymentReject is sent for the id. Every exception is logged and swallowed,
        /// and the reject response is not inspected, so callers never learn whether the cancel
        /// worked.
        /// </summary>
        private static void PostToCancel(int serviceId, long transactionId, long orderId, Guid orderGuid)
        {
            Guid transactionGuid = Guid.NewGuid();

            Logger.FileWrite("[============= PostToCancel ==============]");
            try
            {
                if (transactionId == 0)
                {
                    var requestId = new TransactionRequest
                    {
                        Type = TransactionType.Payment,
                        System = TransactionSystems.NewWinTerminal,
                        DateInput = DateTime.Now,
                        ObjectId = UserContext.ObjectId,
                        ObjectName = "WinTerminal",
                        Operation = TransactionOperation.BatchWaitingCheck,
                        RequestId = orderId,
                        ServiceId = serviceId,
                        GUID = orderGuid,
                    };

                    // The order id is sent both as the RequestId field and as a RequestId item.
                    requestId.Items.Add(new Item(String.Empty, "RequestId", orderId.ToString()));

                    var responseId = UserContext.OperationProvider.DoTransaction(requestId);
                    transactionId = responseId.TransactionId;
                }
                // Checked again after the lookup, so a nonzero id from either the caller or
                // BatchWaitingCheck leads to the reject.
                if (transactionId != 0)
                {
                    var request = new TransactionRequest
                    {
                        Type = TransactionType.Payment,
                        System = TransactionSystems.NewWinTerminal,
                        DateInput = DateTime.Now,
                        ObjectId = UserContext.ObjectId,
                        ObjectName = "WinTerminal",
                        Operation = TransactionOperation.PaymentReject,
                        RequestId = orderId,
                        ServiceId = serviceId,
                        GUID = orderGuid,
                    };

                    request.Items.Add(new Item(String.Empty, "TransactionId", transactionId.ToString()));

                    var response = UserContext.OperationProvider.DoTransaction(request);
                }
            }
            catch (Exception e)
            {
                Logger.FileWrite("PostToCancel Exception " + e.Message);
            }
        }



        /// <summary>
        /// Lists the response item names that are carried from a check into payment requests.
        /// Contains on a string array uses exact, case-sensitive matching, so "sessionid" is not
        /// accepted.
        /// </summary>
        public static bool IsTransitItems(string name)
        {
            string[] transitTags = new string[] { "BankingDetails", "ProductId", "SessionId" };

            return transitTags.Contains(name);
        }



        /// <summary>
        /// Confirms CurrentTransaction by its TransactionId. On an exception the status becomes
        /// InProcess and LastMessage is replaced by the error; attempt 1 then calls itself once
        /// with attempt 2, and a second exception stops there. A response that arrives is never
        /// retried, whatever its status.
        /// </summary>
        private static void Confirm(int attempt)
        {
            try
            {
                Logger.FileWrite("Confirm TransactionId: " + UserContext.CurrentTransaction.TransactionId + " Attempt: "+ attempt);
                var request = new TransactionRequest()
                {
                    DateInput = UserContext.CurrentTransaction.DateInput,
                    ObjectId = UserContext.ObjectId,
                    Type = TransactionType.Payment,
                    System = TransactionSystems.NewWinTerminal,
                    Operation = TransactionOperation.PaymentConfirm,
                    ObjectName = "WinTerminal",
                    GUID = UserContext.CurrentTransaction.GUID,
                    ServiceId = UserContext.CurrentTransaction.ServiceId,
                    Items = new ItemCollection
                    {
                        new Item(String.Empty, "TransactionId", UserContext.CurrentTransaction.TransactionId.ToString())
                    }
            
                };

                var response = UserContext.OperationProvider.DoTransaction(request);

                UserContext.CurrentTransaction.Status = response.Status;
                // Adds the confirm detail after the payment detail, giving "payment
                // text\r\nconfirm text".
                UserContext.LastMessage = UserContext.LastMessage + "\r\n" + UserContext.GetDetail(response.Items, response.ErrorCode);
                UserContext.CurrentTransaction.AddResponseItems(response.Items);

            }
            catch (Exception e)
            {
                Logger.FileWrite("Confirm:Exception: " + e.Message);
                Logger.FileWrite("Confirm:Status: InProcess");
                UserContext.CurrentTransaction.Status = TransactionStatus.InProcess;
                UserContext.LastMessage = "Помилка " + e.Message;
                
                if(attempt==1)
                {
                    Confirm(2);
                }
            }
        }


        /// <summary>
        /// Same single-retry confirm as Confirm, applied to the given transaction instead of
        /// CurrentTransaction. LastMessage stays shared.
        /// </summary>
        private static void ConfirmBasket(int attempt,ref Transaction transaction)
        {
            try
            {
                Logger.FileWrite("Confirm TransactionId: " + transaction.TransactionId + " Attempt: " + attempt);
                var request = new TransactionRequest()
                {
                    DateInput = transaction.DateInput,
                    ObjectId = UserContext.ObjectId,
                    Type = TransactionType.Payment,
                    System = TransactionSystems.NewWinTerminal,
                    Operation = TransactionOperation.PaymentConfirm,
                    ObjectName = "WinTerminal",
                    GUID = transaction.GUID,
                    ServiceId = transaction.ServiceId,
                    Items = new ItemCollection
                    {
                        new Item(String.Empty, "TransactionId", transaction.TransactionId.ToString())
                    }

                };

                var response = UserContext.OperationProvider.DoTransaction(request);

                transaction.Status = response.Status;
                UserContext.LastMessage = UserContext.LastMessage + "\r\n" + UserContext.GetDetail(response.Items, response.ErrorCode);
                transaction.AddResponseItems(response.Items);

            }
            catch (Exception e)
            {
                Logger.FileWrite("Confirm:Exception: " + e.Message);
                Logger.FileWrite("Confirm:Status: InProcess");
                transaction.Status = TransactionStatus.InProcess;
                UserContext.LastMessage = "Помилка " + e.Message;

                if (attempt == 1)
                {
                    ConfirmBasket(2, ref transaction);
                }
            }
        }


        //Предварительный платеж
        public static void PrePayment()
        {

        }

        //Платеж
        public static void CheckPayment(string account,ItemCollection items)
        {
            // Replaces any previous CurrentTransaction. Payment later reuses its GUID and its
            // collected items. Status starts as Failure and stays that way if the server call
            // throws.
            UserContext.CurrentTransaction = new Transaction { GUID=Guid.NewGuid(), Status = TransactionStatus.Failure, Account = account, ServiceId = UserContext.CurrentService.ServiceId};

            // The Service.Parameter property is stored in the transaction's request items and
            // added to the caller's items. When items is null, only the transaction keeps it and
            // this check request does not carry it.
            var parameter = UserContext.CurrentService.Properties.FirstOrDefault(p => p.Name == "Service.Parameter");
            if(parameter!=null)
            {
                UserContext.CurrentTransaction.RequestItems.Add(new Item(string.Empty, "Service.Parameter", parameter.Value));
                if (items != null)
                    items.Add(new Item(string.Empty, "Service.Parameter", parameter.Value));
            }

            // The operation defaults to CheckPayment and switches to Authorization only when the
            // service property CheckPayment.Type is exactly "Authorization".
            TransactionOperation checkPaymentTransactionOperaion = TransactionOperation.CheckPayment;
            var checkPaymentType = UserContext.CurrentService.Properties.FirstOrDefault(p => p.Name == "CheckPayment.Type");
            if (checkPaymentType!=null && checkPaymentType.Value== "Authorization")
            {
                checkPaymentTransactionOperaion = TransactionOperation.Authorization;
            }


            var request = new TransactionRequest()
            {
                DateInput = DateTime.Now,
                ObjectId = UserContext.ObjectId,
                Type = TransactionType.Payment,
                System = TransactionSystems.NewWinTerminal,
                Operation = checkPaymentTransactionOperaion,
                ObjectName = "WinTerminal",
                GUID = UserContext.CurrentTransaction.GUID,
                ServiceId = UserContext.CurrentTransaction.ServiceId,
                Items = new ItemCollection
                {
                    new Item(string.Empty, "Account", account)
                },
            };

            // The caller's items go into both this request and the transaction, so Payment
            // forwards them later.
            if(items!=null)
            {
                request.Items.AddRange(items);
                UserContext.CurrentTransaction.AddRequestItems(items);
            }


            try
            {
                // Passes 100 as the second argument.
                var response = UserContext.OperationProvider.DoTransaction(request,100);

                // Success is the status this method treats as a passed check; any other status is
                // queued as an error event below.
                UserContext.CurrentTransaction.Status = response.Status;
                UserContext.LastMessage = UserContext.GetDetail(response.Items, response.ErrorCode);
                UserContext.CurrentTransaction.AddResponseItems(response.Items);

                //Определение ServiceId из Response
                if (response.Items["ServiceId"] != null)
                    UserContext.CurrentTransaction.ServiceId = int.Parse(response.Items["ServiceId"]);

                     //check payment failure
                if (response.Status != TransactionStatus.Success)
                    OperationProvider.terminalEvents.Enqueue(new TerminalLogInfo { Source = "CheckPayment", LogDate = DateTime.Now, Type = (int)ClientAPI.UserControl.TerminalLogType.Error, Message = UserContext.LastMessage +" Account: " +account + " ServiceId: "+request.ServiceId });


            }
            catch (Exception e)
            {
                // Logs a Critical event with the stack trace and rethrows with a connection
                // message, so unlike Payment the caller must handle the failure. A non-numeric
                // ServiceId in the response also ends here, because int.Parse throws on it.
                OperationProvider.terminalEvents.Enqueue(new TerminalLogInfo { Source = "CheckPayment", LogDate = DateTime.Now, Type = (int)ClientAPI.UserControl.TerminalLogType.Critical, Message = e.Message, Trace= e.StackTrace });

                Logger.FileWrite("CheckPayment Exception " + e.Message);
                throw new Exception("Помилка з'єднання з сервером\r\n" + e.Message);
            }
        }
    }

    /// <summary>
    /// Plain settable data for a money transfer, with no checks on any value.
    /// </summary>
    public class MoneyTransferPaymentInfo
    {
        /// <summary>
        /// Номер перевода
        /// </summary>
        public long Number { get; set; }
        /// <summary>
        /// Отправитель
        /// </summary>
        public string PayerName { get; set; }
        /// <summary>
        /// Получатель
        /// </summary>
        public string PayeeName { get; set; }
        /// <summary>
        /// Дата перевода
        /// </summary>
        public DateTime DateSend { get; set; }
        /// <summary>
        /// Сумма перевода
        /// </summary>
        public decimal Amount { get; set; }
    }
}
