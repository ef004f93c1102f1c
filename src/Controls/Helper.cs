using System.Linq;
using System.Xml.Linq;

namespace ValdaLor.Clients.Controls
{
    public static class Helper
    {
        /// <summary>
        /// Значення дочірнього елемента: українською (lang="uk"), коли така мова є, інакше перше
        /// </summary>
        public static string GetElementValue(XElement element, string name)
        {
            var elements = element.Elements(name).ToList();
            var value = elements.FirstOrDefault(e => (string)e.Attribute("lang") == "uk") ?? elements.FirstOrDefault();
            return value == null ? string.Empty : value.Value;
        }
    }
}
