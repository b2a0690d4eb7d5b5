/*
 * Response message returning a list of LocalComputerSettingsTicketFieldsInformation in Fields,
 * which the constructor creates empty so having no fields means a zero-length list rather than
 * null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class GetTicketViewFieldListResponse : BaseResponse
    {
        public GetTicketViewFieldListResponse() : 
            base()
        {
            Fields = new List<LocalComputerSettingsTicketFieldsInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<LocalComputerSettingsTicketFieldsInformation> Fields { get; set; }
    }
}
