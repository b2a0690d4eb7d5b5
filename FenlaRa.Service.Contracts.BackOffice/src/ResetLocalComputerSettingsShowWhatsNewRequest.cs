/*
 * Request message holding a required Guid, Id, and a ResetAll flag; the constructor sets them to
 * Guid.Empty and false, so a caller has to set ResetAll to true explicitly.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class ResetLocalComputerSettingsShowWhatsNewRequest : BaseRequest
    {
        public ResetLocalComputerSettingsShowWhatsNewRequest() :
            base()
        {
            this.Id = Guid.Empty;
            this.ResetAll = false;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean ResetAll { get; set; }
    }
}
