/*
 * Carries the lock details of one pack: its id, pack number, the locking user's name, lock time,
 * workstation and yard name, all required on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
	[DataContract]
	public class PackUnlockViewerInformation
	{
		public PackUnlockViewerInformation()
		{
			Id = Guid.Empty;
			PackNumber = 0;
			// PackLockedOn and PackLockedWorkstation start null, whereas PackLockedUser and
			// YardName start as empty text.
			PackLockedOn = null;
			PackLockedWorkstation = null;
			PackLockedUser = string.Empty;
			YardName = string.Empty;
		}
		
		#region Public Properties

		[DataMember(IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(IsRequired = true)]
		public Int64 PackNumber { get; set; }

		[DataMember(IsRequired = true)]
		public string PackLockedUser { get; set; }

		[DataMember(IsRequired = true)]
		public DateTime? PackLockedOn { get; set; }

		[DataMember(IsRequired = true)]
		public string PackLockedWorkstation { get; set; }

		[DataMember(IsRequired = true)]
		public string YardName { get; set; }
		#endregion
	}
}
