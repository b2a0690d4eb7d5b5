/*
 * Sends a list of form settings, each with its parameter values, to be saved.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveFormSettingsRequest : BaseRequest
    {
        public SaveFormSettingsRequest()
        {
            // Starts as an empty list, so callers can add settings without allocating it.
            FormSettings = new List<FormSettingsInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<FormSettingsInformation> FormSettings { get; set; }
    }
}
