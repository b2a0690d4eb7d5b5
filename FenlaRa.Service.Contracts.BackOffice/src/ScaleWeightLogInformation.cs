using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Every member is IsRequired, so incoming data lacking any of them fails to deserialize.
    /// </summary>
    [DataContract]
    public class ScaleWeightLogInformation
    {
        public ScaleWeightLogInformation()
        {
            // Each instance built in code gets a fresh Id. A deserialized one keeps the Id it was
            // sent with, as DataContractSerializer skips this constructor.
            Id = Guid.NewGuid();
            ReferenceId = Guid.Empty;
            UserId = Guid.Empty;
            ScaleId = Guid.Empty;
            EntryDate = DateHelper.Now();
            // ReferenceType and ScaleStyle are plain ints, so 0 is the default, with no named
            // meaning here.
            ReferenceType = 0;
            ScaleStyle = 0;
            // Both weights are decimal and start at zero. Weight is not derived from ScaleWeight
            // here.
            ScaleWeight = 0M;
            Weight = 0M;
            YardId = Guid.Empty;
        }

        #region Properties

        /// <summary>Gets or sets the Id.</summary>
        /// <value>The Id value.</value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>Gets or sets the ReferenceId.</summary>
        /// <value>The ReferenceId value.</value>
        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        /// <summary>Gets or sets the UserId.</summary>
        /// <value>The UserId value.</value>
        [DataMember(IsRequired = true)]
        public Guid UserId { get; set; }

        /// <summary>Gets or sets the EntryDate.</summary>
        /// <value>The EntryDate value.</value>
        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }

        /// <summary>Gets or sets the ReferenceType.</summary>
        /// <value>The ReferenceType value.</value>
        [DataMember(IsRequired = true)]
        public int ReferenceType { get; set; }

        /// <summary>Gets or sets the ScaleStyle.</summary>
        /// <value>The ScaleStyle value.</value>
        [DataMember(IsRequired = true)]
        public int ScaleStyle { get; set; }

        /// <summary>Gets or sets the Weight.</summary>
        /// <value>The Weight value.</value>
        [DataMember(IsRequired = true)]
        public decimal Weight { get; set; }

        /// <summary>Gets or sets the ScaleId.</summary>
        /// <value>The ScaleId value.</value>
        [DataMember(IsRequired = true)]
        public Guid ScaleId { get; set; }

        /// <summary>Gets or sets the YardId.</summary>
        /// <value>The YardId value.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>Gets or sets the ScaleWeight.</summary>
        /// <value>The ScaleWeight value.</value>
        [DataMember(IsRequired = true)]
        public decimal ScaleWeight { get; set; }
        #endregion
    }
}
