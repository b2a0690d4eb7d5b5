using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// Points Award Information
    /// </summary>
    [DataContract]
    public class LineItemPointsInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public LineItemPointsInformation()
        {
            // Every value starts at zero or empty, so a new award reads as no points, no level and
            // no unit until it is filled in.
            Id = Guid.Empty;
            PointsAwarded = 0;
            RewardPerUnit = 0;
            AwardLevel = 0;
            // The award unit starts as an empty string rather than null, so string operations on
            // it do not need a null check.
            AwardUnitOfMeasure = string.Empty;
        }

        /// <summary>
        /// Unit Identifier
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// How many points have been awarded
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal PointsAwarded { get; set; }
        /// <summary>
        /// Award Level value
        /// </summary>
        [DataMember(IsRequired = true)]
        public int AwardLevel { get; set; }
        /// <summary>
        /// Award Unit of Measurement
        /// </summary>
        [DataMember(IsRequired = true)]
        public string AwardUnitOfMeasure { get; set; }
        /// <summary>
        /// Reward Per Unit
        /// </summary>
        [DataMember(IsRequired = true)]
        public int RewardPerUnit { get; set; }
    }
}
