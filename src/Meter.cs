/*
 * Holds plain settable values for one meter (tariff, old and new readings, their difference, an
 * amount), with no logic of its own.
 */
using ValdaLor.Services.Public;

namespace ValdaLor.Clients
{
	public class Meter
	{
		public decimal Tariff { get; set; }
		public decimal OldValue { get; set; }
		public decimal NewValue { get; set; }
		public decimal Diff { get; set; }
		public decimal Amount { get; set; }
		public string MeterId { get; set; }
		public string Name { get; set; }
		public string Unit { get; set; }

	}
}
