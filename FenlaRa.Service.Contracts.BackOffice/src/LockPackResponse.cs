using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// LockPackResponse is the parameters returned to the requestor.
	/// </summary>
	public class LockPackResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public LockPackResponse()
		{
		}

		/// <summary>
		/// Lock data object from the pack.  Can be used to determine data about who has the lock, etc.
		/// </summary>
		[DataMember(IsRequired = true)]
		public ItemLockEnum PackLockEnum { get; set; }
	}
}
