namespace FenlaRa.Service.Contracts.BackOffice.Information.Session
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using FenlaRa.Service.Contracts.BackOffice.Information.Shared;

    /// <summary>
    /// session information
    /// </summary>
    [DataContract]
    public class SessionInformation
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the ref id.
        /// </summary>
        /// <value>
        /// The ref id.
        /// </value>
        [DataMember]
        public Guid RefId { get; set; }

        /// <summary>
        /// Gets or sets the type of the session.
        /// </summary>
        /// <value>
        /// The type of the session.
        /// </value>
        [DataMember]
        public int SessionType { get; set; }

        /// <summary>
        /// Gets or sets the session items.
        /// </summary>
        /// <value>
        /// The session items.
        /// </value>
        [DataMember]
        public List<SessionItemInformation> SessionItems { get; set; }

        /// <summary>
        /// Gets or sets the expiration date.
        /// </summary>
        /// <value>
        /// The expiration date.
        /// </value>
        [DataMember]
        public DateTime ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the created by user id.
        /// </summary>
        /// <value>
        /// The created by user id.
        /// </value>
        [DataMember]
        public Guid CreatedByUserId { get; set; }

        /// <summary>
        /// Gets or sets the name of the created by workstation.
        /// </summary>
        /// <value>
        /// The name of the created by workstation.
        /// </value>
        [DataMember]
        public string CreatedByWorkstation { get; set; }

        /// <summary>
        /// Gets or sets the date last active.
        /// </summary>
        /// <value>
        /// The date last active.
        /// </value>
        [DataMember]
        public DateTime DateLastActive { get; set; }

        /// <summary>
        /// Gets or sets the date created.
        /// </summary>
        /// <value>
        /// The date created.
        /// </value>
        [DataMember]
        public DateTime DateCreated { get; set; }

        /// <summary>
        /// Gets or sets the basic user information.
        /// </summary>
        /// <value>
        /// The basic user information.
        /// </value>
        [DataMember]
        public BasicUserInformation CreatedByUser { get; set; }
    }

    /// <summary>
    /// Session Item Information.
    /// </summary>
    public class SessionItemInformation
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the session id.
        /// </summary>
        /// <value>
        /// The session id.
        /// </value>
        [DataMember]
        public Guid SessionId { get; set; }

        /// <summary>
        /// Gets or sets the type of the session item.
        /// </summary>
        /// <value>
        /// The type of the session item.
        /// </value>
        [DataMember]
        public int SessionItemType { get; set; }

        /// <summary>
        /// Gets or sets the item id.
        /// </summary>
        /// <value>
        /// The item id.
        /// </value>
        [DataMember]
        public Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets the item number.
        /// </summary>
        /// <value>
        /// The item number.
        /// </value>
        [DataMember]
        public string ItemNumber { get; set; }
    }
}
