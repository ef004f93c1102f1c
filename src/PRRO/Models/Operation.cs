/*
 * Operation is a serializable record of one cash movement, holding its id, done flag, amount, type
 * and creation time; the attributes hide the guid and give Ukrainian captions where the properties
 * are shown in grids or bindings.
 */
using System;
using System.ComponentModel;

namespace ValdaLor.Clients.PRRO.Models
{
    [Serializable]
    public class Operation
    {
        [Browsable(false)]
        public Guid guid { set; get; }

        [DefaultValue(false)]
        [DisplayName("Виконано")]
        public bool picked { set; get; }

        [DisplayName("Сума")]
        public decimal amount { set; get; }
        [DisplayName("Тип операції")]
        public OperationType operationType { set; get; }
        [DisplayName("Дата операції")]
        public DateTime dateCreated { set; get; }
    }
}
