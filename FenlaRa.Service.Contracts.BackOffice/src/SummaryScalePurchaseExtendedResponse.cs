/*
 * Extends the summary scale purchase response with yard and account type lists of
 * ReportExtendedGenericIdInformation, plus currency conversions and a record count. The
 * constructor creates all three lists empty and sets RecordCount to 0. SummaryScaleInfo comes from
 * the base constructor, which runs before this one.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SummaryScalePurchaseExtendedResponse : SummaryScalePurchaseResponse
    {
        public SummaryScalePurchaseExtendedResponse()
        {
            YardList = new List<ReportExtendedGenericIdInformation>();
            AccountTypeList = new List<ReportExtendedGenericIdInformation>();
            CurrencyConversion = new List<CurrencyConversionListInformation>();
            RecordCount = 0;
        }

        /// <summary>
        /// Account type entries; YardList below uses the same entry type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<ReportExtendedGenericIdInformation> AccountTypeList { get; set; }

        [DataMember(IsRequired = true)]
        public List<ReportExtendedGenericIdInformation> YardList { get; set; }

        [DataMember(IsRequired = true)]
        public List<CurrencyConversionListInformation> CurrencyConversion { get; set; }

        [DataMember(IsRequired = true)]
        public int RecordCount { get; set; }
    }
}
