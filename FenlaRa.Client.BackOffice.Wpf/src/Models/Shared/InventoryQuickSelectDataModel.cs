/*
 * Lightweight inventory item for quick-selection lists that shows PrintDescription as the main
 * text and Code as the secondary text, with its strings initialized to empty and its ids to
 * Guid.Empty.
 */
using System;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class InventoryQuickSelectDataModel : StandardViewModel
    {
        public InventoryQuickSelectDataModel()
        {
            Id = Guid.Empty;
            YardId = Guid.Empty;
            Yard = string.Empty;
            PrintDescription = string.Empty;
            Code = string.Empty;
        }

        public Guid Id { get; set; }
        public Guid YardId { get; set; }
        public string PrintDescription { get; set; }
        public string Yard { get; set; }
        public string Code { get; set; }

        /// <summary>
        /// Unlike the list model, the main text here is PrintDescription, and Code is shown without
        /// a label.
        /// </summary>
        public override string Text1
        {
            get { return PrintDescription; }
        }

        public override string Text2
        {
            get { return Code; }
        }
    }
}
