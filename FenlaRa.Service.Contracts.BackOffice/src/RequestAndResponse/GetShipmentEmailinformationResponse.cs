/*
 * Returns two flags for a contract head's shipment email, AutoSend and IsEmailSetup. Both start
 * false, so an unfilled reply reports neither as set.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
	[DataContract]
	public class GetShipmentEmailinformationResponse : BaseResponse
	{
		public GetShipmentEmailinformationResponse()
		{
			AutoSend = false;
			IsEmailSetup = false;
		}

		[DataMember(IsRequired = true)]
		public bool AutoSend { get; set; }

		[DataMember(IsRequired = true)]
		public bool IsEmailSetup { get; set; }
	}
}
