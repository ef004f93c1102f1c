/*
 * A Type/Name/Value triple of strings; ItemCollection finds items by Name ignoring case, and its
 * AddorUpdate creates them with an empty Type.
 */
namespace ValdaLor.Services.Common
{
    /// <summary>
    /// Параметр запиту або відповіді (ім'я / значення)
    /// </summary>
    public class Item
    {
        public Item()
        {
        }

        public Item(string type, string name, string value)
        {
            Type = type;
            Name = name;
            Value = value;
        }

        public string Type { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
