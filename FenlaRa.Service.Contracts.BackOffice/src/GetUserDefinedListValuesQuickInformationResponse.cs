/*
 * Returns user-defined list values in quick form, as UserDefinedListValueQuickInformation items.
 */
using System.Collections.Generic;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetUserDefinedListValuesQuickInformationResponse : BaseResponse
    {
        public GetUserDefinedListValuesQuickInformationResponse()
            : base()
        {
            // Created empty, so the member is not null right after construction.
            UserDefinedListValues = new List<UserDefinedListValueQuickInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<UserDefinedListValueQuickInformation> UserDefinedListValues { get; set; }
    }
}
