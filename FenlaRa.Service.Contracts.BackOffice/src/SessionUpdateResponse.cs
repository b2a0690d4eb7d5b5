/*
 * Generic session update response that holds the current session plus accepted and not-accepted
 * lists of T. All three start as new empty instances.
 */
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Service.Contracts.BackOffice
{
	public class SessionUpdateResponse<T> : RequestAndResponse.Other.UpdateResponse

	{
		public SessionUpdateResponse()
		{
			this.CurrentSession = new Information.Session.CurrentSessionInformation();
			this.NotAcceptedList = new List<T>();
			this.AcceptedList = new List<T>();
		}

		[System.Runtime.Serialization.DataMemberAttribute()]
		public Information.Session.CurrentSessionInformation CurrentSession { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute()]
		public List<T> NotAcceptedList { get; set; }

		[System.Runtime.Serialization.DataMemberAttribute()]
		public List<T> AcceptedList { get; set; }

		/// <summary>
		/// Replaces NotAcceptedList with a new list built by enumerating the sequence once, so
		/// later changes to the source do not reach it. A null argument makes ToList throw.
		/// </summary>
		public void GetNotApproved(IEnumerable<T> list)
		{
			this.NotAcceptedList = list.ToList();
		}

		/// <summary>
		/// Works like GetNotApproved, but replaces AcceptedList.
		/// </summary>
		public void GetApproved(IEnumerable<T> list)
		{
			this.AcceptedList = list.ToList();
		}
	}
}
