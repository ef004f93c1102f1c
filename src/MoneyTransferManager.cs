/*
 * Builds a search request for a money transfer, sends it through the shared operation provider and
 * records the outcome on UserContext. A new waiting transaction is stored in
 * UserContext.CurrentTransaction first, because the request copies its GUID and service id from
 * it. The response status and items are then written back onto that same transaction for later
 * callers to read.
 */
using ValdaLor.Services.Common;
using ValdaLor.Services.Public;
using System;

namespace ValdaLor.Clients
{
	public class MoneyTransferManager
	{
		public static void SearchPayment(string searchBy, string number, string name, DateTime date)
		{
			UserContext.CurrentTransaction = new Transaction
			{
				GUID = Guid.NewGuid(),
				Status = TransactionStatus.Waiting,
				ServiceId = UserContext.CurrentService.ServiceId
			};

			TransactionRequest tRequest = new TransactionRequest
			{
				DateInput = DateTime.Now,
				ObjectId = UserContext.ObjectId,
				Type = TransactionType.Debit,
				System = TransactionSystems.ClientApi,
				Operation = TransactionOperation.PaySearchTransfer,
				ObjectName = "WinTerminal",
				GUID = UserContext.CurrentTransaction.GUID,
				ServiceId = UserContext.CurrentTransaction.ServiceId,
				Items = new ItemCollection
				{
					new ValdaLor.Services.Common.Item("", "CheckType", "Search"),
					new ValdaLor.Services.Common.Item("", "SearchBy", searchBy)
				}
			};

			// Only the fields for the chosen search mode are added. A searchBy other than Number
			// or Name sends just the CheckType and SearchBy items, and the date goes out formatted
			// as yyyy-MM-dd.
			if (searchBy == "Number")
				tRequest.Items.Add(new ValdaLor.Services.Common.Item("", "Number", number));

			if (searchBy == "Name")
			{
				tRequest.Items.Add(new ValdaLor.Services.Common.Item("", "Name", name));
				tRequest.Items.Add(new ValdaLor.Services.Common.Item("", "Date", date.ToString("yyyy-MM-dd")));
			}

			var tResponse = UserContext.OperationProvider.DoTransaction(tRequest, 100);

			UserContext.CurrentTransaction.Status = tResponse.Status;
			UserContext.CurrentTransaction.ResponseItems = tResponse.Items;
		}
	}
}
