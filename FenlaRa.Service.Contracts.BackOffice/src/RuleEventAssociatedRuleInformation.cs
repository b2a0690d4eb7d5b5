#region
using System;
using System.Runtime.Serialization;
#endregion

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This class encapsulates the information for a given rule associated with an event.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of rule information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class RuleEventAssociatedRuleInformation
    {
        #region Construction

        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public RuleEventAssociatedRuleInformation()
        {
            // Both the association id and the rule id start empty; Guid.Empty in RuleId means no
            // rule has been chosen yet.
            Id = Guid.Empty;
            RuleId = Guid.Empty;
            RuleName = string.Empty;
            RuleDescription = string.Empty;
            // ParameterValue starts empty rather than null, so a rule with no parameter still
            // serializes a value for this required member.
            ParameterValue = string.Empty;
            Sequence = 0;
            // A new association starts enabled; Category is then set to the System category after
            // these fields.
            IsDisabled = false;
            // ReSharper disable RedundantDefaultMemberInitializer

            Category = RuleCategory.System;

            // ReSharper restore RedundantDefaultMemberInitializer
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
        /// Gets or sets the rule id.
        /// </summary>
        /// <value>
        /// The rule id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid RuleId { get; set; }
        /// <summary>
        /// Gets or sets the rule name.
        /// </summary>
        /// <value>
        /// The rule name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string RuleName { get; set; }
        /// <summary>
        /// Gets or sets the rule description.
        /// </summary>
        /// <value>
        /// The rule description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string RuleDescription { get; set; }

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

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>
        [DataMember(IsRequired = true)]
        public RuleCategory Category { get; set; }

        #endregion
    }
}
