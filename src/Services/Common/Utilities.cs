using System.Globalization;
using Newtonsoft.Json;

namespace ValdaLor.Services.Common
{
    public static class Utilities
    {
        /// <summary>
        /// Число з рядка, з комою або крапкою як десятковим роздільником.
        /// Без throwOnError рядок, що не є числом, дає 0.
        /// </summary>
        public static decimal ParseDecimal(string value, bool throwOnError = true)
        {
            decimal result;
            if (decimal.TryParse((value ?? string.Empty).Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out result))
                return result;
            if (throwOnError)
                throw new System.FormatException("Невірне число: " + value);
            return 0m;
        }

        /// <summary>
        /// Об'єкт у вигляді рядка для журналу
        /// </summary>
        public static string ClassToString(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }
}
