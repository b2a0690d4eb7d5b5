/*
 * Names a price list, its description, the yard it belongs to and whether it is a pop-up price;
 * all five members are required when the contract is read.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.Information.PriceList
{
    [DataContract]
    public class BasicPriceListInformation
    {
        /// <summary>
        /// These defaults apply only to objects built in code, since DataContractSerializer skips
        /// the constructor when reading.
        /// </summary>
        public BasicPriceListInformation()
        {
            Id = Guid.Empty;
            Name = String.Empty;
            Description = String.Empty;
            IsPopupPrice = false;
            YardId = Guid.Empty;
        }
        
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public string Name { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public bool IsPopupPrice { get; set; }
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
    }
}
