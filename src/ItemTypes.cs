using System.Windows.Forms;
using ValdaLor.Clients.ClientAPI.Models;
using ValdaLor.Clients.Transactions;
using Newtonsoft.Json;

namespace ValdaLor.Clients
{
    /// <summary>
    /// Тип атрибуту терміналу
    /// </summary>
    public enum ItemTypes
    {
        /// <summary>
        /// Група котрегорій
        /// </summary>
        Category = 0,

        /// <summary>
        /// online - чекбокс з SearchKey
        /// </summary>
        Online = 1,

        /// <summary>
        /// Ваучер (заповнення тексту)
        /// </summary>
        Voucher = 2,

        /// <summary>
        /// Фіксована сума (AmountMin == AmountMax)
        /// </summary>
        Fixed = 3,

        /// <summary>
        /// Довільна сума в межах AmountMin..AmountMax
        /// </summary>
        Variable = 4
    }
}
