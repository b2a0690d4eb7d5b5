/*
 * Sets the next number of a given NextNumberType for a yard. The defaults are 0, Guid.Empty and
 * NextNumberType.None, so a request sent unchanged names no yard and no number type.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveSystemNumbersRequest:BaseRequest
    {
        public SaveSystemNumbersRequest()
        {
            NextNumber = 0;
            YardId = Guid.Empty;
            NumberType = NextNumberType.None;
        }

        [DataMember(IsRequired = true)]
        public long NextNumber { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public NextNumberType NumberType { get; set; }
    }
}
