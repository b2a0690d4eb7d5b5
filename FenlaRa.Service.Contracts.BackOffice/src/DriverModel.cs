/*
 * Defines the messages a client sends to save a driver, fetch one driver by id, and list drivers
 * for a set of yards, each deriving from BaseRequest or BaseResponse. Constructors fill nested
 * objects and lists, so messages built in code start with no null members. DataContractSerializer
 * does not run these constructors when it deserializes, so a received message gets its values only
 * from the payload. IsRequired makes each marked member mandatory in that payload.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveDriverRequest : BaseRequest
    {
        public SaveDriverRequest()
        {
            Driver = new DriverInformation();
        }

        [DataMember(IsRequired = true)] public DriverInformation Driver { get; set; }
    }

    [DataContract]
    public class SaveDriverResponse : BaseResponse
    {
        public SaveDriverResponse()
        {
        }
    }

    [DataContract]
    public class GetDriverRequest : BaseRequest
    {
        public GetDriverRequest()
        {
            // Guid.Empty is the unset value; the caller assigns the id of the driver to fetch.
            DriverId = Guid.Empty;
        }

        [DataMember(IsRequired = true)] public Guid DriverId { get; set; }
    }

    [DataContract]
    public class GetDriverResponse : BaseResponse
    {
        public GetDriverResponse()
        {
            Driver = new DriverInformation();
        }

        [DataMember(IsRequired = true)] public DriverInformation Driver { get; set; }
    }

    [DataContract]
    public class GetDriverListRequest : BaseRequest
    {
        public GetDriverListRequest()
        {
            YardIds = new System.Collections.Generic.List<Guid>();
            IncludeInactive = false;
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<Guid> YardIds { get; set; }
        [DataMember(IsRequired = true)] public bool IncludeInactive { get; set; }
    }

    [DataContract]
    public class GetDriverListResponse : BaseResponse
    {
        public GetDriverListResponse()
        {
            Drivers = new System.Collections.Generic.List<DriverListInformation>();
        }

        [DataMember(IsRequired = true)] public System.Collections.Generic.List<DriverListInformation> Drivers { get; set; }
    }
}
