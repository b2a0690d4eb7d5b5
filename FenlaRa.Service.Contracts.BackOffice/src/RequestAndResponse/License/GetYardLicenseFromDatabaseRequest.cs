/*
 * Request for the license modules stored for one yard; YardId is marked required and starts as
 * Guid.Empty until a caller sets it.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information.License;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.License
{
    public class GetYardLicenseFromDatabaseRequest : BaseRequest
    {
        public GetYardLicenseFromDatabaseRequest()
        {
            YardId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
