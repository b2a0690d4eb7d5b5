/*
 * Carries one general ledger vendor record to add. The constructor pre-creates an empty
 * GeneralLedgerVendorInformation, so callers can fill its fields without first assigning the
 * object.
 */
using System.Runtime.Serialization;

using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    public class AddGeneralLedgerVendorRequest : BaseRequest
    {
        public AddGeneralLedgerVendorRequest()
        {
            GeneralLedgerVendor = new GeneralLedgerVendorInformation();
        }

        [DataMember(IsRequired = true)]
        public GeneralLedgerVendorInformation GeneralLedgerVendor { get; set; }
    }
}
