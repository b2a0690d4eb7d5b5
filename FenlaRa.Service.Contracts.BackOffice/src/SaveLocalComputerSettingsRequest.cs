/*
 * Request message bundling a LocalComputerSettingsProfileInformation, a
 * LocalComputerSettingsInformation, a LocalComputerSettingAssignmentInformation, an
 * IsWorkstationProfile flag and two lists, one of account printer settings and one of form
 * settings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveLocalComputerSettingsRequest : BaseRequest
    {
        public SaveLocalComputerSettingsRequest() :
            base()
        {
            // The constructor gives every member a starting value, three fresh objects, two empty
            // lists and false for the flag, so a caller can fill nested fields and add list
            // entries without creating them first, and IsWorkstationProfile stays false unless
            // set.
            AccountPrinters = new List<CheckAccountPrinterSettingInformation>();
            IsWorkstationProfile = false;
            WorkstationAssignment = new LocalComputerSettingAssignmentInformation();
            LocalComputerSettingsProfile = new LocalComputerSettingsProfileInformation();
            LocalComputerSettings = new LocalComputerSettingsInformation();
            FormSettings = new List<FormSettingsInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CheckAccountPrinterSettingInformation> AccountPrinters { get; set; }

        [DataMember(IsRequired = true)]
        public List<FormSettingsInformation> FormSettings { get; set; }

        [DataMember(IsRequired = true)]
        public bool IsWorkstationProfile { get; set; }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsInformation LocalComputerSettings { get; set; }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsProfileInformation LocalComputerSettingsProfile { get; set; }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingAssignmentInformation WorkstationAssignment { get; set; }
    }
}
