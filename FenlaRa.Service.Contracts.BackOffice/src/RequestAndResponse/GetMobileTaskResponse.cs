/*
 * Returns one MobileDispatchTaskInformation. The constructor supplies an empty instance, so an
 * unfilled reply sends a blank task rather than null.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetMobileTaskResponse : BaseResponse
	{
		public GetMobileTaskResponse()
		{
			MobileDispatchTaskInformation = new MobileDispatchTaskInformation();
		}

		[DataMember(IsRequired = true)]
		public MobileDispatchTaskInformation MobileDispatchTaskInformation { get; set; }
	}
}
