/*
 * Request contract that pairs a Guid Id with raw image bytes.
 */
using System;
using System.Runtime.Serialization;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class SaveCustomerFingerprintImageRequest : BaseRequest
    {
        public SaveCustomerFingerprintImageRequest()
        {
            Id = Guid.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        /// <summary>
        /// The constructor does not set Image, so it stays null until assigned, unlike Id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] Image { get; set; }
    }
}
