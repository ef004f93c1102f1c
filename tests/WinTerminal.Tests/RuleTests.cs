using System;
using ValdaLor.Clients;
using ValdaLor.Clients.Providers;
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using Xunit;

namespace WinTerminal.Tests
{
    /// <summary>The rules the payments rest on.</summary>
    [Collection("terminal")]
    public class RuleTests
    {
        readonly Terminal t;
        public RuleTests(Terminal t) { this.t = t; }

        // the stand-in's commission profile: 101 2% min 1; 201 1% min 3 max 30;
        // 501 fixed 10; 601 fixed 15 for 10..999.99, 1.5% min 15 max 300 from 1000
        [Theory]
        [InlineData(101, 10, 1)]
        [InlineData(101, 100, 2)]
        [InlineData(201, 100, 3)]
        [InlineData(201, 1000, 10)]
        [InlineData(201, 5000, 30)]
        [InlineData(501, 340, 10)]
        [InlineData(601, 500, 15)]
        [InlineData(601, 2000, 30)]
        [InlineData(601, 5, 0)]
        [InlineData(9999, 100, 0)]
        public void CommissionTakesTheServicesRowForTheAmount(int serviceId, decimal amount, decimal commission)
        {
            if (UserContext.CurrentTransaction == null)
                UserContext.CurrentTransaction = new Transaction();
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
            Assert.Equal(words, NumByWords.GrnParse((decimal)amount));
        }

        [Fact]
        public void ItemsAreFoundByNameAndMergedByName()
        {
            var items = new ItemCollection { new Item("", "Account", "1"), new Item("", "Phone", "050") };
            Assert.Equal("1", items["account"]);
            Assert.Null(items["Missing"]);
            items.AddorUpdate("Phone", "067");
            items.AddorUpdate("ProductId", "7");
            Assert.Equal(new[] { "1", "067", "7" }, items.ConvertAll(i => i.Value));

            var transaction = new Transaction();
            transaction.AddRequestItems(items);
            transaction.AddRequestItems(new ItemCollection { new Item("", "Account", "2") });
            Assert.Equal("2", transaction.RequestItems["Account"]);
            Assert.Equal(3, transaction.RequestItems.Count);
        }

        [Fact]
        public void DecimalsTakeACommaOrAPoint()
        {
            Assert.Equal(12.5m, Utilities.ParseDecimal("12,5"));
            Assert.Equal(12.5m, Utilities.ParseDecimal("12.5"));
            Assert.Equal(0m, Utilities.ParseDecimal("", false));
            Assert.Throws<FormatException>(() => Utilities.ParseDecimal("abc"));
        }

        [Fact]
        public void TheReceiptKeepsAConditionOnlyWhenItsValueIsKnown()
        {
            var transaction = new Transaction { DateInput = DateTime.Now, Account = "0501230013", Amount = 15m, Commission = 1m, Total = 16m, TransactionId = 42 };
            transaction.RequestItems.Add(new Item("", "ProviderName", "ТелеКом Плюс"));
            transaction.RequestItems.Add(new Item("", "ReceiptTemplateId", "396"));   // the built-in default
            string address = UserContext.Address;
            try
            {
                Assert.Contains("Адреса: " + address, ConfigProvider.FormatReceipt(transaction));
                UserContext.Address = null;
                string receipt = ConfigProvider.FormatReceipt(transaction);
                Assert.DoesNotContain("Адреса", receipt);
                Assert.Contains("П'ятнадцять гривень 00 копійок", receipt);
                Assert.Contains("Транзакція: 42", receipt);
            }
            finally { UserContext.Address = address; }
        }
    }
}
