/*
 * Request contract carrying one EmailInformation and a ForDispatch flag, both required.
 */
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class AddEmailInformationRequest : BaseRequest
    {
        /// <summary>
        /// Only objects built in code get this empty EmailInformation; the data contract serializer
        /// runs no constructor when reading a message.
        /// </summary>
        public AddEmailInformationRequest()
        {
            EmailInformation = new Information.EmailInformation();
        }

        [DataMember(IsRequired = true)]
        public Information.EmailInformation EmailInformation { get; set; }

        [DataMember(IsRequired = true)]
        public bool ForDispatch { get; set; }
    }
}
