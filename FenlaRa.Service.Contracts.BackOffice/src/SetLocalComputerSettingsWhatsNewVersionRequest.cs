/*
 * Request message holding a required Guid, Id, and a Version string; the constructor sets them to
 * Guid.Empty and String.Empty, so Version starts non-null on a request built in code.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SetLocalComputerSettingsWhatsNewVersionRequest : BaseRequest
    {
        public SetLocalComputerSettingsWhatsNewVersionRequest() :
            base()
        {
            this.Id = Guid.Empty;
            this.Version = String.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public String Version { get; set; }
    }
}
