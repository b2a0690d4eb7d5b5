#region

using System;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Stores a yard's generic properties as one XML string.
    /// </summary>
    public class UpdateGenericPropertiesRequest : BaseRequest
    {
        public UpdateGenericPropertiesRequest()
        {
            // Assign Defaults
            YardId = Guid.Empty;
            // Empty rather than null, so the member is always present on the wire.
            Xml = string.Empty;
        }


        /// <summary>
        ///     Gets or sets the yard id.
        /// </summary>
        /// <value>The yard id.</value>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }


        /// <summary>
        ///     Gets or sets the XML.
        /// </summary>
        /// <value>The XML.</value>
        [DataMember(IsRequired = true)]
        public string Xml { get; set; }
    }
}
