namespace FenlaRa.Service.Contracts.BackOffice.Information.Session
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// current session information
    /// </summary>
    [DataContract]
    public class CurrentSessionInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CurrentSessionInformation"/> class.
        /// </summary>
        public CurrentSessionInformation()
        {
            // ItemIds starts empty rather than null, so callers can add ids at once. It is not
            // filled on deserialization unless the payload carries it.
            this.ItemIds = new List<Guid>();
        }

        /// <summary>
        /// Gets or sets the type of the session.
        /// </summary>
        /// <value>
        /// The type of the session.
        /// </value>
        [DataMember(IsRequired = true)]
        public int SessionType { get; set; }

        /// <summary>
        /// Gets or sets the type of the session item.
        /// </summary>
        /// <value>
        /// The type of the session item.
        /// </value>
        [DataMember]
        public int SessionItemType { get; set; }

        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        /// <value>
        /// The session id.
        /// </value>
        [DataMember]
        public Guid SessionId { get; set; }

        /// <summary>
        /// Gets or sets the model id.
        /// </summary>
        /// <value>
        /// The model id.
        /// </value>
        [DataMember]
        public Guid ModelId { get; set; }

        /// <summary>
        /// Gets or sets the item ids.
        /// </summary>
        /// <value>
        /// The item ids.
        /// </value>
        [DataMember]
        public List<Guid> ItemIds { get; set; }
    }
}
