/*
 * Small string helpers: one replaces the nth occurrence of a character, and two extension methods
 * replace each character of a given set.
 */
using System;
using System.Text;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public static class StringHelper
    {
        /// <summary>
        /// Replaces only the nth occurrence of find, counting from 1. For example, "a-b-c" with n =
        /// 2, find '-' and replaceWith '+' gives "a-b+c". With fewer than n matches the input is
        /// returned unchanged, and an n below 1 makes Substring throw.
        /// </summary>
        public static string NotificationReplaceText(string input, int n ,char find, char replaceWith)
        {

            int index = -1;
            for (int i = 0; i < n; i++)
            {
                index = input.IndexOf(find, index + 1);
                if (index == -1)
                {
                    return input;
                }
            }
            return input.Substring(0, index) + replaceWith + input.Substring(index + 1);
        }
        public static string ReplaceChars(this string s, char[] oldChars, char newChar)
        {
            var builder = new StringBuilder(s);

            foreach (var oldChar in oldChars)
                builder.Replace(oldChar, newChar);

            return builder.ToString();
        }

        public static string ReplaceChars(this string s, char[] oldChars, string newString)
        {
            var builder = new StringBuilder(s);

            foreach (var oldChar in oldChars)
                builder.Replace(oldChar.ToString(), newString);

            return builder.ToString();
        }
    }
}
