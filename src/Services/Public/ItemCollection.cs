using System.Collections.Generic;
using ValdaLor.Services.Common;

namespace ValdaLor.Services.Public
{
    /// <summary>
    /// Список параметрів з доступом за ім'ям
    /// </summary>
    public class ItemCollection : List<Item>
    {
        public void AddorUpdate(string name, string value)
        {
            if (this[name] == null)
                Add(new Item(string.Empty, name, value));
            else
                this[name] = value;
        }

        /// <summary>
        /// Значення першого параметра з цим ім'ям (без урахування регістру), null коли його немає
        /// </summary>
        public string this[string name]
        {
            get
            {
                var item = Find(i => string.Equals(i.Name, name, System.StringComparison.OrdinalIgnoreCase));
                return item == null ? null : item.Value;
            }
            set
            {
                ForEach(i =>
                {
                    if (string.Equals(i.Name, name, System.StringComparison.OrdinalIgnoreCase))
                        i.Value = value;
                });
            }
        }
    }

    public class SumCollection : List<Sum>
    {
    }
}
