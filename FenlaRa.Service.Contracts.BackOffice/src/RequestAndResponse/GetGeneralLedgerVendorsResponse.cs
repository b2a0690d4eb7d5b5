/*
 * Returns the yard's general ledger vendors, the same record type the add-vendor request sends.
 * The constructor creates an empty list, so a reply with no vendors still carries a list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class GetGeneralLedgerVendorsResponse : BaseResponse
    {
        public GetGeneralLedgerVendorsResponse()
        {
            GeneralLedgerVendors = new List<GeneralLedgerVendorInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<GeneralLedgerVendorInformation> GeneralLedgerVendors { get; set; }
    }
}
