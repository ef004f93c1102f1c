/*
 * Client for the terminal's REST API, held as one shared instance. Endpoint methods build a URL
 * from ApiPath and call GetRequest or PostRequest on that instance; both end in Request, which
 * sets the proxy, decodes the JSON and writes a masked log. loginSession, set by SignIn, supplies
 * the Bearer token, and certResponse holds what LoadCert fetched. ChangePassword, both
 * GetFileDropDownList overloads and SendRRO_Z_Report return local values without contacting the
 * server. A server error that comes with a response is raised as a plain Exception whose message
 * is the response body, and a 404 also shows a message box and restarts the application.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using ValdaLor.Clients;
using ValdaLor.Clients.ClientAPI.Models;
using Newtonsoft.Json;
using ValdaLor.Services.Public;

namespace WinHost.Client
{
    /// <summary>
    /// Endpoint methods reach the server only through the getInstance() singleton.
    /// </summary>
    public class HostClientTest
    {
        /// <summary>
        /// Set once by getInstance. Its loginSession is the one every request reads.
        /// </summary>
        private static HostClientTest instance;
        /// <summary>
        /// Lock object used only while creating instance.
        /// </summary>
        private static object syncRoot = new Object();

        /// <summary>
        /// Prepended verbatim to each path such as "Auth/Cert", so it must end with "/".
        /// </summary>
        public string ApiPath { get; set; } = string.Empty;

        /// <summary>
        /// Null until SignIn stores a session; when set, its AccessToken is sent as a Bearer
        /// header.
        /// </summary>
        public LoginResponse loginSession;
        /// <summary>
        /// Overwritten by each LoadCert call.
        /// </summary>
        public CertResponse certResponse;
        
        /// <summary>
        /// The first null check avoids locking once created. The second, inside the lock, keeps two
        /// racing threads from both constructing.
        /// </summary>
        public static HostClientTest getInstance()
        {
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                        instance = new HostClientTest();
                }
            }

            return instance;
        }

        #region Http Requests

        /// <summary>
        /// Writes the JSON body itself and logs the call afterwards. Request is then called without
        /// bytes, so it writes nothing more.
        /// </summary>
        private Tresponse PostRequest<Trequest, Tresponse>(string uri, Trequest data)
            where Trequest : class
            where Tresponse : class
        {

            // Process-wide setting, replaced on every call. A certificate passes only when there
            // are no SslPolicyErrors at all.
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                (se, cert, chain, sslerror) =>
                {
                    return sslerror == System.Net.Security.SslPolicyErrors.None;
                };
            // Restricts new connections to TLS 1.2.
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            var request = (HttpWebRequest)WebRequest.Create(uri);
            // Accepts gzip- or deflate-compressed answers.
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            if (loginSession != null)
            {
                request.PreAuthenticate = true;
                request.Headers.Add("Authorization", "Bearer " + loginSession.AccessToken);
            }

            request.Method = "POST";
            request.ContentType = "application/json";
            // Newtonsoft JSON in UTF-8. A null data throws NullReferenceException here, before any
            // connection is opened.
            var requestByteArray = Serialize<Trequest>(data);

            // Length is in bytes, so multi-byte characters count more than once.
            request.ContentLength = requestByteArray.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(requestByteArray, 0, requestByteArray.Length);
            }

            Logger.FileWrite("Request: " + request.Method + " " + uri);
            // The token value itself is replaced by "***".
            Logger.FileWrite("Authorization: " + (loginSession != null ? "Bearer ***" : string.Empty));
            // The log uses DataContractJsonSerializer, a separate rendering from the Newtonsoft
            // bytes actually sent.
            Logger.FileWrite(Utils.SerializeObjToString<Trequest>(data));
            var response = Request<Tresponse>(request);

            return response;
        }

        /// <summary>
        /// Everything goes in the URL; no body is written.
        /// </summary>
        private Tresponse GetRequest<Tresponse>(string uri)
            where Tresponse : class
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback =
                (se, cert, chain, sslerror) =>
                {
                    return sslerror == System.Net.Security.SslPolicyErrors.None;
                };
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

            var request = (HttpWebRequest)WebRequest.Create(uri);
            // Only gzip decompression is enabled for GET answers.
            request.AutomaticDecompression = DecompressionMethods.GZip;

            if (loginSession != null)
            {
                request.PreAuthenticate = true;
                request.Headers.Add(HttpRequestHeader.Authorization, "Bearer " + loginSession.AccessToken);
            }

            request.Method = "GET";
            request.ContentType = "application/json";
            request.Accept = "application/json";

            // Only the scheme, host and path are logged, so query values such as passwordHash stay
            // out of the log.
            Logger.FileWrite("Request: " + request.Method + " " + request.Address.GetLeftPart(UriPartial.Path));
            Logger.FileWrite("Authorization: " + (loginSession != null ? "Bearer ***" : string.Empty));
            return Request<Tresponse>(request);
        }


        /// <summary>
        /// Applies common headers and an optional proxy, then reads the full answer. It
        /// deserializes the answer into Tresponse and logs the status and the masked body.
        /// </summary>
        private Tresponse Request<Tresponse>(HttpWebRequest request) where Tresponse : class
        {
            request.UserAgent = "WinTerminal";
            request.ContentType = "application/json";
            request.Accept = "application/json";

            Tresponse result = null;

            // No IsProxy entry means False. Text other than true or false makes bool.Parse throw
            // FormatException.
            bool isProxy = bool.Parse(UserConfig.Get("IsProxy") ?? "False");


            if (isProxy)
            {
                // ProxyUrl loses surrounding spaces and trailing slashes, then ":" and the trimmed
                // port are appended: a ProxyPort of " 8080" adds ":8080".
                string proxy_url = UserConfig.Get("ProxyUrl").Trim().TrimEnd('/') + ":" + UserConfig.Get("ProxyPort").Trim();
                string proxy_login = UserConfig.Get("ProxyLogin");
                string proxy_password = UserConfig.Get("ProxyPassword");
                var PROXY = new WebProxy
                {
                    Address = new Uri(proxy_url)
                };
                // A proxy login turns on credentials; without one the proxy is used anonymously.
                if (!string.IsNullOrEmpty(proxy_login))
                    PROXY.Credentials = new NetworkCredential(proxy_login, proxy_password);

                request.Proxy = PROXY;
            }


            try
            {
                // A non-success status raises WebException, handled in the catch.
                using (HttpWebResponse res = (HttpWebResponse)request.GetResponse())
                {
                    using (Stream stream = res.GetResponseStream())
                    {
                        using (var memoryStream = new MemoryStream())
                        {
                            // The full body is buffered before it is decoded.
                            stream.CopyTo(memoryStream);
                            byte[] byteArray = memoryStream.ToArray();
                            string str = Encoding.UTF8.GetString(byteArray);
                            // A JsonException from here is not a WebException, so it leaves the
                            // method before the status and body are logged.
                            var allResult = Deserialize<Tresponse>(byteArray);

                            // The masking below rewrites "AccessToken":"xyz" as
                            // "AccessToken":"***" for any key case, touching only quoted values.
                            Logger.FileWrite($"Response: StatusCode {res.StatusCode}");
                            // the sign-in's token and the certificate stay out of the log
                            Logger.FileWrite(System.Text.RegularExpressions.Regex.Replace(str, "(\"(?:AccessToken|UserCertificate|Cert)\"\\s*:\\s*\")[^\"]*\"", "$1***\"",
                                System.Text.RegularExpressions.RegexOptions.IgnoreCase));
                            result = allResult;
                        }
                    }
                }
            }
            catch (WebException ex)
            {
                // No response means the failure happened before the server answered.
                if (ex.Response != null)
                {
                    using (HttpWebResponse res = (HttpWebResponse)ex.Response)
                    {
                        // A 404 shows the request path and terminal id in a dialog.
                        if (res.StatusCode == HttpStatusCode.NotFound)
                        {
                            MessageBox.Show("Resource not found. " + Environment.NewLine + request.Address.AbsolutePath +
                                Environment.NewLine + "Terminal id = " + UserContext.ObjectId, "Error");

                            // Restart launches a new instance and requests shutdown, but this
                            // method keeps running and throws below.
                            Application.Restart();
                        }
                        using (StreamReader reader = new StreamReader(res.GetResponseStream()))
                        {
                            string jsonString = reader.ReadToEnd();
                            Logger.FileWrite("Request: " + jsonString);
                            // The message is the response body; the status code is not kept in the
                            // exception.
                            throw new Exception(jsonString);
                        }
                    }
                }
                // no answer at all (the network, a timeout, the server's name): the caller learns of it
                throw;
            }

            // Holds the deserialized answer of a successful call.
            return result;
        }

        /// <summary>
        /// UTF-8 JSON bytes via Newtonsoft; null input throws.
        /// </summary>
        private byte[] Serialize<T>(T obj) where T : class
        {
            if (obj == null)
                throw new NullReferenceException();

            var jsonString = JsonConvert.SerializeObject(obj);
            return Encoding.UTF8.GetBytes(jsonString);
        }

        /// <summary>
        /// Parses the UTF-8 text as JSON into T.
        /// </summary>
        private T Deserialize<T>(byte[] byteArray) where T : class
        {
            if (byteArray == null)
                throw new NullReferenceException();

            var result = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(byteArray));
            return result;
        }
        #endregion
        //API

        #region Account
        public ChangePasswordResponse ChangePassword(string oldPassword, string newPassword)
        {
            // Returns an empty response without a request; neither password is read.
            return new ChangePasswordResponse { };
        }

        #endregion
        #region Auth

        /// <summary>
        /// Gets the server key for this login; login is inserted into the URL unescaped.
        /// </summary>
        public SignInFirst SignInFirst(string login, int objectId)
        {
            var path = string.Format("{0}Auth/SignInFirst?login={1}&objectId={2}", ApiPath, login, objectId);

            // GET Request
            return getInstance().GetRequest<SignInFirst>(path);
        }

        /// <summary>
        /// Expects passwordHash already percent-encoded, as CreateKeyHash returns it.
        /// </summary>
        public LoginResponse SignInSecond(string login, int objectId, string passwordHash)
        {
            var path = string.Format("{0}Auth/SignInSecond?login={1}&objectId={2}&passwordHash={3}",
                ApiPath, login, objectId, passwordHash);

            // GET Request
            return getInstance().GetRequest<LoginResponse>(path);
        }
        /// <summary>
        /// Any earlier certResponse is replaced, even by null.
        /// </summary>
        public void LoadCert()
        {
            var path = ApiPath + "Auth/Cert";

            certResponse = getInstance().GetRequest<CertResponse>(path);
        }

        /// <summary>
        /// Runs the two-step handshake and, on success of the first step, stores the session and
        /// calls signInDone.
        /// </summary>
        public void SignIn(string login, int objectId, string plainPassword, Action signInDone = null)
        {
            SignInFirst signinFirstResponse = SignInFirst(login, objectId);  //получение ключа

            // A null first answer leaves loginSession untouched and skips signInDone.
            if (signinFirstResponse != null)
            {
                // The session is stored on this object; later requests read it from getInstance(),
                // which is the same object when SignIn was called through it.
                loginSession = SignInSecond(login, objectId, Utils.CreateKeyHash(plainPassword,
                    signinFirstResponse.ServerKey));

                // Runs once SignInSecond has returned, whatever it returned.
                if (signInDone != null)
                  signInDone();
            }
        } 
        #endregion
        #region Behaivor
        public byte[] GetFileDropDownList(string autocompleteCatalog)
        {
        // Returns an empty array with no request made.
        return new byte[0];
        }

        public byte[] GetFileDropDownList(string autocompleteCatalog, string hash)
        {
        // Returns an empty array; neither argument is read.
        return new byte[0];
        }

        /// <summary>
        /// Posts the terminal status as JSON.
        /// </summary>
        public ProcessStatusResult ProcessStatus(TerminalStatus request)
        {
            string path = ApiPath + "Behaivor/ProcessStatus";

            ProcessStatusResult result = getInstance().PostRequest<TerminalStatus, ProcessStatusResult>(path, request);

            return result;
        }
        #endregion
        #region Collection

        public ItemCollectionResponse GetOperationParameters(long operationId)
        {
            // operationId is formatted into the query string.
            var path = string.Format("{0}Collection/GetOperationParameters?operationId={1}", ApiPath, operationId);

            var response = getInstance().GetRequest<ItemCollectionResponse>(path);
            return response;
        }

        /// <summary>
        /// Search criteria are sent as a JSON body.
        /// </summary>
        public List<CollectOperation> GetSearchOperations(SearchRequest searchRequest)
        {
            string path = ApiPath + "Collection/GetSearchOperations";

            var response = getInstance().PostRequest<SearchRequest, List<CollectOperation>>(path, searchRequest);
            return response;
        }

        /// <summary>
        /// Operations belonging to one collection session.
        /// </summary>
        public List<CollectOperation> GetCollectionOperations(int collectSessionId)
        {
            string path = ApiPath + "Collection/GetCollectionOperations?collectSessionId=" + collectSessionId;

            var response = getInstance().GetRequest<List<CollectOperation>>(path);
            return response;
        }

        /// <summary>
        /// Report for one collection session.
        /// </summary>
        public CollectionInfo GetCollectionReport(int collectSessionId)
        {
            string path = ApiPath + "Collection/GetCollectionReport?collectSessionId=" + collectSessionId;

            var response = getInstance().GetRequest<CollectionInfo>(path);
            return response;
        }
        #endregion 
        #region Operation

        /// <summary>
        /// Выполняет транзакцию
        /// </summary>
        /// <param name="transactionRequest"></param>
        /// <returns></returns>
        public TransactionResponse DoTransaction(TransactionRequest transactionRequest)
        {
            // Sends the transaction as a JSON POST body.
            string path = ApiPath + "Operation/DoTransaction";

            TransactionResponse result = getInstance().PostRequest<TransactionRequest, TransactionResponse>(path,
                transactionRequest);
            return result;
        }

        #endregion

        #region Transaction
        public String DoCancel(String trId)
        {
            // trId goes into the query as given; the answer must be a JSON string.
            string path = ApiPath + "Transaction/DoCancel?transactionId=" + trId;

            var response = getInstance().GetRequest<string>(path);
            return response;
        }
        #endregion
        #region Profile
        /// <summary>
        /// Возвращает конфигурацию обмена терминала
        /// </summary>
        /// <returns>SystemConfig</returns>
        public SystemConfig GetConfig()
        {
            // Returns the exchange configuration the server holds for this terminal.
            string path = ApiPath + "Profile/GetConfig";

            var response = getInstance().GetRequest<SystemConfig>(path);


            return response;
        }

        public CommissionConfig GetTerminalServiceCommissions(int terminalId, int profileId, int serviceId)
        {
            // terminalId, profileId and serviceId all travel as query parameters.
            var path = string.Format("{0}Profile/GetTerminalServiceCommissions?terminalId={1}&profileId={2}&serviceId={3}", ApiPath, terminalId, profileId, serviceId);

            var response = getInstance().GetRequest<CommissionConfig>(path);
            return response;
        }

        public CommissionProfile GetCommissionProfile(int terminalId)
        {
            // Uses the Commission controller path.
            var path = string.Format("{0}Commission/GetCommissionProfile?terminalId={1}", ApiPath, terminalId);

            var response = getInstance().GetRequest<CommissionProfile>(path);
            return response;
        }


        public List<ErrorMessage> GetErrorMessages(string lang)
        {
            // lang is appended unescaped.
            string path = ApiPath + "Profile/GetErrorMessages?lang=" + lang;

            var response = getInstance().GetRequest<List<ErrorMessage>>(path);
            return response;
        }
        public MerchantConfig GetMerchants(long terminalId)
        {
            // Merchant settings for the given terminal.
            string path = string.Format("{0}Profile/GetMerchants?terminalId={1}", ApiPath, terminalId);
            var response = getInstance().GetRequest<MerchantConfig>(path);

            return response;
        }
        #endregion
        #region Session

        public int OpenCollectionSession(OpenCollectSessionRequest request)
        {
            string path = ApiPath + "Session/OpenCollectionSession";

            var response = getInstance().PostRequest<OpenCollectSessionRequest, OpenCollectionResponse>(path, request);
            // Throws NullReferenceException if the answer deserializes to null; otherwise only
            // Status is returned.
            return response.Status;
        }
        public int GetCollectionSession()
        {
            string path = ApiPath + "Session/GetCollectionSession";

            var response = getInstance().GetRequest<CollectionSessionResponse>(path);
            // Same null rule as OpenCollectionSession; only Status is returned.
            return response.Status;
        }
        #endregion

        #region Report


        public string SendPOS_Z_Report(decimal amount, int billAmount, decimal amountCancelled, int billAmountCancelled,
            string merchantId, DateTime date)
        {
            // Accepted and cancelled totals and bill counts for one merchant and date.
            var request = new zReport()
            {
                AmountAccepted = amount,
                BillsAmountAccepted = billAmount,
                AmountCancelled = amountCancelled,
                BillsAmountCancelled = billAmountCancelled,
                MerchantId = merchantId,
                ReportDate = date,
            };

            string path = ApiPath + "Report/z";

            // Posts the report; the answer is read as a JSON string.
            var response = getInstance().PostRequest<zReport, string>(path, request);

            return response;
        }

        public string SendRRO_Z_Report(String zReport, DateTime date)
        {
            // The method sends nothing and returns the literal assembled here; neither zReport nor
            // date is read.
            var zReportStr = "<DAT DI=\"9508\" DT=\"0\" FN=\"3000000001\" TN=\"     12345678\" V=\"1\" ZN=\"802004684\">" +
                "<Z NO=\"115\"><IO NM=\"\" SMI=\"0\" SMO=\"0\" SMT=\"469900\" T=\"0\"></IO>" +
                "<M NM=\" SMI=\"469900\" SMO=\"0\" T=\"0\"></M>" +
                "<M NM=\"\" SMI=\"33100\" SMO=\"0\" T=\"1\"></M><NC NI=\"2\" NO=\"0\"></NC><TXS DTI=\"0\" DTO=\"0\" DTPR=\"0.00\" SMI=\"503000\" SMO=\"0\" TL=\"0\" TS=\"20200410\" TX=\"1\" TXAL=\"0\" TXI=\"0\" TXO=\"0\" TXPR=\"0.00\" TXTY=\"0\">" +
                "</TXS></Z><TS>20201213180300</TS></DAT><MAC DI=\"9508\" NT=\"2642294273\">" +
                "ABoAAAHOAAAAABQAEPz7AAAlJAKTL82ezGBfXUw=</MAC>";

            var request = new RroZreport()
            {};
            return zReportStr;
        }

        #endregion
    }
}
