/*
 * Supplies display captions for the screen that edits a received transfer item, one read-only
 * string per field. Each getter looks its text up through Helper.GetTextOptionsText on every read,
 * using a TextBindingName key. Several captions use a key different from their property name: Cost
 * reads UnitCost, Inventory reads PackedInventory, and NetWeight reads Weight. PrintDescription
 * and Description share the Description key, so both always show the same text.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class EditTransferRecievedItemLabels
    {
        public string Code
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Code); }
        }

        public string Cost
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UnitCost); }
        }

        public string Description
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }

        public string GrossWeight
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GrossWeight); }
        }

        public string Inventory
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PackedInventory); }
        }

        public string NetWeight
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Weight); }
        }
        
        public string PackType
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PackType); }
        }
        
        public string TakeWeight
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TakeWeight); }
        }

        public string TareWeight
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TareWeight); }
        }

        public string UnitOfMeasure
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UnitOfMeasure); }
        }

        public string InventoryLookup
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InventoryLookup); }
        }
        public string PrintDescription
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }
    }
}
