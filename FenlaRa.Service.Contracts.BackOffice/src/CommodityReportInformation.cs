using System;
using System.Linq;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    /// <summary>
    /// A data contract used to transfer information related to reporting for commodity items
    /// </summary>
    [DataContract]
    public class CommodityReportInformation
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public CommodityReportInformation()
        {
            // These defaults apply only to instances built in code. DataContractSerializer does
            // not run constructors, so received objects hold exactly what the sender sent. Every
            // member is IsRequired, so a message missing any of them fails to deserialize.
            this.CommodityId = Guid.Empty;
            // Text members start as empty strings rather than null, so report fields built from a
            // fresh instance have a value to print.
            this.Code = String.Empty;
            this.PrintDescription = String.Empty;
            this.ScalePrice = 0;
            this.UnitOfMeasure = String.Empty;
            this.SoldAs = String.Empty;
            this.ReportGroup = String.Empty;
            this.SpecialGroup = String.Empty;
            this.ReportValue = 0;
            this.SoldAsId = Guid.Empty;
            this.YardId = Guid.Empty;
            // SoldAsPercentage starts at 0, not 100. A locally built record must have it set
            // explicitly before it represents a normal sale.
            this.SoldAsPercentage = 0M;
            this.Shrink = 0M;
            this.GovValue = 0;
            this.GroupCode = String.Empty;
            this.YardName = String.Empty;
            this.Address1 = String.Empty;
            this.Address2 = String.Empty;
            this.City = String.Empty;
            this.State = String.Empty;
            this.TypeCode = String.Empty;
            this.Zip = String.Empty;
            // YardLogo is the only reference member left null. Report code must cope with a
            // missing logo.
            this.YardLogo = null;
        }

        /// <summary>
        /// Unique ID of commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid CommodityId { get; set; }
        /// <summary>
        /// Short code
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Code { get; set; }
        /// <summary>
        /// Printed description - goes on ticket and in yard reports
        /// </summary>
        [DataMember(IsRequired = true)]
        public String PrintDescription { get; set; }
        /// <summary>
        /// Result of SQL IIF to make sure we have a value (Windows forms report can't handle nulls)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String CodeValue { get; set; }
        /// <summary>
        /// Default buy price
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal ScalePrice { get; set; }
        /// <summary>
        /// Handling fees (shrink) - what we take off the ticket before we purchase
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Shrink { get; set; }
        /// <summary>
        /// The government value of the commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public int GovValue { get; set; }
        /// <summary>
        /// Group code for the commodity Group
        /// </summary>
        [DataMember(IsRequired = true)]
        public String GroupCode { get; set; }
        /// <summary>
        /// The name of the yard (business unit) associated to this commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public String YardName { get; set; }
        /// <summary>
        /// The address information for the yard
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Address1 { get; set; }
        /// <summary>
        /// The address information for the yard
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Address2 { get; set; }
        /// <summary>
        /// The State for the yard
        /// </summary>
        [DataMember(IsRequired = true)]
        public String State { get; set; }
        /// <summary>
        /// Code from the string commodity type for a given commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public String TypeCode { get; set; }
        /// <summary>
        /// Zip code for the yard
        /// </summary>
        [DataMember(IsRequired = true)]
        public String Zip { get; set; }
        /// <summary>
        /// The logo image to associate to the report
        /// </summary>
        [DataMember(IsRequired = true)]
        public Byte[] YardLogo { get; set; }

        /// <summary>
        /// The City name for the yard
        /// </summary>
        [DataMember(IsRequired = true)]
        public String City { get; set; }

        /// <summary>
        /// The string commodity description of the unit of measure used to buy by
        /// </summary>
        [DataMember(IsRequired = true)]
        public String UnitOfMeasure { get; set; }

        /// <summary>
        /// The string description of thing the yard sells the metal as (ie. Finished Product)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String SoldAs { get; set; }

        /// <summary>
        /// The name of the report group the commodity is in.  Used for reports (ie: Foreign, Non Ferrous)
        /// </summary>
        [DataMember(IsRequired = true)]
        public String ReportGroup { get; set; }

        /// <summary>
        /// The Special Group is similar to the report group but is used specifically for manifest reporting
        /// </summary>
        [DataMember(IsRequired = true)]
        public String SpecialGroup { get; set; }

        /// <summary>
        /// The Report Value is a custom sorting integer that is just used to define compound reports
        /// </summary>
        [DataMember(IsRequired = true)]
        public Int32 ReportValue { get; set; }

        /// <summary>
        /// Unique ID of the string sold as commodity
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid SoldAsId { get; set; }

        /// <summary>
        /// the unique of the yard the commodity is trading at
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        /// <summary>
        /// The percentage that the commodity is sold for, normally 100%, but can be different for certain materials
        /// </summary>
        [DataMember(IsRequired = true)]
        public Decimal SoldAsPercentage { get; set; }

        /// <summary>
        /// Like every other member here, IsDisabled is required on the wire and has no constructor
        /// default, so it starts false.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Boolean IsDisabled { get; set; }
    }
}
