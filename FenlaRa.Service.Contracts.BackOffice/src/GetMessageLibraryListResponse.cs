/*
 * Returns the message libraries as UserDefinedListValueQuickInformation entries, the same type the
 * combo list categories use. Libraries starts as an empty list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetMessageLibraryListResponse : BaseResponse
    {
        [DataMember( IsRequired = true )]
        public List<UserDefinedListValueQuickInformation> Libraries
        {
            get;
            set;
        }

        public GetMessageLibraryListResponse()
        {
            this.Libraries = new List<UserDefinedListValueQuickInformation>();
        }
    }
}
