/*
 * Describes one payable product of a service, with its account, amount and commission. The
 * constructor gives a new Product an empty, non-null item list.
 */
using ValdaLor.Services.Public;

namespace ValdaLor.Clients
{
	public class Product
	{
		public Product()
		{
			this.Items = new ItemCollection();
		}
		public int ServiceId { get; set; }
		public string ProductName { get; set; }
		public string Account { get; set; }
		public decimal Amount { get; set; }
		public decimal Commission { get; set; }
		public ItemCollection Items { get; set; }
	}
}
