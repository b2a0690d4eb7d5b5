/*
 * Data shapes for yards with time zones. TimeZoneInformation pairs an Id with a DisplayName, and
 * BasicYardWithTimeZoneInformation extends the basic yard record with a TimeZoneId string that
 * starts empty.
 */
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class TimeZoneInformation
	{
		public TimeZoneInformation()
		{
			Id = string.Empty;
			DisplayName = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string Id { get; set; }
		[DataMember(IsRequired = true)]
		public string DisplayName { get; set; }
	}

	public class BasicYardWithTimeZoneInformation : Information.Yard.BasicYardInformation
	{
		public BasicYardWithTimeZoneInformation()
		{
			TimeZoneId = string.Empty;
		}

		[DataMember(IsRequired = true)]
		public string TimeZoneId { get; set; }
	}

}
