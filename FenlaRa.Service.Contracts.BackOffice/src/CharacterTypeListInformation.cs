using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// This class encapsulates the information for a given character type.
    /// </summary>
    /// <remarks>
    /// Instances of this class are typically populated in the service layer and passed to the client so the client has the handle on a complete
    /// set of character type information without requiring any additional trips to the service layer.
    /// </remarks>
    [DataContract]
    public class CharacterTypeListInformation
    {
        #region Construction
        /// <summary>
        /// Default constructor, which sets initial values
        /// </summary>
        public CharacterTypeListInformation()
        {
            // Each character type built in code gets a fresh random Id rather than Guid.Empty.
            Id = Guid.NewGuid();
            Character = string.Empty;
            // CharacterValue starts at zero until a value is assigned for the character.
            CharacterValue = 0;
            Description = string.Empty;
        }
        #endregion

        #region Data

        /// <summary>
        /// Gets or sets Character Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        /// <summary>
        /// Gets or sets the Character Code.
        /// </summary>
        /// <value>
        /// The character code.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Character { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember(IsRequired = true)]
        public string Description { get; set; }  
        
        /// <summary>
        /// Gets or sets the character value.
        /// </summary>
        /// <value>
        /// The character value.
        /// </value>
        [DataMember(IsRequired = true)]
        public int CharacterValue { get; set; }
        #endregion
    }
}
