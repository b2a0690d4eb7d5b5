#region

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Reports the generic table items that failed during a base data load.
    /// </summary>
    public class UpdateDatabaseBaseDataResponse : BaseResponse
    {
        public UpdateDatabaseBaseDataResponse()
        {
            // An empty list means no failures were reported.
            GenericTableItemFailuresInformation = new List<string>();
        }

        /// <summary>
        ///     Gets or sets the generic table item failures.
        /// </summary>
        /// <value>The generic table item failures.</value>
        [DataMember(IsRequired = true)]
        public List<string> GenericTableItemFailuresInformation { get; set; }
    }
}
