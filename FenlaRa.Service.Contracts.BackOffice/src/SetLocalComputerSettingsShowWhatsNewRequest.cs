/*
 * Request message holding a required Guid, Id, and a ShowWhatsNew flag; unlike every other flag in
 * these messages, the constructor sets it to true, so a caller must set false explicitly.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class SetLocalComputerSettingsShowWhatsNewRequest : BaseRequest
    {
        public SetLocalComputerSettingsShowWhatsNewRequest() :
            base()
        {
            this.Id = Guid.Empty;
            this.ShowWhatsNew = true;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public Boolean ShowWhatsNew { get; set; }
    }
}
