/*
 * Request contract that sends a list of AddRemoveCashInformation entries together with an IsDelete
 * flag.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveAddRemoveCashRequest : BaseRequest
    {
        public SaveAddRemoveCashRequest()
        {
            // The list starts empty and IsDelete defaults to false, so a new request sends no
            // entries and does not set the delete flag.
            AddRemoveCash = new List<AddRemoveCashInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<AddRemoveCashInformation> AddRemoveCash { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsDelete { get; set; }
    }
}
