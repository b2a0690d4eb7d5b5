/*
 * Extends BasicVoidReasonInformation with a ReferenceId Guid, a description, an entry time and two
 * optional Guids, UserListValueId and AssociatedVoidReasonId, that stay null until set.
 */
using System;
using System.Runtime.Serialization;

namespace FenlaRa.Service.Contracts.BackOffice
{
    public class VoidReasonInformation : BasicVoidReasonInformation
    {
        public VoidReasonInformation()
        {
            // The base constructor runs before this one, so each instance already has a fresh Id
            // and an empty void type.
            ReferenceId = Guid.Empty;
            UserListValueId = null;
            Description = string.Empty;
            // EntryDate is stamped from DateHelper.Now() at construction, so an unfilled instance
            // shows when it was built.
            EntryDate = DateHelper.Now();
            AssociatedVoidReasonId = null;
        }

        [DataMember(IsRequired = true)]
        public Guid ReferenceId { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? UserListValueId { get; set; }

        [DataMember(IsRequired = true)]
        public string Description { get; set; }

        [DataMember(IsRequired = true)]
        public DateTime EntryDate { get; set; }

        [DataMember(IsRequired = true)]
        public Guid? AssociatedVoidReasonId { get; set; }

    }
}
