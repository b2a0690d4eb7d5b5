/*
 * Supplies display text for an edit-freight-rate view. Each read-only property passes its own
 * TextBindingName member to Helper.GetTextOptionsText and returns the resulting string. Nothing is
 * stored, so every read repeats the lookup, and the class raises no change notification.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;



namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    /// <summary>
    /// Adding a label takes a new TextBindingName member plus a property that passes it, because
    /// the lookup uses the enum value, not the property name.
    /// </summary>
    public class EditFreightRateLabels
    {
        // Label Bindings   
        public string BeginDate { get { return Helper.GetTextOptionsText(TextBindingName.BeginDate); } }
        public string Carrier { get { return Helper.GetTextOptionsText(TextBindingName.Carrier); } }
        public string Commodity { get { return Helper.GetTextOptionsText(TextBindingName.Commodity); } }
        public string Customers { get { return Helper.GetTextOptionsText(TextBindingName.Customers); } }
        public string Description { get { return Helper.GetTextOptionsText(TextBindingName.Description); } }
        public string EditCarrierCaption { get { return Helper.GetTextOptionsText(TextBindingName.EditCarrierCaption); } }
        public string EditCustomers { get { return Helper.GetTextOptionsText(TextBindingName.EditCustomers); } }
        public string EditYards { get { return Helper.GetTextOptionsText(TextBindingName.EditYards); } }
        public string EndDate { get { return Helper.GetTextOptionsText(TextBindingName.EndDate); } }
        public string Rate { get { return Helper.GetTextOptionsText(TextBindingName.Rate); } }
        public string Yards { get { return Helper.GetTextOptionsText(TextBindingName.Yards); } }
        /// <summary>
        /// Property names match their enum members only by convention, so a mismatched pair still
        /// compiles.
        /// </summary>
        public string Status { get { return Helper.GetTextOptionsText(TextBindingName.Status); } }
    }
}
