/*
 * Carries a current and an update System.Version. Both start as new Version() values, which is
 * 0.0, so neither is null after construction and the caller sets the real numbers.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class UpdateSdVersionRequest : BaseRequest
    {
        public UpdateSdVersionRequest()
        {
            CurrentVersion = new Version();
            UpdateVersion = new Version();
        }   

        [DataMember(IsRequired = true)]
        public Version CurrentVersion { get; set; }

        [DataMember(IsRequired = true)]
        public Version UpdateVersion { get; set; }
    }
}
