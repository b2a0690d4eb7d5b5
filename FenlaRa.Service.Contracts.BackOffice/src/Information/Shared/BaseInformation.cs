namespace FenlaRa.Service.Contracts.BackOffice.Information.Shared
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// The base information.
    /// </summary>
    [DataContract]
    public abstract class BaseInformation
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseInformation"/> class.
        /// </summary>
        protected BaseInformation()
        {
            // Guid.Empty marks an instance that has not yet been given an identity, so a fresh
            // instance cannot be told apart from another fresh one by Id.
            this.Id = Guid.Empty;
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember]
        public Guid Id { get; set; }
    }
}
