#region
using System;
using System.Runtime.Serialization;
#endregion

namespace FenlaRa.Service.Contracts.BackOffice {
    /// <summary>
    /// This class encapsulates the information for a given event associated with a rule.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of event information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class RuleAssociatedEventInformation
    {
        #region Construction

        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public RuleAssociatedEventInformation()
        {
            // Id starts empty, so Guid.Empty marks an association the service has not yet stored.
            Id = Guid.Empty;
            // ReSharper disable RedundantDefaultMemberInitializer

            RuleEventType = RuleEventType.All;

            // ReSharper restore RedundantDefaultMemberInitializer

            Description = string.Empty;

            // Sequence and IsDisabled defaults leave a fresh association enabled and first in
            // order until the caller sets them.
            ParameterValue = string.Empty;
            Sequence       = 0;
            IsDisabled     = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets an unique id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the RuleEventType.
        /// </summary>
        /// <value>
        /// The rule event type.
        /// </value>
        [DataMember(IsRequired = true)]
        public RuleEventType RuleEventType { get; set; }


        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the parameter value.
        /// </summary>
        /// <value>
        /// The parameter value.
        /// </value>
        [DataMember(IsRequired = true)]
        public string ParameterValue { get; set; }

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        /// <value>
        /// The sequence.
        /// </value>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the state of the disabled.
        /// </summary>
        /// <value>The state of the disabled.</value>
        [DataMember(IsRequired = true)]
        public bool IsDisabled { get; set; }
        #endregion
    }
}
