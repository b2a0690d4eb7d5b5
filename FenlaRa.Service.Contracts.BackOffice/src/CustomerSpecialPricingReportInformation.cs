/*
 * Describes one row of a customer special pricing report: a customer with address, a yard, a
 * commodity, a price list with its unit and ids, a scale price and unit, and an Operator string,
 * an Amount, a Ranking, a SpecialPricing figure and a begin and end date. Every member is required
 * when a message is read. The class only carries these values; it does not apply Operator and
 * Amount to ScalePrice, compute SpecialPricing or check the dates against each other.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CustomerSpecialPricingReportInformation
    {
        /// <summary>
        /// Both dates start at DateTime.Today, the local date at midnight, so a fresh instance has
        /// BeginDate equal to EndDate; NoExpiration starts false and every id starts as Guid.Empty.
        /// </summary>
        public CustomerSpecialPricingReportInformation()
        {
            CommodityId=Guid.Empty;
            Operator=string.Empty;
            Amount=0;
            BeginDate=DateTime.Today;
            NoExpiration=false;
            City=string.Empty;
            Code=string.Empty;
            Company=string.Empty;
            CustomerNumber=string.Empty;
            CustomerAddress1=string.Empty;
            CustomerAddress2=string.Empty;
            CustomerCity=string.Empty;
            CustomerState=string.Empty;
            CustomerZip=string.Empty;
            PrintDescription=string.Empty;
            EndDate=DateTime.Today;
            PriceList=string.Empty;
            ScalePrice=0;
            ScaleUnit = string.Empty;
            PriceListUnit=string.Empty;
            Ranking=0;
            SpecialPricing=0;
            PriceListId = Guid.Empty;
            PriceListValueId = Guid.Empty;
            CustomerId = Guid.Empty;
            YardId = Guid.Empty;
            YardName = string.Empty;
        }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }

        /// <summary>
        /// Operator is free text paired with the decimal Amount; any meaning given to it is left to
        /// the code that reads the row.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Operator { get; set; }

        [DataMember(IsRequired = true)]
        public decimal Amount { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime BeginDate { get; set; }

        /// <summary>
        /// EndDate is a non-nullable DateTime, so it still holds a date when this flag is true; the
        /// class does not tie the two together.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool NoExpiration { get; set; }

        [DataMember(IsRequired = true)]
        public string City { get; set; }

        [DataMember(IsRequired = true)]
        public string Code { get; set; }

        [DataMember(IsRequired = true)]
        public string Company { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress1 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerAddress2 { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerCity { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerState { get; set; }

        [DataMember(IsRequired = true)]
        public string CustomerZip { get; set; }

        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }

        [DataMember(IsRequired = true)]
        public string PriceList { get; set; }

        /// <summary>
        /// ScalePrice and SpecialPricing are decimals; Ranking is a plain int with no range
        /// enforced.
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }

        [DataMember(IsRequired = true)]
        public int Ranking { get; set; }

        [DataMember(IsRequired = true)]
        public decimal SpecialPricing { get; set; }

        [DataMember(IsRequired = true)]
        public string ScaleUnit { get; set; }

        [DataMember(IsRequired = true)]
        public string PriceListUnit { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PriceListId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid PriceListValueId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid CustomerId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }

    }
}
