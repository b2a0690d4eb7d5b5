/*
 * Asks for the purchases by inventory item report, passing its report parameters as a list of
 * ReportParameterInformation.
 */
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// With DataContract applied, only members marked DataMember are serialized.
    /// </summary>
    [DataContract]
    public class PurchasesByInventoryItemRequest : BaseRequest
    {
        public PurchasesByInventoryItemRequest()
        {
            Parameters = new List<ReportParameterInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<ReportParameterInformation> Parameters { get; set; }
    }
}
