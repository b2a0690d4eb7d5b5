using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    /// <summary>
    /// List row for one pack; the Number1 and Text1 to Text5 overrides choose which pack fields
    /// fill each line of the row.
    /// </summary>
    public class PackListDataViewModel : StandardViewModel
    {
        public PackListDataViewModel()
        {
            // Every field starts at an empty or zero value so the row text builders never meet a
            // null string; Location is the only one left unset.
            Id = Guid.Empty;
            CustomerId = null;
            TagNumber = 0;
            PrintDescription=string.Empty;
            InventoryCode=string.Empty;
            DateCreated = DateTime.Now;
            DateClosed = null;
            VoidDate = null;
            GrossWeight = 0;
            TareWeight = 0;
            NetWeight = 0;
            Quantity = 0;
            UnitOfMeasure=string.Empty;
            PackStatus = PackStatus.Active;
            InternalPackNumber = string.Empty;
        }

        public PackStatus PackStatus { get; set; }
        public Guid Id { get; set; }
        public Guid? CustomerId { get; set; }
        public long TagNumber { get; set; }
        public string InternalPackNumber { get; set; }

        /// <summary>
        /// Tag Number as a string property for sorting
        /// </summary>
        public string TagNumberString
        {
            // Sorting on this string is textual, so "100" sorts before "20".
            get { return TagNumber.ToString(); }
        }

        /// <summary>
        /// First line label
        /// </summary>
        /// <value>Usually returns something that both identifies the record and provides primary text for the line item</value>
        public override string Number1
        {
            // Shows the internal pack number, not TagNumber, even though the label reads as a tag.
            get { return "Tag # " + InternalPackNumber; }
        }

        /// <summary>
        /// Usually used to display another piece of information about this record
        /// </summary>
        /// <value>The text5.</value>
        public override string Text5
        {
            get { return Location; }
        }

        /// <summary>
        /// Usually used to display another piece of information about this record
        /// </summary>
        /// <value>The text4.</value>
        public override string Text4
        {
            // Quantity is appended only when above zero, so a pack of 80 with no count reads "80
            // LB"; with quantity 3 it reads "80 LB--Quantity: 3". First throws if the text list
            // has no Quantity entry.
            get { return NetWeight + " " + UnitOfMeasure + (Quantity > 0 ? "--" + TextOptions.TextList.First(t=>(int)t.BindingCodeEnum == (int)TextBindingName.Quantity).Text + ": " + Quantity : ""); }
        }
        /// <summary>
        /// Used to return a categorization of this specific record
        /// </summary>
        /// <value>The text3.</value>
        public override string Text3
        {
            get; set;
        }

        /// <summary>
        /// Used to return a secondary text display of the record (like a description)
        /// </summary>
        /// <value>See description</value>
        public override string Text2
        {
            get { return InventoryCode; }
        }

        /// <summary>
        /// Used to return a secondary text display of the record (like a description)
        /// </summary>
        /// <value>See description</value>
        public override string Text1
        {
            get { return PrintDescription; }
        }

        public string PrintDescription { get; set; }

        public DateTime DateCreated { get; set; }

        public string InventoryCode { get; set; }

        public DateTime? DateClosed { get; set; }

        public DateTime? VoidDate { get; set; }

        public decimal NetWeight { get; set; }

        public string UnitOfMeasure { get; set; }

        public string Location { get; set; }

        public decimal GrossWeight { get; set; }

        public decimal TareWeight { get; set; }

        public decimal Quantity { get; set; }
    }
}
