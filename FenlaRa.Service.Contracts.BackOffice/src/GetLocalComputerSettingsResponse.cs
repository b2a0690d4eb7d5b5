/*
 * Response message bundling four results: a settings profile, a settings object, a list of
 * assigned workstation strings and a list of account printer settings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetLocalComputerSettingsResponse : BaseResponse
    {
        public GetLocalComputerSettingsResponse() :
            base()
        {
            // Every member gets a fresh non-null value here, two empty objects and two empty
            // lists, so code filling in a response can set fields or add entries without creating
            // them first.
            LocalComputerSettingsProfile = new LocalComputerSettingsProfileInformation();
            LocalComputerSettings = new LocalComputerSettingsInformation();
            AssignedWorkstations = new List<String>();
            AccountPrinters = new List<CheckAccountPrinterSettingInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CheckAccountPrinterSettingInformation> AccountPrinters { get; set; }

        [DataMember(IsRequired = true)]
        public List<String> AssignedWorkstations { get; set; }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsInformation LocalComputerSettings { get; set; }

        [DataMember(IsRequired = true)]
        public LocalComputerSettingsProfileInformation LocalComputerSettingsProfile { get; set; }
    }
}
