/*
 * Response message bundling one LocalComputerSettingsInformation object with four lists: attached
 * scales, print form settings, account printer settings and bills of lading.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLocalComputerSettingsWithScaleDataResponse : BaseResponse
    {
        public GetLocalComputerSettingsWithScaleDataResponse() :
            base()
        {
            // The constructor gives all five members non-null starting values, one empty object
            // and four empty lists, so a response built in code can be filled by adding entries,
            // and any list left untouched is sent as zero-length instead of null.
            LocalComputerSettings = new LocalComputerSettingsInformation();
            Scales = new List<AttachedScaleInformation>();
            PrintFormSettings = new List<FormSettingsInformation>();
            AccountPrinters = new List<CheckAccountPrinterSettingInformation>();
            BillOfLadingList = new List<LocalComputerSettingsBillOfLadingInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CheckAccountPrinterSettingInformation> AccountPrinters { get; set; }

        [DataMember(IsRequired = true)]
        public List<LocalComputerSettingsBillOfLadingInformation> BillOfLadingList { get; set; }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsInformation LocalComputerSettings { get; set; }

        [DataMember(IsRequired = true)]
        public List<FormSettingsInformation> PrintFormSettings { get; set; }

        [DataMember(IsRequired = true)]
        public List<AttachedScaleInformation> Scales { get; set; }
    }
}
