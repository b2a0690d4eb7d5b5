/*
 * Carries one entry of a special price list as a WCF data contract. It holds the commodity, price
 * list and unit-of-measure ids, an operator string and amount, a begin and end date, a
 * no-expiration flag, a link back to the related SpecialPriceListInformation, and scale and
 * calculated prices. Each instance built in code gets a random Id.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SpecialPriceListValueInformation
    {
        /// <summary>
        /// DataContractSerializer skips this constructor, so a deserialized entry keeps the Id and
        /// dates from the message rather than these defaults.
        /// </summary>
        public SpecialPriceListValueInformation()
        {
            Id = Guid.NewGuid();
            CommodityId = new Guid();
            Description = string.Empty;
            PriceListId = new Guid();
            UnitOfMeasureId = new Guid();
            Operator = string.Empty;
            Amount = 0;
            // DateTime.Today is the local date at midnight, so a new entry begins and ends on the
            // day it is created.
            BeginDate = System.DateTime.Today;
            EndDate = System.DateTime.Today;
            NoExpiration = false;
            // RelatedPriceList starts null, so an entry built in code has no back reference until
            // one is assigned.
            RelatedPriceList = null;
            ScalePrice = 0;
            UnitOfMeasure = string.Empty;
            CalculatedPrice = 0;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        /// <summary>
        /// CommodityName is not assigned by the constructor and stays null until set.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CommodityName { get; set; }
        [DataMember(IsRequired = true)]
        public string Description { get; set; }
        [DataMember(IsRequired = true)]
        public Guid PriceListId { get; set; }
        [DataMember(IsRequired = true)]
        public Guid UnitOfMeasureId { get; set; }
        [DataMember(IsRequired = true)]
        public string Operator { get; set; }
        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime BeginDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
        [DataMember(IsRequired = true)]
        public bool NoExpiration { get; set; }
        [DataMember(IsRequired = true)]
        public SpecialPriceListInformation RelatedPriceList { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }
        [DataMember(IsRequired = true)]
        public string UnitOfMeasure { get; set; }
        [DataMember(IsRequired = true)]
        public decimal CalculatedPrice { get; set; }
    }
}
