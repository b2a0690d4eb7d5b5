/*
 * Declares an empty generic SessionUpdateRequest<T> with no base or members. It also declares a
 * non-generic SessionUpdateRequest, derived from UpdateRequest, that carries the current session,
 * two validation flags and an integer item type code.
 */
namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SessionUpdateRequest<T>

    {
    }
}


namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SessionUpdateRequest : RequestAndResponse.Other.UpdateRequest
	{
		public SessionUpdateRequest()
		{
			// Only CurrentSession is pre-filled. Both flags start false, and SessionItemType keeps
			// its default of 0.
			this.CurrentSession = new Information.Session.CurrentSessionInformation();
			this.IsServiceSideValidator = false;
			this.SkipSessionValidation = false;
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public Information.Session.CurrentSessionInformation CurrentSession { get; set; }
		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public bool IsServiceSideValidator { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public bool SkipSessionValidation { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
		public int SessionItemType { get; set; }
	}
}
