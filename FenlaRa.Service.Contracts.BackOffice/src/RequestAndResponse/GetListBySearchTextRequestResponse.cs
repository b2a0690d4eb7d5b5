using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks for autocomplete suggestions for the typed text, capped at MaxReturn.
    /// </summary>
    [DataContract]
    public class AutoCompleteSuggestionsRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteSuggestionsRequest"/> class.
        /// </summary>
        public AutoCompleteSuggestionsRequest()
        {
            // Empty rather than null so the required member always has a value.
            SearchText = string.Empty;
            // At most 10 suggestions come back unless the caller raises the cap.
            MaxReturn = 10;
        }
        /// <summary>
        /// String to search backoffice with and try to find list items for
        /// </summary>
        [DataMember(IsRequired = true)]
        public string SearchText { get; set; }


		/// <summary>
		/// Maximum number of suggestions to return
		/// </summary>
		[DataMember(IsRequired = true)]
		public int MaxReturn { get; set; }

        /// <summary>
        /// Not set by the constructor, so it stays null unless the caller fills it.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string[] ObjectNames { get; set; }
    }

    /// <summary>
    /// Returns the suggestions found for the search text.
    /// </summary>
    [DataContract]
    public class AutoCompleteSuggestionsResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AutoCompleteSuggestionsResponse"/> class.
        /// </summary>
        public AutoCompleteSuggestionsResponse()
        {
           
            // An empty list, never null, when nothing matches.
            AutoCompleteSuggestionsList = new System.Collections.Generic.List<AutoCompleteSuggestionsInformation>();
        }

        /// <summary>
        /// Returns the list of items found
        /// </summary>
        [DataMember(IsRequired = true)]
        public System.Collections.Generic.List<AutoCompleteSuggestionsInformation> AutoCompleteSuggestionsList { get; set; }    
    }
}
