using System;
using System.Runtime.Serialization;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Base class used for all requests that need to retrieve / create / update an entity object model
    /// </summary>
    [DataContract]
    public class BaseRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRequest"/> class.
        /// </summary>
        public BaseRequest()
        {
            // Context, PersistContext, BypassSave and BypassEmail carry no DataMember, so they
            // never cross the wire and only matter to in-process callers sharing an entity
            // context.
            Context = null;
            PersistContext = false;
            BypassSave = false;
            // Strings start empty rather than null so required members always serialize with a
            // value.
            UserName = string.Empty;
            Workstation = string.Empty;
            MachineName = string.Empty;
            // Guid.Empty marks each user id as not supplied; callers fill only the ones the
            // operation needs.
            CurrentUserId = Guid.Empty;
            UserId = Guid.Empty;
            CreatedByUserId = Guid.Empty;
            VoidedByUserId = Guid.Empty;
        }
        
        #region public Properties

        /// <summary>
        /// This is used when the calling class keep the same context for many requests
        /// </summary>
        public FenlaRaEntities Context { get; set; }

        /// <summary>
        /// Should we persist the context or should we dispose it
        /// </summary>
        public bool PersistContext { get; set; }

        /// <summary>
        /// Used when not wanting to save the entity (if changed since last retrieval)
        /// </summary>
        public bool BypassSave { get; set; }

        /// <summary>
        /// Used when not wanting to send an email for the entity in the backoffice only
        /// </summary>
        public bool BypassEmail { get; set; }

        /// <summary>
        /// Guid specifiying the user
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>
        /// The guid representing what the user is currently modifying cash in, ie which user is authorizing
        /// a check to be used
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CurrentUserId { get; set; }

        /// <summary>
        /// Guid specifiying the creating user (Optional)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CreatedByUserId { get; set; }

        /// <summary>
        /// Guid specifiying the voiding user (Optional)
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid VoidedByUserId { get; set; }

        /// <summary>
        /// Holds the user name, used for changed by string and logging
        /// </summary>
        [DataMember(IsRequired = true)]
        public string UserName { get; set; }

        /// <summary>
        /// Used to hold the name of the workstation making the call (used in the log table for debug auditing), optional
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Workstation { get; set; }

        /// <summary>
        /// Machine Name
        /// </summary>
        [DataMember(IsRequired = true)]
        public string MachineName { get; set; }
        #endregion
    }
}
