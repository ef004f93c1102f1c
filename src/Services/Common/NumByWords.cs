/*
 * Spells a hryvnia amount in Ukrainian words: the whole part is split into groups of three digits,
 * Group spells each group from the lookup tables, and Form picks the singular, few or many noun
 * after it; kopecks stay as two digits.
 */
using System;

namespace ValdaLor.Services.Common
{
    /// <summary>
    /// Сума прописом українською мовою
    /// </summary>
    public static class NumByWords
    {
        static readonly string[] UnitsMale = { "", "один", "два", "три", "чотири", "п'ять", "шість", "сім", "вісім", "дев'ять" };
        static readonly string[] UnitsFemale = { "", "одна", "дві", "три", "чотири", "п'ять", "шість", "сім", "вісім", "дев'ять" };
        static readonly string[] Teens = { "десять", "одинадцять", "дванадцять", "тринадцять", "чотирнадцять", "п'ятнадцять", "шістнадцять", "сімнадцять", "вісімнадцять", "дев'ятнадцять" };
        static readonly string[] Tens = { "", "", "двадцять", "тридцять", "сорок", "п'ятдесят", "шістдесят", "сімдесят", "вісімдесят", "дев'яносто" };
        static readonly string[] Hundreds = { "", "сто", "двісті", "триста", "чотириста", "п'ятсот", "шістсот", "сімсот", "вісімсот", "дев'ятсот" };

        /// <summary>
        /// Наприклад, 151.05 дає "Сто п'ятдесят одна гривня 05 копійок"
        /// </summary>
        public static string GrnParse(decimal amount)
        {
            // The sign is dropped, and midpoints round to even, so 0.125 becomes 0.12 and -3 is
            // spelled the same as 3.
            amount = Math.Round(Math.Abs(amount), 2);
            long hryvnias = (long)Math.Truncate(amount);
            // After rounding to two places, the fraction times 100 is a whole number: 151.05 gives
            // 151 hryvnias and 5 kopecks.
            int kopecks = (int)((amount - hryvnias) * 100);

            string words = hryvnias == 0 ? "нуль" : string.Empty;
            // Only groups up to billions are spelled; the % 1000 drops any digits above 999 999
            // 999 999.
            words += Group(hryvnias / 1000000000 % 1000, false, "мільярд", "мільярди", "мільярдів");
            words += Group(hryvnias / 1000000 % 1000, false, "мільйон", "мільйони", "мільйонів");
            // Thousands and the last group use feminine units to agree with тисяча and гривня, so
            // 2 gives "дві" there, while millions and billions stay masculine.
            words += Group(hryvnias / 1000 % 1000, true, "тисяча", "тисячі", "тисяч");
            words += Group(hryvnias % 1000, true, "", "", "");
            words = words.Trim() + " " + Form(hryvnias, "гривня", "гривні", "гривень")
                + " " + kopecks.ToString("00") + " " + Form(kopecks, "копійка", "копійки", "копійок");

            return char.ToUpper(words[0]) + words.Substring(1);
        }

        static string Group(long number, bool female, string one, string few, string many)
        {
            if (number == 0)
                return string.Empty;
            string result = " " + Hundreds[number / 100];
            long rest = number % 100;
            if (rest >= 10 && rest < 20)
                result += " " + Teens[rest - 10];
            else
                result += " " + Tens[rest / 10] + " " + (female ? UnitsFemale : UnitsMale)[rest % 10];
            return result + " " + Form(number, one, few, many);
        }

        static string Form(long number, string one, string few, string many)
        {
            long rest = number % 100;
            // Numbers ending in 11 to 19 always take the many form; otherwise the last digit
            // decides: 21 gives one, 22 to 24 few, and 20 or 25 many.
            if (rest >= 11 && rest <= 19)
                return many;
            switch (rest % 10)
            {
                case 1: return one;
                case 2: case 3: case 4: return few;
                default: return many;
            }
        }
    }
}
