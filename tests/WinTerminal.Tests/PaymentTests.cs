/*
 * Walks each kind of service page from its first field, through the check made by bNext, to the
 * PaymentControl page, payment and printed receipt. The check creates
 * UserContext.CurrentTransaction, and several tests prove that nothing was sent by showing it is
 * still the same object. Pay and AssertPaidAndPrinted are the common tail. Pay clicks bPayment on
 * the payment page. AssertPaidAndPrinted checks three places that must agree: the transaction
 * status, the receipt in MainForm.DocumentToPrint, and the server's operation list for the current
 * session.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ValdaLor.Clients;
using ValdaLor.Clients.Controls;
using ValdaLor.Services.Common;
using Xunit;

namespace WinTerminal.Tests
{
    /// <summary>The service pages: from the menu through check and payment to the printed receipt.</summary>
    [Collection("terminal")]
    public class PaymentTests
    {
        readonly Terminal t;
        public PaymentTests(Terminal t) { this.t = t; }

        /// <summary>Pays the page that follows a successful check and returns the message shown.</summary>
        string Pay(string amount = null)
        {
            var page = t.Page;
            // Asserting the page type first makes a failed check show up as a wrong page, not as a
            // missing button.
            Assert.IsType<PaymentControl>(page);
            // With no amount, whatever the check put on the page is paid, as with the car fine's
            // 340 or a transfer payout.
            if (amount != null)
                t.Ui(() => Terminal.Text(page, "tAmount", amount));
            t.Do(page, "bPayment");
            return t.LastMessage();
        }

        void AssertPaidAndPrinted(string account)
        {
            // Both Success and Accepted count as paid.
            Assert.Contains(UserContext.CurrentTransaction.Status, new[] { TransactionStatus.Success, TransactionStatus.Accepted });
            long id = UserContext.CurrentTransaction.TransactionId;
            Assert.Contains("Транзакція: " + id, MainForm.DocumentToPrint);
            var operations = UserContext.OperationProvider.GetCollectionOperations(UserContext.CollectSessionId);
            // The server must list the payment with the same account number that the page sent.
            Assert.Contains(operations, o => o.TransactionId == id && o.Account == account);
        }

        [Fact]
        public void PaysAPhoneTopUp()
        {
            var page = t.Open(101);
            t.Ui(() => Terminal.Field(page, 0).Text = "0501112233");
            t.Do(page, "bNext");
            Pay("100");
            AssertPaidAndPrinted("0501112233");
            var paid = UserContext.CurrentTransaction;
            // 100 at 2% gives a commission of 2, above the minimum of 1, so the total is 102.
            Assert.Equal(102m, paid.Total);   // 2% commission
            // the server checked and kept the string the terminal signed: RequestId;System;ServiceId;ObjectId;amount;date;account
            Assert.Contains(paid.RequestId + ";" + TransactionSystems.NewWinTerminal + ";101;1001;100.00;" + paid.DateInput.ToString("yyyy-MM-dd HH:mm:ss") + ";0501112233",
                File.ReadAllText(t.StateFile));
        }

        [Fact]
        public void AnEmptyOrShortFieldSendsNothing()
        {
            var page = t.Open(101);
            var before = UserContext.CurrentTransaction;
            t.Do(page, "bNext");
            // Assert.Same compares references: an empty field leaves the very same transaction
            // object, so no check was made.
            Assert.Same(before, UserContext.CurrentTransaction);
            // Five digits are too short for a phone, and the page neither checks nor moves on.
            t.Ui(() => Terminal.Field(page, 0).Text = "05011");
            t.Do(page, "bNext");
            Assert.Same(before, UserContext.CurrentTransaction);
            Assert.Same(page, t.Page);
        }

        [Fact]
        public void AnAmountOutsideTheServiceBoundsIsRefused()
        {
            var page = t.Open(101);
            t.Ui(() => Terminal.Field(page, 0).Text = "0501112234");
            t.Do(page, "bNext");
            var payment = t.Page;
            t.Ui(() => Terminal.Text(payment, "tAmount", "6000"));
            t.Do(payment, "bPayment");
            // 6000 is over the service's upper bound, and the message names that bound.
            Assert.Contains("5000", t.LastMessage());
            // The status is still the check's Success, and the page stays open for a new amount.
            Assert.Equal(TransactionStatus.Success, UserContext.CurrentTransaction.Status);   // the check's, not paid
            Assert.Same(payment, t.Page);
        }

        [Fact]
        public void AnUnknownAccountShowsTheServersMessage()
        {
            var page = t.Open(201);
            t.Ui(() => Terminal.Field(page, 0).Text = "7654321");
            t.Do(page, "bNext");
            Assert.Equal(TransactionStatus.Declined, UserContext.CurrentTransaction.Status);
            // The page shows the message the server returned, which is kept in
            // UserContext.LastMessage.
            Assert.Equal(UserContext.LastMessage, t.LastMessage());
            Assert.Same(page, t.Page);
        }

        [Fact]
        public void PaysACommunalBillWithMetersAsABatch()
        {
            var page = t.Open(201);
            t.Ui(() => Terminal.Field(page, 0).Text = "1234567");
            t.Do(page, "bNext");
            var bill = Assert.IsType<CommunalGenericControl>(t.Page);
            var services = t.Ui(() => ((Panel)Terminal.Get(bill, "pClient")).Controls.OfType<CommunalServiceControl>().ToList());
            Assert.Equal(2, services.Count);
            // The bill starts as the sum of its two services: 245.60 + 123.45 = 369.05.
            Assert.Equal(245.60m + 123.45m, bill.Amount);
            // 2 m3 of cold water at 30.50 is added to the water bill
            t.Ui(() =>
            {
                var meter = services[1].Controls.OfType<CommunalCounterControl>().First();
                // The previous reading is 100, so 102 bills 2 m3 at 30.50 = 61.00, and the bill
                // becomes 430.05.
                meter.tCurrent.Text = "102";
            });
            Assert.Equal(245.60m + 123.45m + 61.00m, bill.Amount);
            t.Do(bill, "bPayment");
            Func<string, string> shown = name => t.Ui(() => ((Control)Terminal.Get(t.Page, name)).Text);
            // Commission and total are read from the payment page before paying, so they can be
            // compared with what the server recorded.
            string commission = shown("tCommission"), total = shown("tTotal");
            Terminal.WaitForTheDesk();
            decimal cash = UserContext.balance.Cash;
            Pay();
            Assert.Equal(TransactionStatus.Success, UserContext.CurrentTransaction.Status);
            // The batch makes one transaction per service, so two succeed.
            Assert.Equal(2, UserContext.Transactions.Count(x => x.Status == TransactionStatus.Success));
            // each service pays its own commission (3.00 + 3.00, not 1% of the whole bill): the page, the server and the desk agree
            var ids = UserContext.Transactions.Select(x => x.TransactionId).ToList();
            var recorded = UserContext.OperationProvider.GetCollectionOperations(UserContext.CollectSessionId).Where(o => ids.Contains(o.TransactionId)).ToList();
            // The page's commission must equal the sum of the recorded Total - Amount, formatted
            // invariantly as "0.00".
            Assert.Equal(recorded.Sum(o => o.Total - o.Amount).ToString("0.00", CultureInfo.InvariantCulture), commission);
            Assert.Equal(recorded.Sum(o => o.Total).ToString("0.00", CultureInfo.InvariantCulture), total);
            Assert.Equal(recorded.Sum(o => o.Total), UserContext.CurrentTransaction.Total);
            // The desk's cash grows by the sum of both recorded totals.
            Terminal.WaitUntil(() => UserContext.balance.Cash == cash + recorded.Sum(o => o.Total));
            Assert.Contains("Холодна вода: 100.00-102.00", MainForm.DocumentToPrint);
        }

        [Fact]
        public void PaysABankTransfer()
        {
            var page = t.Open(301);
            t.Do(page, "bNext");
            // With the payee's fields empty, bNext stays on the same page.
            Assert.Same(page, t.Page);   // the payee's fields are empty
            t.Do(page, "bNext", "tPayeeId", "12345678", "tPayeeName", "ТОВ Ромашка", "tPayeeBankName", "АТ Банк",
                "tPayeeBankMfo", "300001", "tPayeeBankAccount", "UA213223130000026007233566001",
                "tPayerName", "Іваненко Іван", "tNarrative", "Оплата за товари");
            Pay("500");
            AssertPaidAndPrinted("UA213223130000026007233566001");
            // The payee's details travel in the BankingDetails request item.
            Assert.Contains("ТОВ Ромашка", UserContext.CurrentTransaction.RequestItems["BankingDetails"]);
        }

        [Fact]
        public void PaysACarFine()
        {
            var page = t.Open(501);
            t.Do(page, "bNext", "tNumber", "25112345");
            Pay();
            AssertPaidAndPrinted("25112345");
            // The fine's amount comes from the check, not from the user.
            Assert.Equal(340m, UserContext.CurrentTransaction.Amount);
        }

        [Fact]
        public void SendsAMoneyTransfer()
        {
            var page = t.Open(601);
            t.Do(page, "bNext", "tPayeePhone", "0672223344", "tPayeeName", "Сидоренко Петро");
            Pay("200");
            // For a money transfer, the payee's phone is the account.
            AssertPaidAndPrinted("0672223344");
        }

        [Fact]
        public void PaysOutAMoneyTransferFoundByItsNumber()
        {
            var page = t.Open(602);
            t.Do(page, "bSearch", "tPayeePhone", "4001234567");
            // The search fills tInfo with the transfer's amount, 1500.00.
            Assert.Contains("1500.00", t.Ui(() => ((Control)Terminal.Get(page, "tInfo")).Text));
            t.Do(page, "bNext");
            Pay();
            AssertPaidAndPrinted("4001234567");
            // a paid-out transfer is not found again
            page = t.Open(602);
            t.Do(page, "bSearch", "tPayeePhone", "4001234567");
            // After the payout, a second search finds nothing: the page stays and tInfo is empty.
            Assert.Same(page, t.Page);
            Assert.Equal("", t.Ui(() => ((Control)Terminal.Get(page, "tInfo")).Text));
        }

        [Fact]
        public void PaysFromACatalogField()
        {
            var page = t.Open(401);
            // Index 1 of the catalog combo is sent as account "1", and the fund's name goes into
            // the Fund request item.
            t.Ui(() => ((ComboBox)Terminal.Field(page, 0)).SelectedIndex = 1);
            t.Do(page, "bNext");
            Pay("50");
            AssertPaidAndPrinted("1");
            Assert.Equal("Фонд «Сонце»", UserContext.CurrentTransaction.RequestItems["Fund"]);
        }

        [Fact]
        public void CancelGoesBackToTheCheckedPage()
        {
            var page = t.Open(501);
            t.Do(page, "bNext", "tNumber", "25112346");
            Assert.IsType<PaymentControl>(t.Page);
            t.Do(t.Page, "bCancel");
            // bCancel goes back to the very page instance that was checked, not to a new one.
            Assert.Same(page, t.Page);
        }

        [Fact]
        public void FindsTemplatesByPhoneAndOpensThePaymentWithTheAccount()
        {
            var page = t.Open(101);
            t.Ui(() => Terminal.Field(page, 0).Text = "0509998877");
            t.Do(page, "bNext");
            Pay("20");
            t.Ui(() => ControlHelper.GotoTemplatesControl());
            t.Do(t.Page, "bSearch", "tPhone", "0509998877");
            // Assert.Single needs exactly one template for 0509998877, so no other test may pay
            // that number.
            var template = Assert.Single(UserContext.Template);
            Assert.Equal(101, template.ServiceId);
            t.Ui(() => Terminal.Click(template, "bPayment"));
            // Opening the template's payment fills the first field with the saved account.
            Assert.Equal("0509998877", t.Ui(() => Terminal.Field(t.Page, 0).Text));
        }
    }
}
