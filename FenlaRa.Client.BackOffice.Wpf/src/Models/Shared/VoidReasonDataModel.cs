/*
 * Carries one chosen void reason: which record is voided, which list entry was picked, its text
 * and the kind of void.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class VoidReasonDataModel
    {
        #region Constructors
        public VoidReasonDataModel()
        {
            // Each new instance gets its own random Id, while ReferenceId stays empty until the
            // caller sets it.
            Id = Guid.NewGuid();
            ReferenceId = Guid.Empty;
            UserListValueId = null;
            Description = string.Empty;
            EntryDate = DateTime.Now;
            VoidType = VoidType.Unknown;
        }
        #endregion

        #region Simple Properties

        public Guid Id { get; set; }
        public Guid ReferenceId { get; set; }
        public Guid? UserListValueId { get; set; }
        public string Description { get; set; }
        public DateTime EntryDate { get; set; }
        public VoidType VoidType { get; set; }
        #endregion
    }
}
