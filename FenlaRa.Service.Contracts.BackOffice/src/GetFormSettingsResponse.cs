/*
 * Response returning a list of form settings, each with its parameter values.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetFormSettingsResponse : BaseResponse
    {
        public GetFormSettingsResponse()
        {
            // Starts as an empty list, so a response with no settings can be iterated without a
            // null check.
            FormSettings = new List<FormSettingsInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<FormSettingsInformation> FormSettings { get; set; }
    }
}
