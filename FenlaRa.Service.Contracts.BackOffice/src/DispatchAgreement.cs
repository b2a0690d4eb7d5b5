/*
 * Messages to save and to load a dispatch agreement. Both requests derive from
 * SessionUpdateRequest and set the inherited SessionItemType to the same value, 10, in their
 * constructors. The save response adds nothing to BaseResponse, while the get response returns the
 * agreement.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveDispatchAgreementRequest : SessionUpdateRequest
	{
		public SaveDispatchAgreementRequest()
		{
			DispatchAgreement = new DispatchAgreementInformation();
		    SessionItemType = 10;
		}


		[DataMember(IsRequired = true)]
		public DispatchAgreementInformation DispatchAgreement
		{
			get;
			set;
		}
	}

	public class SaveDispatchAgreementResponse : BaseResponse
	{}

	public class GetDispatchAgreementRequest : SessionUpdateRequest
	{
		public GetDispatchAgreementRequest()
		{
		    // Stays Guid.Empty until the caller names the agreement to load.
		    DispatchAgreementId = Guid.Empty;
		    SessionItemType = 10;
		}


		[DataMember(IsRequired = true)]
		public Guid DispatchAgreementId
		{
			get;
			set;
		}
        
	}

	public class GetDispatchAgreementResponse : BaseResponse
	{
		public GetDispatchAgreementResponse()
		{
		    DispatchAgreement = new DispatchAgreementInformation();
		}
		[DataMember(IsRequired = true)]
		public DispatchAgreementInformation DispatchAgreement
		{
			get;
			set;
		}
	}
}
