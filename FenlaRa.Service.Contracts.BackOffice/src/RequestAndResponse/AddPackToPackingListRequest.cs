using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Other;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse
{
    /// <summary>
    /// Contains information for an <see cref="PackInformation"/>
    /// </summary>
    public class AddPackToPackingListRequest : BaseRequest
    {
        /// <summary>
        /// Constructor for <see cref="AddPackToPackingListRequest"/>
        /// </summary>
        public AddPackToPackingListRequest()
        {
            // Every field starts empty or false so all required members are always sent.
            PackId = Guid.Empty;
            PackListId = Guid.Empty;
            // Set this to true to allow a new contract item when the pack fits no existing one.
            AddNewContractItem = false;
        }

        /// <summary>
        /// PackListId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackListId { get; set; }

        /// <summary>
        /// AddNewContractItem
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool AddNewContractItem { get; set; }

        /// <summary>
        /// PackId
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid PackId { get; set; }
    }
}
