/*
 * Describes a payable service as shown to the user: its input fields, products, amount limits and
 * template, plus commission helpers. Commission is delegated to ServiceHelper, so it needs
 * UserContext to hold a commission profile and a current transaction.
 */
using ValdaLor.Clients.ClientAPI.Models;
using System;
using System.Collections.Generic;

namespace ValdaLor.Clients
{
	/// <summary>
	/// Describes one input field of a service form, with its format, mask, hint and Min and Max
	/// limits.
	/// </summary>
	public class Field
	{
		public string FieldName { get; set; }

		public string Format { get; set; }

		public string Heading { get; set; }

		public string Hint { get; set; }

		public int Index { get; set; }

		public int Min { get; set; }

		public int Max { get; set; }

		public string Mask { get; set; }

		public string AutocompleteCatalog { get; set; }
	}

	public class ServiceItem
	{
		public ServiceItem()
		{
			this.Fields = new List<Field>();

			Products = new List<Product>();
		}

		public string Caption { get; set; }
		public string Hint { get; set; }
		public string Name { get; set; }
		public string FilterValue { get; set; }
		public string ProviderName { get; set; }
		public string Description { get; set; }
		public string AccountHint { get; set; }
		public string Template { get; set; }

		public ItemTypes ItemType { get; set; }

		public int ServiceId { get; set; }

		public decimal AmountMin { get; set; }

		public decimal AmountMax { get; set; }

		public int ReceiptTemplateId { get; set; }

		public string CommissionDecription { get; set; }

		public List<MenuProperty> Properties { get; set; }

		public List<Field> Fields { get; set; }

		public List<Product> Products { get; set; }

		public decimal GetCommission(decimal value)
		{
			return Clients.ServiceHelper.GetCommission(this.ServiceId, value);
		}

		/// <summary>
		/// Treats total as the whole sum handed over. Commission is computed on that full total and
		/// then subtracted, e.g. a total of 100 with a commission of 2 gives amount 98 and
		/// commission 2.
		/// </summary>
		public void CalcAmount(decimal total, ref decimal amount, ref decimal commission)
		{
			amount = total;
			commission = GetCommission(amount);
			amount -= commission;
		}
	}
}
