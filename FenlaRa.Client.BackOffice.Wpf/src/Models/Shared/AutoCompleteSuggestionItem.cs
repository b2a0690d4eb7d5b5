namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    /// <summary>
    /// One autocomplete suggestion for the text typed so far.
    /// </summary>
    public class AutoCompleteSuggestionItem
    {
        public AutoCompleteSuggestionItem()
        {
            Suggestion = string.Empty;
            TypedText = string.Empty;
        }

        public string Suggestion { get; set; }

        public string TypedText { get; set; }

        /// <summary>
        /// The part of the suggestion not typed yet: the suggestion less the last typed word it
        /// starts with ("ABC 1F" and "1FT" give "T").
        /// </summary>
        public string SuggestedPart
        {
            get
            {
                var typed = TypedText ?? string.Empty;
                var suggestion = Suggestion ?? string.Empty;
                var words = typed.Split(' ');
                var lastWord = words[words.Length - 1];
                return suggestion.StartsWith(lastWord, System.StringComparison.OrdinalIgnoreCase) ? suggestion.Substring(lastWord.Length) : suggestion;
            }
        }
    }
}
