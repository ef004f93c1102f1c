/*
 * Tests the program's WebSocket server on port 2020 and its basket, acting as a web-shop client
 * while driving the main window through the shared Terminal fixture. A single lazily made
 * connection is shared by every test in the class, because the server serves one client at a time;
 * tests that leave replace the Lazy so the next Value connects afresh. Send pairs each message
 * with one answer, while payment results come unasked and are read with Receive. The basket, cash
 * balance and desk queue carry over between tests, so tests empty the basket or wait for the desk
 * before reading the balance.
 */
using System;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValdaLor.Clients;
using ValdaLor.Clients.Controls;
using ValdaLor.Clients.Forms;
using Xunit;

namespace WinTerminal.Tests
{
    /// <summary>Web-shop orders: the WebSocket API on port 2020, DevPay and the basket.</summary>
    [Collection("terminal")]
    public class WebShopTests
    {
        /// <summary>
        /// The one Terminal of the "terminal" collection, so this class shares the running program
        /// with WindowTests.
        /// </summary>
        readonly Terminal t;
        public WebShopTests(Terminal t) { this.t = t; }

        /// <summary>A web-shop client of the program's WebSocket server, one connection for all (it serves one client at a time).</summary>
        class WebShop
        {
            ClientWebSocket ws;
            public WebShop()
            {
                // Retries for up to WaitUntil's default 30 seconds, since the server may still be
                // serving the previous client or not yet be listening; a failed attempt leaves its
                // socket behind and the next attempt makes a new one.
                Terminal.WaitUntil(() =>
                {
                    try { ws = new ClientWebSocket(); ws.ConnectAsync(new Uri("ws://127.0.0.1:2020/"), CancellationToken.None).Wait(); return true; }
                    catch { return false; }
                });
            }

            /// <summary>Sends the message as JSON (a string as it is) and returns the answer.</summary>
            public JObject Send(object message)
            {
                // A string goes out unchanged, which lets a test send text that is not valid JSON.
                var bytes = Encoding.UTF8.GetBytes(message as string ?? JsonConvert.SerializeObject(message));
                ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
                return Receive();
            }

            public JObject Receive()
            {
                // One ReceiveAsync into 8192 bytes, and only the Count bytes it returned are
                // parsed; EndOfMessage is not checked.
                var buffer = new byte[8192];
                var task = ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                Assert.True(task.Wait(30000), "no answer");
                return JObject.Parse(Encoding.UTF8.GetString(buffer, 0, task.Result.Count));
            }

            public string SignIn() => (string)Send(new { Login = "Gardatro", Pass = "shop-test-2020" })["Token"];

            /// <summary>Reads what the program still sent, then closes the connection.</summary>
            public void Leave()
            {
                // Keeps reading as long as each receive completes within a second, then aborts
                // without a close handshake, so the server sees its client drop.
                while (ws.ReceiveAsync(new ArraySegment<byte>(new byte[8192]), CancellationToken.None).Wait(1000)) { }
                ws.Abort();
            }
        }

        /// <summary>
        /// Static because xUnit makes a new WebShopTests instance for each test, while the
        /// connection has to outlive them.
        /// </summary>
        static Lazy<WebShop> connection = new Lazy<WebShop>(() => new WebShop());

        [Fact]
        public void SignsInOnlyWithTheShopsCredentials()
        {
            var shop = connection.Value;
            // the shop's password is the tests' App.config setting, not the program's own
            Assert.Equal(5, (int)shop.Send(new { Login = "Gardatro", Pass = "<password>" })["Status"]);
            var answer = shop.Send(new { Login = "Gardatro", Pass = "shop-test-2020" });
            Assert.Equal(0, (int)answer["Status"]);
            // The token handed out has to be the one the server keeps for its current client.
            Assert.Equal(UserContext.tcpServer.clientToken.ToString(), (string)answer["Token"]);
        }

        [Fact]
        public void ServesTheNextClientWhenOneLeaves()
        {
            // Kept to prove the server takes the next client on the listener it already has rather
            // than making a new one.
            var listener = UserContext.tcpServer.tcpListener;
            connection.Value.Leave();
            connection = new Lazy<WebShop>(() => new WebShop());
            Assert.NotNull(connection.Value.SignIn());
            Assert.Same(listener, UserContext.tcpServer.tcpListener);
        }

