using System;
using System.Linq;
using System.Net;
using ValdaLor.Clients;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using WinHost.Client;
using Xunit;

namespace WinTerminal.Tests
{
    /// <summary>The processing server's rules, through the program's HostClient and OperationProvider.</summary>
    [Collection("terminal")]
    public class ServerTests
    {
        readonly Terminal t;
        public ServerTests(Terminal t) { this.t = t; }

        static HostClient Client => HostClient.getInstance();

        [Fact]
        public void SignsInOnlyWithTheHashOfAFreshKey()
        {
            var key = Client.SignInFirst(Terminal.Login, 1001).ServerKey;
            var refused = Assert.ThrowsAny<Exception>(() => Client.SignInSecond(Terminal.Login, 1001, Utils.CreateKeyHash("wrong", key)));
            Assert.Contains("Невірний", refused.Message);

            key = Client.SignInFirst(Terminal.Login, 1001).ServerKey;
            var session = Client.SignInSecond(Terminal.Login, 1001, Utils.CreateKeyHash(Terminal.Password, key));
            Assert.Equal(UserContext.UserId, session.UserId);
            Assert.False(string.IsNullOrEmpty(session.AccessToken));
            Assert.ThrowsAny<Exception>(() => Client.SignInSecond(Terminal.Login, 1001, Utils.CreateKeyHash(Terminal.Password, key)));
        }

        [Fact]
        public void AnswersOnlyRequestsBearingAToken()
        {
            Func<string, HttpStatusCode> get = token =>
            {
                var request = WebRequest.CreateHttp(Client.ApiPath + "Profile/GetConfig");
                if (token != null)
                    request.Headers.Add("Authorization", "Bearer " + token);
                try { using (var response = (HttpWebResponse)request.GetResponse()) return response.StatusCode; }
                catch (WebException e) { return ((HttpWebResponse)e.Response).StatusCode; }
            };
            Assert.Equal(HttpStatusCode.Unauthorized, get(null));
            Assert.Equal(HttpStatusCode.Unauthorized, get("forged"));
            Assert.Equal(HttpStatusCode.OK, get(Client.loginSession.AccessToken));
        }

        static TransactionRequest Request(TransactionOperation operation, long requestId, params Item[] items)
        {
            var request = new TransactionRequest
            {
                DateInput = DateTime.Now, ObjectId = UserContext.ObjectId, Type = TransactionType.Payment,
                System = TransactionSystems.NewWinTerminal, Operation = operation, ObjectName = "WinTerminal",
                GUID = Guid.NewGuid(), ServiceId = 101, RequestId = requestId,
                Sum = new SumCollection { new Sum(PaymentType.Cash, Currency.UAH, 10m, 1m) }
            };
            request.Items.AddRange(items);
            return request;
        }

        [Fact]
        public void AcceptsOnlyPaymentsSignedByTheTerminal()
        {
            var request = Request(TransactionOperation.Payment, UserContext.GetNextOrderId(), new Item("", "Account", "0501230010"));
            // the terminal's signature over a changed amount
            UserContext.OperationProvider.DoTransaction(request);
            request.Sum[0].Amount = 1000m;
            var forged = Client.DoTransaction(request);
            Assert.Equal(TransactionStatus.Declined, forged.Status);
            Assert.Equal("INVALID_SIGNATURE", forged.ErrorCode);
            // a signature that is not the terminal's
            request.Sum[0].Amount = 10m;
            request.Items.Find(i => i.Name == "AvtorSign").Value = Convert.ToBase64String(new byte[64]);
            Assert.Equal("INVALID_SIGNATURE", Client.DoTransaction(request).ErrorCode);
        }

        [Fact]
        public void MovesAPaymentThroughItsStates()
        {
            long requestId = UserContext.GetNextOrderId();
            var paid = UserContext.OperationProvider.DoTransaction(Request(TransactionOperation.Payment, requestId, new Item("", "Account", "0501230011")));
            Assert.Equal(TransactionStatus.Accepted, paid.Status);

            var waiting = UserContext.OperationProvider.DoTransaction(Request(TransactionOperation.BatchWaitingCheck, requestId, new Item("", "RequestId", requestId.ToString())));
            Assert.Equal(paid.TransactionId, waiting.TransactionId);

            var id = new Item("", "TransactionId", paid.TransactionId.ToString());
            Assert.Equal(TransactionStatus.Success, UserContext.OperationProvider.DoTransaction(Request(TransactionOperation.PaymentConfirm, requestId, id)).Status);

            var other = UserContext.OperationProvider.DoTransaction(Request(TransactionOperation.Payment, UserContext.GetNextOrderId(), new Item("", "Account", "0501230012")));
            UserContext.OperationProvider.DoTransaction(Request(TransactionOperation.PaymentReject, 0, new Item("", "TransactionId", other.TransactionId.ToString())));
            var operations = UserContext.OperationProvider.GetCollectionOperations(UserContext.CollectSessionId);
            Assert.NotEqual(operations.Single(o => o.TransactionId == paid.TransactionId).StatusId, operations.Single(o => o.TransactionId == other.TransactionId).StatusId);
            Assert.Equal((int)TransactionStatus.Declined, operations.Single(o => o.TransactionId == other.TransactionId).StatusId);
        }
    }
}
