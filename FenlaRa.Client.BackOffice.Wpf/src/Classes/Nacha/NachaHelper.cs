/*
 * Static helpers for building fixed-width fields. They strip a string down to its digit
 * characters, test a string against one of several character classes, and map a number from 1 to
 * 26 to a capital letter. Each method is independent and keeps no state.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes.CustomAttributes;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Nacha
{
    public static class NachaHelper
    {
        public enum CharacterModes : int
        {
            AcceptedCharacters,
            Blank,
            DigitsOnly,
            AlphaOnly,
            DigitsAlpha
        }
        public static string TrimForDigits(string field)
        {
            var allowedChars = "01234567890";
            // Characters keep their original order, so 12-34 5 becomes 12345. A null field makes
            // Where throw.
            return new string(field
                                .Where(c => allowedChars.Contains(c))
                                .ToArray());
        }
        public static bool CheckCharacters(string paramToCheck, CharacterModes characterMode)
        {
            // Every listed mode rejects null or empty input. AcceptedCharacters allows printable
            // ASCII from space (32) to tilde (126), Blank requires all spaces, and DigitsOnly
            // allows only 0 to 9. AlphaOnly allows ASCII letters and spaces, and DigitsAlpha also
            // allows digits. A mode value outside the enum falls through the switch and returns
            // true.
            switch (characterMode)
            {
                case CharacterModes.AcceptedCharacters:
                    if (string.IsNullOrEmpty(paramToCheck) || paramToCheck.Any(c => ((c >= 32) && (c <= 126)) == false))
                    {
                        return false;
                    }
                    break;
                case CharacterModes.Blank:
                    if (string.IsNullOrEmpty(paramToCheck) || paramToCheck.Any(c => c != ' '))
                    {
                        return false;
                    }
                    break;
                case CharacterModes.DigitsOnly:
                    if (string.IsNullOrEmpty(paramToCheck) || paramToCheck.Any(c => ((((c >= '0') && (c <= '9'))) && (c != ' ')) == false))
                    {
                        return false;
                    }
                    break;
                case CharacterModes.AlphaOnly:
                    if (string.IsNullOrEmpty(paramToCheck) || paramToCheck.Any(c => ((((c >= 'A') && (c <= 'Z')) || ((c >= 'a') && (c <= 'z')) || (c == ' '))) == false))
                    {
                        return false;
                    }
                    break;
                case CharacterModes.DigitsAlpha:
                    if (string.IsNullOrEmpty(paramToCheck) || paramToCheck.Any(c => ((((c >= '0') && (c <= '9')) || ((c >= 'A') && (c <= 'Z')) || ((c >= 'a') && (c <= 'z')) || (c == ' '))) == false))
                    {
                        return false;
                    }
                    break;
            }
            return true;

        }
        public static String GetAlphabetForNumber(int i)
        {
            //Number is from 1 to 26
            if (i < 1 || i > 26)
            {
                throw new ArgumentOutOfRangeException("i", i, "Value needs to be in the range of [1-26].");
            }
            // Offsets from A, so 1 gives A, 3 gives C and 26 gives Z.
            return ((char)(i - 1 + 'A')).ToString();
        }
    }
}
