/*
 * Extends SearchRequest with a list of inventory ids to find contracts by. The list starts empty,
 * so an untouched request names no inventory.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetContractByInventoryRequest : SearchRequest
	{
		public GetContractByInventoryRequest()
		{
			InventoryIdList = new List<Guid>();
		}

		[DataMember(IsRequired = true)]
		public List<Guid> InventoryIdList { get; set; }
	}
}
