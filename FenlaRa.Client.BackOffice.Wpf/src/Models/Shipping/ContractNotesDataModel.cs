/*
 * Represents one contract note row that can delete itself. It keeps the owning
 * ContractHeadDataModel, and when its RemoveNoteRowCommand runs, it removes itself from that
 * parent's ContractNotes collection.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ContractNotesDataModel : ViewModel
    {
        private readonly ContractHeadDataModel _parent;

        /// <summary>
        /// The parent must be non-null for the remove command to work, because RemoveNoteRow
        /// dereferences it without a check.
        /// </summary>
        public ContractNotesDataModel(ContractHeadDataModel parent)
        {
            _parent = parent;
            Id = Guid.NewGuid();
            ContractHeadId = Guid.Empty;
            Name = string.Empty;
            Memo = string.Empty;
            IsPrinted = false;

            RemoveNoteRowCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.BackOfficeContractNotesDelete), execute: (a, o) => RemoveNoteRow());
        }

        /// <summary>
        /// These are plain auto-properties, so unlike the item model, their setters raise no change
        /// notification.
        /// </summary>
        public Guid ContractHeadId { get; set; }

        public Guid Id { get; set; }

        public bool IsPrinted { get; set; }

        public string Memo { get; set; }

        public string Name { get; set; }

        public ViewAction RemoveNoteRowCommand { get; set; }

        private void RemoveNoteRow()
        {
            _parent.ContractNotes.Remove(this);
        }
    }
}
