/*
 * Wraps a single autocomplete suggestion string, which defaults to empty rather than null for
 * instances built in code.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AutoCompleteSuggestionsInformation
    {
        public AutoCompleteSuggestionsInformation()
        {
            Suggestion = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public string Suggestion { get; set; }
    }
}
