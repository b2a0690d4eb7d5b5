/*
 * Request contract that sends several locations at once as LocationListWithRowInformation entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveLocationsQuickInfoRequest : BaseRequest
    {
        public SaveLocationsQuickInfoRequest()
        {
            // The list starts empty, so entries can be added without first checking for null.
            Locations = new List<LocationListWithRowInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocationListWithRowInformation> Locations { get; set; }
    }
}
