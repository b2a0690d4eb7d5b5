/*
 * Request carrying one approval list to save, which the constructor pre-fills with a new empty
 * record.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SaveTicketApprovalListRequest : RequestAndResponse.BaseRequest
	{
		public SaveTicketApprovalListRequest()
		{
			this.ApprovalList = new ApprovalListInformation();
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public ApprovalListInformation ApprovalList { get; set; }
	}
}
