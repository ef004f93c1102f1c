/*
 * Checks rules the pages rely on, apart from any page flow: the commission row chosen for an
 * amount, amounts written in Ukrainian words, decimal parsing, whether a receipt keeps its payer
 * line, unique order ids, and a failing setting that leaves the saved ones intact. Only the
 * commission test goes through a page.
 */
using System;
using System.Linq;
using ValdaLor.Clients;
using ValdaLor.Clients.Providers;
using ValdaLor.Services.Common;
using Xunit;

namespace WinTerminal.Tests
{
    /// <summary>The rules the payments rest on.</summary>
    [Collection("terminal")]
    public class RuleTests
    {
        readonly Terminal t;
        public RuleTests(Terminal t) { this.t = t; }

        // the stand-in's commission profile: 101 2% min 1; 601 fixed 15 for 10..999.99,
        // 1.5% min 15 max 300 from 1000
        [Theory]
        [InlineData(101, 100, 2)]       // the percent
        [InlineData(101, 10, 1)]        // the minimum
        [InlineData(601, 25000, 300)]   // the maximum
        [InlineData(601, 500, 15)]      // fixed
        [InlineData(601, 5, 0)]         // no row for the amount
        public void CommissionTakesTheServicesRowForTheAmount(int serviceId, decimal amount, decimal commission)
        {
            // the commission belongs to the transaction that checking an account makes
            var page = t.Open(101);
            t.Ui(() => Terminal.Field(page, 0).Text = "0501230020");
            t.Do(page, "bNext");
            // Worked through the rows above: 101 at 10 gives 2% = 0.20, which is below the
            // minimum, so 1; 601 at 25000 gives 1.5% = 375, which is capped at 300; 601 at 5 falls
            // under no row, so 0.
            Assert.Equal(commission, ServiceHelper.GetCommission(serviceId, amount));
        }

        [Theory]
        [InlineData(1, "Одна гривня 00 копійок")]
        [InlineData(2.02, "Дві гривні 02 копійки")]
        [InlineData(11.11, "Одинадцять гривень 11 копійок")]
        [InlineData(21.21, "Двадцять одна гривня 21 копійка")]
        [InlineData(0.5, "Нуль гривень 50 копійок")]
        [InlineData(1000, "Одна тисяча гривень 00 копійок")]
        [InlineData(2345678.9, "Два мільйони триста сорок п'ять тисяч шістсот сімдесят вісім гривень 90 копійок")]
        public void AmountInWords(double amount, string words)
        {
            // Converting double to decimal rounds to 15 significant digits, so 2.02 and 2345678.9
            // arrive as exact decimals. Kopecks are always written with two digits, and the noun
            // follows the number: 1 гривня, 2 гривні, 11 гривень, 21 гривня.
            Assert.Equal(words, NumByWords.GrnParse((decimal)amount));
        }

        [Fact]
        public void DecimalsTakeACommaOrAPoint()
        {
            Assert.Equal(12.5m, Utilities.ParseDecimal("12,5"));
            Assert.Equal(12.5m, Utilities.ParseDecimal("12.5"));
            // With false as the second argument, an empty string gives 0 and does not throw.
            Assert.Equal(0m, Utilities.ParseDecimal("", false));
            Assert.Throws<FormatException>(() => Utilities.ParseDecimal("abc"));
        }

        [Fact]
        public void TheReceiptKeepsAConditionOnlyWhenItsValueIsKnown()
        {
            // The transaction is built in memory, with no server behind it.
            var transaction = new Transaction { DateInput = DateTime.Now, Account = "0501230013", Amount = 15m, Commission = 1m, Total = 16m, TransactionId = 42 };
            transaction.RequestItems.Add(new Item("", "ProviderName", "ТелеКом Плюс"));
            transaction.RequestItems.Add(new Item("", "ReceiptTemplateId", "1"));   // the server's, with the payer if known
            string receipt = ConfigProvider.FormatReceipt(transaction);
            // Without AccountInfo, the template leaves out its payer line.
            Assert.DoesNotContain("Платник", receipt);
            Assert.Contains("П'ятнадцять гривень 00 копійок", receipt);
            Assert.Contains("Транзакція: 42", receipt);
            transaction.ResponseItems.Add(new Item("", "AccountInfo", "<AccountInfo><Name>Петренко Іван</Name></AccountInfo>"));
            Assert.Contains("Платник: Петренко Іван", ConfigProvider.FormatReceipt(transaction));
            // The indexer replaces the stored value, and &amp; must come out as &, so the name is
            // read as XML, not as raw text.
            transaction.ResponseItems["AccountInfo"] = "<AccountInfo><Name>Петренко &amp; Син</Name></AccountInfo>";
            Assert.Contains("Платник: Петренко & Син", ConfigProvider.FormatReceipt(transaction));
        }

        [Fact]
        public void OrderIdsAreNeverRepeated()
        {
            var ids = Enumerable.Range(0, 1000).Select(i => UserContext.GetNextOrderId()).ToList();
            // All 1000 ids must differ.
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }

        [Fact]
        public void ASettingThatFailsKeepsTheOthers()
        {
            UserConfig.Set("ReceiptNumber", "1");
            // This call sits outside Assert.Throws, so the test fails if Set throws; the earlier
            // value must also survive.
            UserConfig.Set("Receipt Number", "2");   // no name for an XML element
            Assert.Equal("1", UserConfig.Get("ReceiptNumber"));
        }
    }
}
