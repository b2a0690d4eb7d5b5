/*
 * Carries a customer's check payee, name and mailing address, with the customer number and an Id,
 * as a DataContractSerializer contract. Every member is required, so an incoming message that
 * lacks any of these elements fails to deserialize.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class CustomerCheckInformation
    {
        /// <summary>
        /// Sets every string to empty text and Id to Guid.Empty, so an instance built in code holds
        /// no nulls. DataContractSerializer does not call this constructor, so deserialized
        /// instances take every value from the message.
        /// </summary>
        public CustomerCheckInformation()
        {
            Id= Guid.Empty;
            CustomerNumber= string.Empty;
            CheckPayTo= string.Empty;
            CheckName= string.Empty;
            CheckAddress1= string.Empty;
            CheckAddress2= string.Empty;
            CheckCity= string.Empty;
            CheckState= string.Empty;
            CheckZip= string.Empty;      
        }

        [DataMember(IsRequired= true)]
        public string CheckAddress1 { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckAddress2 { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckCity { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckName { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckPayTo { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckState { get; set; }
        [DataMember(IsRequired = true)]
        public string CheckZip { get; set; }
        [DataMember(IsRequired = true)]
        public string CustomerNumber { get; set; }
        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }
    }
}
