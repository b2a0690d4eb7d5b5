using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
	/// <summary>
	/// UnlockPackRequest is the parameters to be sent to the service for
	/// the LockItemService request. 
	/// </summary>
	public class UnlockPackRequest : BaseRequest
	{
		/// <summary>
        /// Standard constructor
		/// </summary>
		public UnlockPackRequest()
		{
            // Guid.Empty stands for "no pack chosen". The caller must set a real pack id before
            // sending, since the member is required and the default names no pack.
            PackId = Guid.Empty;
        }

        /// <summary>
        /// The unique id of the pack to lock.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
    }
}
