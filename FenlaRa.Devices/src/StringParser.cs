/*
 * Splits a text into pages and steps through them, keeping all state in static fields. Assigning
 * Text resets the position and page index and rebuilds the page list at once. GetCharacterMax
 * measures each page by a weighted width, and GetAdjustedLength stretches it to the next word
 * break. MaxCharacters and MaxCharactersSignature need to be set before Text, because changing
 * them later does not split the text again.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Devices
{
    /// <summary>
    /// Length is the measured string's size, Modified its weighted width, CurrentPosition the
    /// characters consumed to reach that width, and Adjusted that count stretched to a word break.
    /// </summary>
    public struct TextLength
    {
        public int Length { get; set; }
        public int Adjusted { get; set; }
        public int Modified { get; set; }

        public int CurrentPosition { get; set; }
    }
    
    public static class StringParser
    {
        private static string _text;

        /// <summary>
        /// Pages in order, rebuilt on every Text assignment.
        /// </summary>
        public static List<string> _parsedStrings = new List<string>();

        private static int _currentPage;
        private static int _currentPosition;

        public static int MaxCharacters { get; set; }
        public static int MaxCharactersSignature { get; set; }

        public static string Text
        {
            get { return _text; }
            set
            {
                // A null value makes SplitText throw NullReferenceException.
                _text = value;
                _currentPosition = 0;
                _currentPage = -1;
                SplitText();
            }
        }

        public static void ResetCurrentPage()
        {
            _currentPage = -1;
        }

        private static void SplitText()
        {
            _parsedStrings.Clear();

            // Runs until the whole text is used up, leaving _currentPosition equal to Text.Length.
            while (_currentPosition < Text.Length)
            {
                var startPosition = _currentPosition;
                string substring = "";

                var isEndOfText = false;

                substring = Text.Substring(startPosition);
                var textLength = GetCharacterMax(substring, MaxCharacters);
                // Avoid breaking in middle of words.
                textLength.Adjusted = GetAdjustedLength(textLength.CurrentPosition);
                substring = Text.Substring(startPosition, textLength.Adjusted);
                _currentPosition += textLength.Adjusted;

                // Only the final page is left without the trailing "...".
                isEndOfText = (startPosition + textLength.Adjusted) == Text.Length;

                _parsedStrings.Add(String.Format("{0}{1}", substring.Trim(new char[] { '\r', '\n', ' ' }), isEndOfText ? "" : "..."));

                // When the last page's weighted width exceeds MaxCharactersSignature, an empty
                // page is added after it.
                if (isEndOfText && textLength.Modified > MaxCharactersSignature)
                {
                    _parsedStrings.Add("");
                }
            }
        }

        private static int GetAdjustedLength(int length)
        {
            // Counts on from the page start until a space, a '\r' or the end of Text. The break
            // character is left for the next page, where Trim removes it. Example: a cut at 20
            // characters inside "hello world" is stretched to the space after "hello".
            for (; // check each character
                (_currentPosition + length < Text.Length) &&   // you're not at the end of string
                (Text[_currentPosition + length] != ' ') &&  // check for spaces
                (Text[_currentPosition + length] != '\r'); // check for new lines
                length++) ; 

            return length;
        }

        /// <summary>
        /// Compares the raw length, not the weighted width that GetCharacterMax uses.
        /// </summary>
        public static bool LengthExceedsMax => MaxCharacters < Text.Length;

        private static TextLength GetCharacterMax(string value, int maxCharacters)
        {
            var textLength = new TextLength
            {
                Length = value.Length,
                Adjusted = 0,
                Modified = 0,
                CurrentPosition = 0
            };
            int outsideTempBreakCharLocation = 0;
            
            //check while current character location is < maxCharacters AND < value.Length
            while (textLength.Modified < maxCharacters && textLength.CurrentPosition < textLength.Length)
            {
                if(value[textLength.CurrentPosition] == '\r')
                {
                    // A '\r' is charged the rest of a 70-column line counted from the previous
                    // '\r', or from position 0. A '\r' at 10 adds 60; a following one at 50 adds
                    // 30.
                    var breakChar = ((70) - ((textLength.CurrentPosition - outsideTempBreakCharLocation) % 70));
                    outsideTempBreakCharLocation = textLength.CurrentPosition;
                    textLength.Modified += breakChar;
                }
                else if (value[textLength.CurrentPosition] == '\t')
                {
                    var tabSize = 4;
                    textLength.Modified += tabSize;
                }
                else
                {
                    textLength.Modified++;
                }
                textLength.CurrentPosition++;
            }

            // When fewer than 25 characters follow the last '\r', CurrentPosition moves on by up
            // to 30 more. It stops at a '\r' or once CurrentPosition plus the loop count reaches
            // value.Length, and Modified is not updated for these characters.
            if (textLength.CurrentPosition - outsideTempBreakCharLocation < 25)
            {
                for (var i = 0; i < 30 && (textLength.CurrentPosition + i) < value.Length && value[textLength.CurrentPosition] != '\r'; i++)
                {
                    textLength.CurrentPosition++;
                }
            }

            return textLength;
        }

        public static bool IsLastPage
        {
            // True when there are no pages at all, so an empty text counts as already being on its
            // last page.
            get { return _parsedStrings.Count == 0 || (_currentPage == (_parsedStrings.Count - 1)); }
        }
        
        /// <summary>
        /// True from the second page on (index 1 or more).
        /// </summary>
        public static bool HasPreviousPage { get { return _currentPage > 0; } }

        public static bool IsFirstPage
        {
            // False before the first GetNextPage call, while the index is still -1.
            get { return _currentPage == 0; }
        }
        
        public static string GetNextPage()
        {
            // Past the last page this returns an empty string and leaves the index unchanged.
            if (_currentPage < _parsedStrings.Count - 1)
            {
                _currentPage++;
                return _parsedStrings[_currentPage];
            }

            return "";
        }

        public static string GetPreviousPage()
        {
            // Needs _currentPage to be at least 1. On page 0 the index -1 throws
            // ArgumentOutOfRangeException, so callers should check HasPreviousPage first.
            _currentPosition -= _parsedStrings[_currentPage].Length;
            var text = _parsedStrings[_currentPage - 1];
            _currentPage--;
            return text;
        }

        /// <summary>
        /// Replaces each '\r' and '\n' with a space, so "\r\n" becomes two spaces and the string
        /// length stays the same.
        /// </summary>
        public static string RemoveSpecialCharacters(this string value)
        {
            foreach (var character in new[] { '\r', '\n' })
            {
                value = value.Replace(character, ' ');
            }

            return value;
        }
    }
}
