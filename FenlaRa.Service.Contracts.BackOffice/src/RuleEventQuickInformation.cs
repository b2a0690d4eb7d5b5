#region
using System.Runtime.Serialization;
#endregion

namespace FenlaRa.Service.Contracts.BackOffice {
    /// <summary>
    /// This class encapsulates the information for a given rule event.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of event information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class RuleEventQuickInformation {
        #region Construction

        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public RuleEventQuickInformation()
        {
            // ReSharper disable RedundantDefaultMemberInitializer

            RuleEventType = RuleEventType.All;

            // ReSharper restore RedundantDefaultMemberInitializer
            Description = string.Empty;
        }

        #endregion

        #region Properties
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
        #endregion
    }
}
