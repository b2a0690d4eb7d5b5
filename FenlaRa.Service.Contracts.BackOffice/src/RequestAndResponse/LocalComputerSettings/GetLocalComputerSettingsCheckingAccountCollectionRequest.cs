/*
 * Request for the checking account entries of one setting, named by SettingId, which defaults to
 * Guid.Empty.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.LocalComputerSettings
{
    public class GetLocalComputerSettingsCheckingAccountCollectionRequest : BaseRequest
    {
        #region Properties 
        [DataMember]
        public Guid SettingId { get; set; }  
        #endregion
    }
}
