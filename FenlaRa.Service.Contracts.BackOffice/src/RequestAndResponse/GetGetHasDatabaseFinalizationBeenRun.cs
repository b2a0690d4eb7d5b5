using System;
using System.Runtime.Serialization;


namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Asks whether database finalization has run for a given version.
    /// </summary>
    public class GetHasDatabaseFinalizationBeenRunRequest : BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetHasDatabaseFinalizationBeenRunRequest"/> class.
        /// </summary>
        public GetHasDatabaseFinalizationBeenRunRequest()
        {
            // A new Version() is 0.0, so the caller must set the real version.
            Version = new Version();
        }

        /// <summary>
        /// Version that we are asking the question about
        /// </summary>
        [DataMember(IsRequired = true)]
        public Version Version { get; set; }
    }
    /// <summary>
    /// Tells whether finalization has run for the version asked about.
    /// </summary>
    public class GetHasDatabaseFinalizationBeenRunResponse : BaseResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GetHasDatabaseFinalizationBeenRunResponse"/> class.
        /// </summary>
        public GetHasDatabaseFinalizationBeenRunResponse()
        {
            // Starts false, so a failed call never reports finalization as done.
            HasDatabaseFinalizationBeenRun = false;
        }

        /// <summary>
        /// Has the version had its finalization run?
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool HasDatabaseFinalizationBeenRun { get; set; }
    }
}
