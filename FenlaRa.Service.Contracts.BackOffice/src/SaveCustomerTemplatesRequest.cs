/*
 * Request contract that sends a list of CustomerTemplateInformation from the Information
 * namespace.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveCustomerTemplatesRequest : BaseRequest
    {
        public SaveCustomerTemplatesRequest()
        {
            // The list starts empty, and nothing here rejects a request that sends no templates.
            Templates = new List<Information.CustomerTemplateInformation>();
        }

        [DataMember(IsRequired = true)]
        public List<Information.CustomerTemplateInformation> Templates { get; set; }
    }
}