        [Fact]
        public void DropsThePaymentResultOfAShopThatLeftAndServesTheNext()
        {
            var shop = connection.Value;
            var server = UserContext.tcpServer;
            var listener = server.tcpListener;
            Assert.Equal(6, (int)shop.Send(new { Orders = new[] { "20250005" }, Token = shop.SignIn() })["Orders"][0]["Status"]);
            shop.Leave();
            // connectedTcpClient is private, so it is read by reflection; a null client counts as
            // gone.
            var client = server.GetType().GetField("connectedTcpClient", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Terminal.WaitUntil(() => !(client.GetValue(server) as System.Net.Sockets.TcpClient)?.Connected ?? true);
            // The desk has to finish its queue first, or the cash read next could still change.
            Terminal.WaitForTheDesk();
            decimal cash = UserContext.balance.Cash, total = Assert.Single(UserContext.Basket).Total;
            t.Ui(() => Terminal.Click(t.Page, "bPayment"));
            // Paying still books the order's total as cash, even though no shop is left to hear
            // the result.
            Terminal.WaitUntil(() => UserContext.balance.Cash == cash + total);

            connection = new Lazy<WebShop>(() => new WebShop());
            Assert.Equal(0, (int)connection.Value.Send(new { Login = "Gardatro", Pass = "shop-test-2020" })["Status"]);
            Assert.Same(listener, server.tcpListener);
        }

        [Fact]
        public void TakesAnOrderIntoTheBasketAndReportsItsPayment()
        {
            var shop = connection.Value;
            string token = shop.SignIn();
            // A bad token is answered with status 1, and the basket is left untouched by it.
            Assert.Equal(1, (int)shop.Send(new { Orders = new[] { "20250001" }, Token = "bad" })["Status"]);

            // Two orders in one message get one answer entry each, in the order sent; only the
            // first is taken into the basket.
            var answer = shop.Send(new { Orders = new[] { "20250001", "20259999" }, Token = token });
            Assert.Equal(6, (int)answer["Orders"][0]["Status"]);
            Assert.Equal(3, (int)answer["Orders"][1]["Status"]);
            var item = Assert.Single(UserContext.Basket);
            // 1% of 150 is 1.5, below the minimum, so the fee is 5 and the total 155.
            Assert.Equal(150m + 5m, item.Total);   // 1%, at least 5
            var basket = Assert.IsType<BasketControl>(t.Page);

            t.Ui(() => Terminal.Click(basket, "bPayment"));
            // The payment result arrives unasked on the shop's connection after the basket is
            // paid.
            var result = shop.Receive();
            Assert.Equal("20250001", (string)result["Orders"][0]["Order"]);
            Assert.Equal(0, (int)result["Orders"][0]["Status"]);
            Terminal.WaitUntil(() => UserContext.Basket.Count == 0);
            // DocumentToPrint holds the last text the program printed; here it is the basket's
            // receipt.
            Assert.Contains("20250001", MainForm.DocumentToPrint);
        }

        [Fact]
        public void PrintsTheShopsReceiptAndCancelsItsPage()
        {
            var shop = connection.Value;
            string token = shop.SignIn();
            // A bad token gets an empty JSON object back and nothing printed.
            Assert.Empty(shop.Send(new { Receipt = new[] { "ЧЕК 77" }, Token = "bad" }).Properties());
            var answer = shop.Send(new { Receipt = new[] { "ЧЕК 77", "Дякуємо" }, Token = token, ReceiptId = "77" });
            Assert.Equal(100, (int)answer["Status"]);
            Assert.Equal("77", (string)answer["ReceiptID"]);
            Assert.Contains("ЧЕК 77", MainForm.DocumentToPrint);
            // a message longer than one read of the server, and one that is not JSON, are answered too
            var lines = Enumerable.Range(1, 400).Select(i => "Рядок чека " + i).ToArray();
            // 400 lines serialize to well over 8192 bytes, so the server has to read the message
            // in more than one piece.
            Assert.Equal(100, (int)shop.Send(new { Receipt = lines, Token = token })["Status"]);
            Assert.Contains("Рядок чека 400", MainForm.DocumentToPrint);
            Assert.Equal(3, (int)shop.Send("{\"Orders\": [")["Status"]);

            // Opening a service page first gives the OrderGuid message a page to cancel; the
            // answer is status 4 and the right panel is left empty.
            t.Open(101);
            answer = shop.Send(new { OrderGuid = Guid.NewGuid().ToString(), Token = token });
            Assert.Equal(4, (int)answer["Status"]);
            Assert.Null(t.Page);
        }

        [Fact]
        public void TheWebOrderPagePutsTheOrderInTheBasket()
        {
            t.Do(t.Open(9677), "bNext", "tOrder", "20250002");
            var item = Assert.Single(UserContext.Basket);
            Assert.Equal("20250002", item.Account);
            Assert.IsType<BasketControl>(t.Page);
            // Removing the item leaves the basket empty for the tests that follow.
            t.Ui(() => Terminal.Click(item, "bRemove"));
        }

        /// <summary>DevPay: the operator types the parcel and payment kind in ManualPayment.</summary>
        void DevPay(string parcel, bool card)
        {
            // Dialog clicks the DevPay menu item and fills in ManualPayment; button1 submits it.
            t.Dialog<ManualPayment>("devPayToolStripMenuItem", f =>
            {
                ((CheckBox)Terminal.Get(f, "cCard")).Checked = card;
                Terminal.Text(f, "tPass", "MANUAL_PAYMENT_PASSWORD");
                Terminal.Text(f, "tPriteniaNumber", parcel);
                Terminal.Text(f, "tMerch", "1");
                Terminal.Click(f, "button1");
            });
            // The parcel reaches the basket asynchronously, so the test waits for it rather than
            // checking at once.
            Terminal.WaitUntil(() => UserContext.Basket.Any(i => i.Account == parcel));
        }

        [Fact]
        public void DevPayPutsAParcelInTheBasketAndRemovesIt()
        {
            DevPay("20250002", false);
            Assert.IsType<BasketControl>(t.Page);
            // The toolbar's basket button shows the item count, here going from 1 to 0.
            Assert.Equal("Платежі (1)", t.Ui(() => ((ToolStripItem)Terminal.Get(t.Form, "bBasket")).Text));
            t.Ui(() => Terminal.Click(UserContext.Basket[0], "bRemove"));
            Assert.Empty(UserContext.Basket);
            Assert.Equal("Платежі (0)", t.Ui(() => ((ToolStripItem)Terminal.Get(t.Form, "bBasket")).Text));
        }

        [Fact]
        public void PaysTheBasketByCardThroughThePosTerminal()
        {
            var shop = connection.Value;
            string token = shop.SignIn();
            DevPay("20250003", true);
            // Kept before paying, because the basket item and its transaction are gone once the
            // basket is paid.
            var transaction = UserContext.Basket[0].Transaction;
            Terminal.WaitForTheDesk();
            decimal cash = UserContext.balance.Cash;
            t.Ui(() => Terminal.Click(t.Page, "bPayment"));
            // the shop connected hears of DevPay's parcel as of its own orders: taken, then paid
            shop.Receive();
            shop.Receive();
            Terminal.WaitUntil(() => UserContext.Basket.Count == 0);
            Terminal.WaitForTheDesk();
            Assert.NotNull(transaction.RequestItems["Rrn"]);
            // The card payment's Rrn has to be the one the POS terminal last reported.
            Assert.Equal(UserContext.Pos.PosStatus.Rrn, transaction.RequestItems["Rrn"]);
            Assert.Equal(cash, UserContext.balance.Cash);   // a card payment takes no cash

            // a web order paid after it is cash: the desk takes its total, the POS terminal no purchase
            var pos = UserContext.Pos.PosStatus;
            shop.Send(new { Orders = new[] { "20250004" }, Token = token });
            decimal total = Assert.Single(UserContext.Basket).Total;
            t.Ui(() => Terminal.Click(t.Page, "bPayment"));
            Assert.Equal(0, (int)shop.Receive()["Orders"][0]["Status"]);
            // Cash grows by the web order's total, for example from 500 to 655 for a 155 total.
            Terminal.WaitUntil(() => UserContext.balance.Cash == cash + total);
            Assert.Same(pos, UserContext.Pos.PosStatus);
        }
    }
}
