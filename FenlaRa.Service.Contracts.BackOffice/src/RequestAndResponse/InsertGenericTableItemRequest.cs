/*
 * Request to insert generic table rows, made of two name strings, EFName and DbName, plus the rows
 * themselves.
 */
#region

using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    ///     Insert Generic Table Item Request
    /// </summary>
    public class InsertGenericTableItemRequest : BaseRequest
    {
        public InsertGenericTableItemRequest()
        {
            EFName = string.Empty;
            DbName = string.Empty;
            // Each dictionary in the list holds one row's values keyed by string, and the list
            // starts empty.
            RowValues = new List<Dictionary<string, string>>();
        }

        /// <summary>
        /// Unlike most contracts here, these three members are not marked IsRequired.
        /// </summary>
        [DataMember]
        public string EFName { get; set; }

        [DataMember]
        public string DbName { get; set; }

        [DataMember]
        public List<Dictionary<string, string>> RowValues { get; set; }
    }
}
