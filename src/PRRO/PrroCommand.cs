/*
 * PrroCommand carries one queued cash request for Prro: its type, cashier and amount, plus a guid
 * and picked flag that AddCommand overwrites.
 */
using System;
using ValdaLor.Clients.PRRO;
using System.ComponentModel;

namespace ValdaLor.Clients.PRRO
{
    [Serializable]
    public class PrroCommand
    {
        public Guid guid { set; get; }

        [DefaultValue(false)]
        public bool picked { set; get; }

        public PrroCommandType commandType { set; get; }
        public String cashierName { set; get; }
        public decimal amount { set; get; }

    }
}
