/*
 * Wraps one shared host client: most instance methods pass their arguments to the client unchanged
 * and return its result. Sync is static and runs on its own. It builds a TerminalStatus from
 * UserContext (config versions, a CRC of the active services, queued terminal events) and sends it
 * through UserContext.OperationProvider. It records CONNECTED or DISCONNECTED in
 * UserContext.SyncMessage instead of throwing. DoTransaction first strips collection and signature
 * items from the request. For payments only, it then builds a semicolon-separated string, signs it
 * with the key from the client's PKCS#12 certificate, and appends the string, the signature and
 * the collection session and user ids before sending.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Text;
using Newtonsoft.Json;
using System.Linq;

using WinHost.Client;
using ValdaLor.Services.Public;
using ValdaLor.Services.Common;
using ValdaLor.Clients.ClientAPI.Models;
using System.Timers;


namespace ValdaLor.Clients.Providers
{
    public class OperationProvider
    {
        static string OperationUrl = System.Configuration.ConfigurationManager.AppSettings["OperationUrl"];
        /// <summary>
        /// Events waiting to be reported. Sync copies this queue into each status it builds and
        /// dequeues the events once the server has taken the status, so a failed call keeps them.
        /// </summary>
        public static Queue<TerminalLogInfo> terminalEvents = new Queue<TerminalLogInfo>();

        public bool ChangePassword(string oldPassword, string newPassword)
        {
            // Only the result flag of the client's reply is returned; the other fields of the
            // reply are dropped.
            return client.ChangePassword(oldPassword, newPassword).result;
        }

        public SystemConfig GetSystemConfig()
        {
            return client.GetConfig();
        }

        public string DoCancel(string trId)
        {
            return client.DoCancel(trId);
        }

        public CommissionConfig GetTerminalServiceCommissions(int TerminalId, int ProfileId, int ServiceId)
        {
            return client.GetTerminalServiceCommissions( TerminalId,  ProfileId,  ServiceId);
        }

        public CommissionProfile GetCommissionProfile(int TerminalId)
        {
            return client.GetCommissionProfile(TerminalId);
        }

        public int OpenCollectionSession(OpenCollectSessionRequest request)
        {
            return client.OpenCollectionSession(request);
        }

        public int GetCollectionSession()
        {
            return client.GetCollectionSession();
        }

        public string SendPOS_Z_Report(decimal amount,
                                       int  billAmount,
                                       decimal amountCancelled,
                                       int billAmountCancelled,
                                       string merchantId,
                                       DateTime date)
        {
            return client.SendPOS_Z_Report(amount,
                                           billAmount,
                                           amountCancelled,
                                           billAmountCancelled,
                                           merchantId,
                                           date);
        }

        public CollectionInfo GetCollectionReport(int collectSessionId)
        {
            return client.GetCollectionReport(collectSessionId);
        }
        public byte[] GetFileDropDownList(string autocompletecatalog)
        {
            return client.GetFileDropDownList(autocompletecatalog);
        }
        public byte[] GetFileDropDownList(string autocompletecatalog, string hash)
        {
            return client.GetFileDropDownList(autocompletecatalog, hash);
        }

        public List<CollectOperation> GetCollectionOperations(int collectSessionId)
        {
            return client.GetCollectionOperations(collectSessionId);
        }

        public ItemCollectionResponse GetOperationParameters(long transactionId)
        {
            return client.GetOperationParameters(transactionId);
        }

        public TransactionRecalculation GetTransactionRecalculation(long transactionId)
        {
            return client.GetTransactionRecalculation(transactionId);
        }

        public List<ClientServiceInfo> ClientServicesGet(string msisdn)
        {
            return client.ClientServicesGet(msisdn);
        }

        public List<ErrorMessage> GetErrorMessages(string lang = "uk")
        {
            List<ErrorMessage> list =  client.GetErrorMessages(lang);
            return list;
        }

        public MerchantConfig GetMerchants(long terminalId)
        {
            MerchantConfig list = client.GetMerchants(terminalId);
            return list;
        }

        /// <summary>
        /// A single algorithm factory shared by every DoTransaction call and handed to both the
        /// PKCS#12 key store and the CMS signer.
        /// </summary>
        private static DsLib.Algorithms.CryptoAlgorithmFactory algs = new DsLib.Algorithms.CryptolibAlgFactory();

        public static void Sync()
        {
            try
            {
                Logger.FileWrite("[=============== SyncEx ===============]");
                // Example: active services 3 and 15 give "3 15". The CRC32 of its UTF-8 bytes
                // becomes ServicesVersion, so the value follows both the set and the order of the
                // services.
                string servicesCrc = String.Join(" ", UserContext.ActiveServices.Select(i => i.ToString()).ToArray());
                ICSharpCode.SharpZipLib.Checksum.Crc32 crc = new ICSharpCode.SharpZipLib.Checksum.Crc32();
                crc.Update(Encoding.UTF8.GetBytes(servicesCrc));
               
                // crc.Value is cast to int and printed as hex. A value such as 0x1A2B prints
                // "1A2B" and is padded to "00001A2B". Values above int.MaxValue become negative
                // and print as eight two's-complement digits, so the result is always eight
                // characters.
                string servicesVersion = ((int)crc.Value).ToString("X").PadLeft(8, '0');
                
                // Example: menu profile 2 version 5, commission profile 1 version 7 and terminal
                // version 4 give "menu:2.5;commissions:1.7;receipts:37;terminal:4"; the receipts
                // part is fixed. A null config in UserContext throws here and ends in the general
                // catch.
                TerminalStatus status = new TerminalStatus
                {
                    TerminalId = UserContext.ObjectId,
                    PendingUpdates = "",
                    CommitUpdates = "",
                    ConfigVersion = "menu:" + UserContext.MenuConfig.ProfileId.ToString()
                        + "." + UserContext.MenuConfig.Version.ToString()
                        + ";commissions:" + UserContext.CommissionProfile.ProfileId.ToString()
                        + "." + UserContext.CommissionProfile.Version.ToString()
                        + ";receipts:37"
                        + ";terminal:" + UserContext.TerminalConfig.Version.ToString(),
                    StatusCode = "1",
                    Version = UserContext.Version,
                    OSVersion = Environment.OSVersion.ToString(),
                    ServicesVersion = servicesVersion,
                };

                if (terminalEvents.Count > 0)
                {
                    // Copies every queued event into status.Logs in queue order. The initializer
                    // does not set Logs, so it must already be a list when the status is created.
                    foreach (TerminalLogInfo tli in terminalEvents.ToArray())
                    {
                        status.Logs.Add(tli);
                    }
                }
                // Version is cut to its first 100 characters; for a 120-character version only
                // characters 0 to 99 are sent.
                if(status.Version.Length > 100)
                    status.Version = status.Version.Substring(0,100);
                Logger.FileWrite("SyncEx.Request: " + Utilities.ClassToString(status));
                // Sync is static and the client field belongs to an instance, so the call goes
                // through the instance held in UserContext. The result is not examined: any reply
                // that does not throw counts as connected, and the events it carried are reported.
                ProcessStatusResult result = UserContext.OperationProvider.ProcessStatus(status);
                status.Logs.ForEach(tli => terminalEvents.Dequeue());

                UserContext.SyncMessage = "CONNECTED";
            }
            catch (System.Web.HttpException he)
            {
                // The server's HTTP status: 403 asks for a restart, any other reports DISCONNECTED.
                if (he.GetHttpCode() == 403)
                    UserContext.SyncMessage = "DISCONNECTED Перезапустіть термінал";
                else
                    UserContext.SyncMessage = "DISCONNECTED";
                Logger.FileWrite("ProcessStatus.Exception: " + he.Message);
            }
            catch (Exception e)
            {
                // Every other failure reports DISCONNECTED; a later successful Sync sets CONNECTED
                // again.
                UserContext.SyncMessage = "DISCONNECTED";
                Logger.FileWrite("ProcessStatus.Exception: " + e.Message);
            }
        }
        public ProcessStatusResult ProcessStatus(TerminalStatus status)
        {
            return client.ProcessStatus(status);
        }

        public List<CollectOperation> GetSearchOperations(SearchRequest request)
        {
            return client.GetSearchOperations(request);
        }

        /// <summary>
        /// Each instance takes the client from getInstance. DoTransaction also reads the client's
        /// certResponse to get the signing certificate.
        /// </summary>
        WinHost.Client.HostClient client = WinHost.Client.HostClient.getInstance() ;
        /// <summary>
        /// Changes request.Items in place. Non-payment requests are sent with none of the removed
        /// items, the signature items of an earlier request included.
        /// </summary>
        public ValdaLor.Services.Public.TransactionResponse DoTransaction(ValdaLor.Services.Public.TransactionRequest request, int timeout = 100)
        {
            request.Items.RemoveAll(item => item.Name == "CollectSessionId");
            request.Items.RemoveAll(item => item.Name == "CollectUserId");
            request.Items.RemoveAll(item => item.Name == "Sign");
            request.Items.RemoveAll(item => item.Name == "SignTimeStamp");
            request.Items.RemoveAll(item => item.Name == "AvtorBuffer" || item.Name == "AvtorSign");
            
            // Only payments are signed. The signed string is
            // RequestId;System;ServiceId;ObjectId;amount;date;account. The amount comes from the
            // first cash or voucher Sum, else from the first Sum (a cashless batch or basket
            // payment), and is 0 with no Sum at all (a prepared order), formatted "##.00" in
            // invariant culture: 150.5 gives "150.50" and 0.5 gives ".50". A missing Account item
            // leaves the string ending in ';'.
            if(request.Operation == TransactionOperation.Payment)
            {
                // Подготовка строки для подписи (см. док "Авторизация УДП-3 - Клентам.docx")
                var AvtorBuffer = string.Format("{0};", request.RequestId)
                            + string.Format("{0};", request.System)
                            + string.Format("{0};", request.ServiceId)
                            + string.Format("{0};", request.ObjectId)
                            + ((request.Sum?.Find(s => s.PaymentType == PaymentType.Cash || s.PaymentType == PaymentType.Voucher) ?? request.Sum?.FirstOrDefault())?.Amount ?? 0m).ToString("##.00", System.Globalization.CultureInfo.InvariantCulture) + ";"
                            + request.DateInput.ToString("yyyy-MM-dd HH:mm:ss") + ";"
                            + request.Items.Find(e => e.Name == "Account")?.Value;

                // Добавляем строку для подписи в items как AvtorBuffer 
                request.Items.Add(new Item("", "AvtorBuffer", AvtorBuffer));

                // Преобразует строку для подписи в массив
                byte[] data = System.Text.Encoding.UTF8.GetBytes(AvtorBuffer);

                // Загружает файл ключа подписи, используя код терминала(см. док "Авторизация УДП-3 - Клентам.docx") 
                DsLib.KeyStores.KeyStore store = new DsLib.KeyStores.KeyStorePKCS12(Convert.FromBase64String(client.certResponse.Cert),
                                        algs);


                // Slot 0 is used for the login and again for the certificate and key lookups. The
                // password is the KeyStorePassword setting with the request's ObjectId in it, so it
                // differs for each terminal.
                int slot = 0;
                var password = string.Format(ConfigurationManager.AppSettings["KeyStorePassword"], request.ObjectId);

                // Подключение к ключу (используется серверная часть клиента и устройство id карта = 0)
                store.login(slot,
                            password);

                // Получения сертификата из ключевого файла и загружает ключ по параметрам KEY_USAGE = digitalSignature, EXTENDED_KEY_USAGE = 1.2.804.2.1.1.1.1.3.1.1

                DsLib.Certificate cert = store.getCertificates(slot, true, 1, "1.2.804.2.1.1.1.1.3.1.1")[0];
                // Reached only when the [0] index above found a certificate; an empty result has
                // already thrown before any key is read.
                DsLib.PrivateKeys.PrivateKey key = store.getPrivateKey(slot, cert);

                // Создает объект для формирования подписи 
                DsLib.CmsAdvanced cms = new DsLib.CmsAdvanced(false,algs);

                // добавляет сертификат и ключ подписи 
                cms.addSigner(cert.getEncoded(), key);

                // добавляет данные AvtorBuffer
                cms.update(data);
                cms.removeCertificates();

                // Подписывание 
                string sign = Convert.ToBase64String(cms.getEncoded());

                // Добавляем подпись в items как AvtorSign 
                request.Items.Add(new Item("", "AvtorSign", sign));

                request.Items.Add(new Item("", "CollectSessionId", UserContext.CollectSessionId.ToString()));
                request.Items.Add(new Item("", "CollectUserId", UserContext.UserId.ToString()));
            }
            
            // For payments the request now carries AvtorBuffer, AvtorSign, CollectSessionId and
            // CollectUserId. The session and user ids are added after signing, so they are not
            // part of the signed string.
            ValdaLor.Services.Public.TransactionResponse response = client.DoTransaction(request);
            return response;
        }
    }
}
