/*
 * Request and response contracts for deleting work order images: the request carries the image
 * ids, and the response adds nothing to BaseResponse.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class DeleteWorkOrderImageRequest : BaseRequest
	{
		public DeleteWorkOrderImageRequest()
		{
            // Starts empty, so callers can add ids without a null check.
            Ids = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
        public List<Guid> Ids { get; set; }
	}

	public class DeleteWorkOrderImageResponse : BaseResponse
	{
		public DeleteWorkOrderImageResponse()
		{
		}
	}
}
