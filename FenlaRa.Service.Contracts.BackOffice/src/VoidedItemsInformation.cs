/*
 * Row describing one voided item for the voided-items report: a reference Guid and number, who
 * voided it and when, the void reason text, the void type code and name, an items string and the
 * yard.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    [DataContract]
    public class VoidedItemsInformation
    {
        public VoidedItemsInformation()
        {
            // ReferenceId gets a fresh Guid per instance, unlike ReferenceId in
            // VoidReasonInformation, which starts as Guid.Empty.
            ReferenceId = Guid.NewGuid();
            Description = string.Empty;
            ReferenceNumber = string.Empty;
            // VoidedByUserId and VoidDate are nullable, but the constructor fills them with
            // Guid.Empty and DateHelper.Now(), so a new instance never has them null; only an
            // explicit null or incoming data can make them null.
            VoidedByUserId = Guid.Empty;
            VoidedByUser = string.Empty;
            VoidDate = DateHelper.Now();
            VoidReason = string.Empty;
            VoidType = 0;
            // VoidTypeName and YardName start as "", which is the same value as string.Empty.
            VoidTypeName = "";
            // Items is a single string rather than a collection, holding the item text as one
            // value.
            Items = string.Empty;
            YardName = "";
        }

        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? VoidedByUserId { get; set; }

        [DataMember(IsRequired = true)]
        public string VoidedByUser { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime? VoidDate { get; set; }

        [DataMember(IsRequired = true)]
        public string VoidReason { get; set; }

        [DataMember(IsRequired = true)]
        public int VoidType { get; set; }

        [DataMember(IsRequired = true)]
        public string VoidTypeName { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public string ReferenceNumber { get; set; }

        [DataMember(IsRequired = true)]
        public string Items { get; set; }

        /// <summary>
        /// YardId is not set in the constructor, so it keeps Guid.Empty until it is filled.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid YardId { get; set; }

        [DataMember(IsRequired = true)]
        public string YardName { get; set; }
    }
}
