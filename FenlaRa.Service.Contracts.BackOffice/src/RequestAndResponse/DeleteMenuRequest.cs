/*
 * Names the menu to delete by MenuId, which defaults to Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class DeleteMenuRequest : BaseRequest
	{
		public DeleteMenuRequest()
		{
			MenuId = Guid.Empty;
		}

		[DataMember(IsRequired = true)]
		public Guid MenuId { get; set; }
	}
}
