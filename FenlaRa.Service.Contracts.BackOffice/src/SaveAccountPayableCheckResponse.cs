/*
 * Response returning the id of a saved check, which is Guid.Empty on a new instance.
 */
using System;
using System.Linq;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveAccountPayableCheckResponse : RequestAndResponse.BaseResponse
    {
        public SaveAccountPayableCheckResponse()
        {
            Id = Guid.Empty;
        }
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid Id { get; set; } //variable for getting id from database
    }
}
