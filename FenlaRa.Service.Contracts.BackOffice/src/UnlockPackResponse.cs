using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
	/// UnlockPackResponse is the parameters returned to the requestor.
	/// </summary>
	public class UnlockPackResponse : BaseResponse
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		public UnlockPackResponse() { }

        /// <summary>
        /// Lock data object from the pack.  Can be used to determine data about who has the lock, etc.
        /// </summary>
        [DataMember(IsRequired = true)]
        public ItemLockEnum PackLockEnum { get; set; }
    }
}
