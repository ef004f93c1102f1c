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
        readonly Terminal t;
        public WebShopTests(Terminal t) { this.t = t; }

        /// <summary>A web-shop client of the program's WebSocket server, one connection for all (it serves one client at a time).</summary>
        class WebShop
        {
            readonly ClientWebSocket ws = new ClientWebSocket();
            public WebShop()
            {
                Terminal.WaitUntil(() =>
                {
                    try { ws.ConnectAsync(new Uri("ws://127.0.0.1:2020/"), CancellationToken.None).Wait(); return true; }
                    catch { return false; }
                });
            }

            public JObject Send(object message)
            {
                var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(message));
                ws.SendAsync(new ArraySegment<byte>(bytes), WebSocketMessageType.Text, true, CancellationToken.None).Wait();
                return Receive();
            }

            public JObject Receive()
            {
                var buffer = new byte[8192];
                var task = ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                Assert.True(task.Wait(30000), "no answer");
                return JObject.Parse(Encoding.UTF8.GetString(buffer, 0, task.Result.Count));
            }

            public string SignIn() => (string)Send(new { Login = "Gardatro", Pass = "<password>" })["Token"];
        }

        static readonly Lazy<WebShop> connection = new Lazy<WebShop>(() => new WebShop());

        [Fact]
        public void SignsInOnlyWithTheShopsCredentials()
        {
            var shop = connection.Value;
            Assert.Equal(5, (int)shop.Send(new { Login = "Gardatro", Pass = "wrong" })["Status"]);
            var answer = shop.Send(new { Login = "Gardatro", Pass = "<password>" });
            Assert.Equal(0, (int)answer["Status"]);
            Assert.Equal(UserContext.tcpServer.clientToken.ToString(), (string)answer["Token"]);
        }

        [Fact]
        public void TakesAnOrderIntoTheBasketAndReportsItsPayment()
        {
            var shop = connection.Value;
            string token = shop.SignIn();
            Assert.Equal(1, (int)shop.Send(new { Orders = new[] { "20250001" }, Token = "bad" })["Status"]);

            var answer = shop.Send(new { Orders = new[] { "20250001", "20259999" }, Token = token });
            Assert.Equal(6, (int)answer["Orders"][0]["Status"]);
            Assert.Equal(3, (int)answer["Orders"][1]["Status"]);
            var item = Assert.Single(UserContext.Basket);
            Assert.Equal(150m + 5m, item.Total);   // 1%, at least 5
            var basket = Assert.IsType<BasketControl>(t.Page);

            t.Ui(() => Terminal.Click(basket, "bPayment"));
            var result = shop.Receive();
            Assert.Equal("20250001", (string)result["Orders"][0]["Order"]);
            Assert.Equal(0, (int)result["Orders"][0]["Status"]);
            Terminal.WaitUntil(() => UserContext.Basket.Count == 0);
            Assert.Contains("20250001", MainForm.DocumentToPrint);
        }

        [Fact]
        public void PrintsTheShopsReceiptAndCancelsItsPage()
        {
            var shop = connection.Value;
            string token = shop.SignIn();
            Assert.Empty(shop.Send(new { Receipt = new[] { "ЧЕК 77" }, Token = "bad" }).Properties());
            var answer = shop.Send(new { Receipt = new[] { "ЧЕК 77", "Дякуємо" }, Token = token, ReceiptId = "77" });
            Assert.Equal(100, (int)answer["Status"]);
            Assert.Equal("77", (string)answer["ReceiptID"]);
            Assert.Contains("ЧЕК 77", MainForm.DocumentToPrint);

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
            t.Ui(() => Terminal.Click(item, "bRemove"));
        }

        /// <summary>DevPay: the operator types the parcel and payment kind in ManualPayment.</summary>
        void DevPay(string parcel, bool card)
        {
            t.Dialog<ManualPayment>("devPayToolStripMenuItem", f =>
            {
                ((CheckBox)Terminal.Get(f, "cCard")).Checked = card;
                Terminal.Text(f, "tPass", "MANUAL_PAYMENT_PASSWORD");
                Terminal.Text(f, "tPriteniaNumber", parcel);
                Terminal.Text(f, "tMerch", "1");
                Terminal.Click(f, "button1");
            });
            Terminal.WaitUntil(() => UserContext.Basket.Any(i => i.Account == parcel));
        }

        [Fact]
        public void DevPayPutsAParcelInTheBasketAndRemovesIt()
        {
            DevPay("20250002", false);
            Assert.IsType<BasketControl>(t.Page);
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
            Assert.Equal(UserContext.Pos.PosStatus.Rrn, transaction.RequestItems["Rrn"]);
            Assert.Equal(cash, UserContext.balance.Cash);   // a card payment takes no cash

            // a web order paid after it is cash: the desk takes its total, the POS terminal no purchase
            var pos = UserContext.Pos.PosStatus;
            shop.Send(new { Orders = new[] { "20250004" }, Token = token });
            decimal total = Assert.Single(UserContext.Basket).Total;
            t.Ui(() => Terminal.Click(t.Page, "bPayment"));
            Assert.Equal(0, (int)shop.Receive()["Orders"][0]["Status"]);
            Terminal.WaitUntil(() => UserContext.balance.Cash == cash + total);
            Assert.Same(pos, UserContext.Pos.PosStatus);
        }
    }
}
