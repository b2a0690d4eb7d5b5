/*
 * Request message holding one required Guid, SettingsId, on top of BaseRequest; the constructor
 * starts it at Guid.Empty.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetCheckAccountPrinterSettingRequest : BaseRequest
    {
        public GetCheckAccountPrinterSettingRequest() :
            base()
        {
            SettingsId = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid SettingsId { get; set; }
    }
}
