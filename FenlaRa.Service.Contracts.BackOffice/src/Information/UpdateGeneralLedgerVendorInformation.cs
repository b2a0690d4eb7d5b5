/*
 * Pairs a request and response for updating a general-ledger vendor. The request, built on
 * BaseRequest, carries one GeneralLedgerVendorInformation and creates an empty one up front, so a
 * newly built request never holds null there. The response adds nothing to BaseResponse.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice.Information
{
    public class UpdateGeneralLedgerVendorRequest : BaseRequest
    {
        public UpdateGeneralLedgerVendorRequest()
        {
            GeneralLedgerVendor = new GeneralLedgerVendorInformation();
        }

        #region Data Members

        [DataMember(IsRequired = true)]
        public GeneralLedgerVendorInformation GeneralLedgerVendor { get; set; }

        #endregion
    }

    public class UpdateGeneralLedgerVendorResponse : BaseResponse
    {
        public UpdateGeneralLedgerVendorResponse()
        {

        }
    }
}
