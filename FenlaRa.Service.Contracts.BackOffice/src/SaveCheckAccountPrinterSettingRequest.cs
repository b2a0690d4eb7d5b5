/*
 * Request message pairing a SettingsId Guid with a list of CheckAccountPrinterSettingInformation;
 * the constructor starts them at Guid.Empty and an empty list, so a request sent without filling
 * them carries no printer entries rather than a null list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SaveCheckAccountPrinterSettingRequest : BaseRequest
    {
        public SaveCheckAccountPrinterSettingRequest() : 
            base()
        {
            SettingsId = Guid.Empty;
            AccountPrinters = new List<CheckAccountPrinterSettingInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<CheckAccountPrinterSettingInformation> AccountPrinters { get; set; }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
