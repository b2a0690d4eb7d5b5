#region
using System;
using System.Runtime.Serialization;
#endregion

namespace FenlaRa.Service.Contracts.BackOffice {
    /// <summary>
    /// This class encapsulates the information for a given rule.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of rule information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class RuleQuickInformation
    {
        #region Construction

        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public RuleQuickInformation()
        {
            // Id and RuleId both start empty and are separate fields, so an unsaved entry and an
            // unselected rule both read as Guid.Empty.
            Id = Guid.Empty;
            RuleId = Guid.Empty;
            Name = string.Empty;
            // Name and Description start empty so lists bound to these entries show blank text
            // instead of failing on null.
            Description = string.Empty;
            // ReSharper disable RedundantDefaultMemberInitializer

            Category = RuleCategory.System;

            // ReSharper restore RedundantDefaultMemberInitializer
            Sequence   = 0;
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
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        [DataMember(IsRequired = true)]
        public RuleCategory Category { get; set; }

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        /// <value>
        /// The sequence.
        /// </value>
        [DataMember(IsRequired = true)]
        public int Sequence { get; set; }

        /// <summary>
        /// Gets or sets the rule id.
        /// </summary>
        /// <value>
        /// The rule id.
        /// </value>
        [DataMember(IsRequired = true)]
        public Guid RuleId { get; set; }
        #endregion
    }
}
