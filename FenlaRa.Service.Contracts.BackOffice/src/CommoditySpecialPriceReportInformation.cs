/*
 * Describes one special price that a price list gives a commodity at a yard, reported next to the
 * commodity's normal scale price and unit. Two members are computed rather than stored. ListType
 * reads "Tier" or "Customer" from IsPopUpPrice. CalculatedPrice combines ScalePrice and
 * PriceListAmount according to Operator. BeginDate, EndDate and NoExpiration carry the window in
 * which the price applies.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContractAttribute]
    public class CommoditySpecialPriceReportInformation
    {
        private string _listType;
        private decimal _calculatedPrice;

        public CommoditySpecialPriceReportInformation()
        {
            YardId = Guid.Empty;
            YardName = string.Empty;
            CommodityId = Guid.Empty;
            Code = string.Empty;
            PrintDescription = string.Empty;
            ScalePrice = 0;
            ScaleUom = string.Empty;
            ListId = Guid.Empty;
            ListName = string.Empty;
            ListDescription = string.Empty;
            ListType = string.Empty;
            IsPopUpPrice = false;
            Operator = string.Empty;
            PriceListAmount = 0;
            PriceListUom = string.Empty;
            BeginDate = DateHelper.Now();
            EndDate = DateHelper.Now();
            NoExpiration = false;
        }

        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }
        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        [DataMember(IsRequired = true)]
        public string Code { get; set; }
        [DataMember(IsRequired = true)]
        public string PrintDescription { get; set; }
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }
        [DataMember(IsRequired = true)]
        public string ScaleUom { get; set; }
        [DataMember(IsRequired = true)]
        public Guid ListId { get; set; }
        [DataMember(IsRequired = true)]
        public string ListName { get; set; }
        [DataMember(IsRequired = true)]
        public string ListDescription { get; set; }
        [DataMember(IsRequired = true)]
        public string ListType
        {
            // The getter ignores any assigned value and derives the text from IsPopUpPrice alone,
            // so the serialized ListType always matches that flag. The empty string the
            // constructor assigns has no effect on what is read.
            get 
            {  
                if (IsPopUpPrice)
                {
                    return "Tier";
                }

                return "Customer";
            }
            set
            {
                _listType = value;
            }
        }
        [DataMember(IsRequired = true)]
        public bool IsPopUpPrice { get; set; }
        [DataMember(IsRequired = true)]
        public string Operator { get; set; }
        [DataMember(IsRequired = true)]
        public decimal PriceListAmount { get; set; }
        [DataMember(IsRequired = true)]
        public string PriceListUom { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime BeginDate { get; set; }
        [DataMember(IsRequired = true)]
        public DateTime EndDate { get; set; }
        [DataMember(IsRequired = true)]
        public bool NoExpiration { get; set; }

        /// <summary>
        /// CalculatedPrice has no DataMember attribute, so it is not part of the contract, and it
        /// is recomputed on every read.
        /// </summary>
        public decimal CalculatedPrice
        {
            get
            {
                // Worked example with ScalePrice 1.50 and PriceListAmount 0.25: "=" gives 0.25,
                // "+" gives 1.75 and "*" gives 0.375.
                if (Operator == "=")
                {
                    return PriceListAmount;
                }
                else if (Operator == "+")
                {
                    return PriceListAmount + ScalePrice;
                }
                else if (Operator == "*")
                {
                    return PriceListAmount * ScalePrice;
                }
                
                // Any other Operator falls through to here, including the constructor's empty
                // string and null, and subtracts the list amount: 1.50 - 0.25 = 1.25. The
                // comparisons above are exact and case-sensitive, so a padded or differently cased
                // operator also lands here.
                return ScalePrice - PriceListAmount;    
            }
            set
            {
                _calculatedPrice = value;
            }
        }
    }
}
