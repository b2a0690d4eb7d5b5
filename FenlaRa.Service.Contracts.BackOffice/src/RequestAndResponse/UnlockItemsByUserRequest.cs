#region

using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Releases the items locked by the calling user on the named workstation.
    /// </summary>
    public class UnlockItemsByUserRequest : BaseRequest
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="UnlockItemsByUserRequest" /> class.
        /// </summary>
        public UnlockItemsByUserRequest()
        {
            // Empty rather than null, so the member is always present on the wire.
            WorkstationName = string.Empty;
        }

        /// <summary>
        ///     Gets or sets the name of the workstation.
        /// </summary>
        /// <value>The name of the workstation.</value>
        [DataMember(IsRequired = true)]
        public string WorkstationName { get; set; }
    }
}
