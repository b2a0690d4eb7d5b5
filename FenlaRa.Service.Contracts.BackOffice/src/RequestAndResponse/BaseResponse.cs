using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Base class used for all responses that need to return a bool flag whether or not the call was successful
    /// </summary>
    /// <remarks>
    /// NOTE: an unsuccessful flag may not mean an error occured, just that it was unable to save data, usually
    /// because required informatioin was not available in the request object
    /// </remarks>
    [DataContract]
    public class BaseResponse
    {
		/// <summary>
		/// True/False indicator of whether or not the message should be suppressed
		/// </summary>
		public bool SuppressMessage;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseResponse" /> class.
		/// </summary>
		public BaseResponse()
		{
			// A response starts out failed, so the handler must set Success explicitly; a failure
			// may only mean required request data was absent.
			Success = false;
			// Empty rather than null keeps the required member present when no failure text is
			// set.
			FailureInformation = string.Empty;
		}
		/// <summary>
		/// True/False indicator of whether or not the call was considered successful
		/// </summary>
		[DataMember(IsRequired = true)]
		public bool Success { get; set; }

		/// <summary>
		/// used to display information on error and other commands that may want the user to get more information like an error message
		/// </summary>
		[DataMember(IsRequired = true)]
		public string FailureInformation { get; set; }

		/// <summary>
		/// Used to store the session id for the current user - its returned to the client so they know they can reconnect
		/// </summary>
		[DataMember(IsRequired = true)]
		public Guid SessionId { get; set; }
    }
}
