/*
 * Carries a void type as an int code and its display name under its own Guid;
 * VoidReasonInformation extends it and VoidedItemsReportInformation holds a list of it.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class BasicVoidReasonInformation
    {
        /// <summary>
        /// DataContractSerializer does not run this constructor when deserializing, so the fresh Id
        /// and the defaults only apply to instances created in code.
        /// </summary>
        public BasicVoidReasonInformation()
        {
            Id = Guid.NewGuid();
            VoidType = 0;
            VoidTypeName = string.Empty;
        }

        [DataMember(IsRequired = true)]
        public Guid Id { get; set; }

        [DataMember(IsRequired = true)]
        public int VoidType { get; set; }

        [DataMember(IsRequired = true)]
        public string VoidTypeName { get; set; }
    }
}
