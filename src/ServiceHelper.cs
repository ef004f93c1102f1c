/*
 * Computes a service's commission for a value from the current user's commission config, also
 * passing the current transaction's GUID.
 */
using ValdaLor.Services.Common.Helper;

namespace ValdaLor.Clients
{
	public class ServiceHelper
	{
		public static decimal GetCommission(int serviceId, decimal value)
		{
			decimal commission = CommissionHelper.Calc(UserContext.CommissionProfile.CommissionConfig, serviceId, value, UserContext.CurrentTransaction.GUID);
			return commission;
		}
	}
}
