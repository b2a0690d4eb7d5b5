/*
 * Defines the messages for pointing a customer-address lookup at a dispatch location and for
 * reading one dispatch location by id. The update request names its target by LookupType together
 * with LookupTypeId, and gives the new LocationId.
 */
namespace FenlaRa.Service.Contracts.BackOffice 
{
    using System;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    public class UpdateDispatchLocationIdRequest : BaseRequest
    {
        public UpdateDispatchLocationIdRequest()
            : base()
        {
            // LookupType defaults to WorkOrder, so a request that sets only the two ids is sent
            // with that lookup type.
            this.LookupType = DispatchCustomerAddressLookupType.WorkOrder;
            this.LookupTypeId = Guid.Empty;
            this.LocationId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid LookupTypeId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
        [DataMember(IsRequired = true)]
        public DispatchCustomerAddressLookupType LookupType { get; set; }
    }
    public class UpdateDispatchLocationIdResponse : BaseResponse
    {
        public UpdateDispatchLocationIdResponse()
            : base() { }
    }
    public class GetDispatchLocationRequest : BaseRequest
    {
        public GetDispatchLocationRequest()
            : base()
        {
            this.LocationId = Guid.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid LocationId { get; set; }
    }
    public class GetDispatchLocationResponse : BaseResponse
    {
        public GetDispatchLocationResponse()
            : base()
        {
            // No using directive here brings in
            // FenlaRa.Service.Contracts.BackOffice.Information.Dispatch, so the type is written
            // with its full name; the property also shares the type's name.
            this.DispatchLocationInformation = new FenlaRa.Service.Contracts.BackOffice.Information.Dispatch.DispatchLocationInformation();
        }
        [DataMember(IsRequired = true)]
        public FenlaRa.Service.Contracts.BackOffice.Information.Dispatch.DispatchLocationInformation DispatchLocationInformation { get; set; }
    }
}
