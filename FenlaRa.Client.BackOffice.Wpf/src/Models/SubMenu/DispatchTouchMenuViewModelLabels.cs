/*
 * Supplies the caption strings for the dispatch touch menu: each read-only property looks up one
 * text option through Helper.GetTextOptionsText by its TextBindingName key and returns it, some
 * with a trailing colon. No state is held, so every read repeats the lookup and reflects whatever
 * the text options return at that moment. The class has no setters and raises no change
 * notifications, so a caller that needs fresh text must read the property again.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
    using Classes;
    using Service.Contracts.BackOffice;

    public class DispatchTouchMenuViewModelLabels
    {
        #region Text for buttons

        /// <summary>
        /// Wraps the looked-up text in the "{0}:" format to add a trailing colon, so a lookup
        /// result of "address" becomes "address:"; the Nocaps key is used here, as for
        /// ContactDisplay and PhoneDisplay.
        /// </summary>
        public string AddressDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelAddressNocaps)); }
        }

        /// <summary>
        /// Returns the lookup result unchanged; the extra parentheses around the call have no
        /// effect.
        /// </summary>
        public string AgreementDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelAgreement)); }
        }

        public string BeginDateDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelBeginDate)); }
        }

        public string CommodityDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelCommodity)); }
        }

        public string ContactDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelContactNocaps)); }
        }

        /// <summary>
        /// One of the labels given a trailing colon here; labels without string.Format, such as
        /// CommodityDisplay, return the text exactly as looked up.
        /// </summary>
        public string ContainersDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelContainers)); }
        }

        public string CustomerDetailsDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelCustomerDetails)); }
        }

        public string DatePlacedDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelDatePlaced)); }
        }

        public string DescriptionDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelDescription)); }
        }

        public string EndDateDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelEndDate)); }
        }

        /// <summary>
        /// The seven weekday labels, MondayDisplay through SundayDisplay, sit in alphabetical order
        /// through the class; each maps to its own key and carries no colon.
        /// </summary>
        public string FridayDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelFriday)); }
        }

        public string LastLocationServicedDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelLastLocationServiced)); }
        }

        public string LastServiceDateDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelLastServiceDate)); }
        }

        public string LastServiceDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelLastService)); }
        }

        public string LocationDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelLocation)); }
        }

        public string LocationsDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelLocations)); }
        }

        public string MondayDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelMonday)); }
        }

        public string NextServiceScheduledDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelNextServiceScheduled)); }
        }

        public string NumberDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelNumber)); }
        }

        public string PhoneDisplay
        {
            get { return string.Format("{0}:", Helper.GetTextOptionsText(TextBindingName.Click1LabelPhoneNocaps)); }
        }

        public string PickupDateDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelPickupDate)); }
        }

        public string SaturdayDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelSaturday)); }
        }

        /// <summary>
        /// The key name differs from the property name here: it carries a Dispatch segment,
        /// Click1LabelDispatchScheduledDate, as do the keys behind TaskDisplay, ViewTitle and
        /// WorkOrderDateDisplay.
        /// </summary>
        public string ScheduledDateDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelDispatchScheduledDate)); }
        }

        public string StatusDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelStatus)); }
        }

        public string SundayDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelSunday)); }
        }

        public string TaskDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelDispatchTask)); }
        }

        public string ThursdayDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelThursday)); }
        }

        public string TuesdayDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelTuesday)); }
        }

        public string TypeDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelType)); }
        }

        /// <summary>
        /// Caption for the view itself rather than a field label; it is read through
        /// Click1LabelDispatchListViewTitle and returned without a colon.
        /// </summary>
        public string ViewTitle
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelDispatchListViewTitle)); }
        }

        public string WednesdayDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelWednesday)); }
        }

        /// <summary>
        /// Last label in the region; a new label added here follows the same pattern of one
        /// Helper.GetTextOptionsText call per getter, with or without the colon format.
        /// </summary>
        public string WorkOrderDateDisplay
        {
            get { return (Helper.GetTextOptionsText(TextBindingName.Click1LabelDispatchWorkOrderDate)); }
        }

        #endregion
    }
}
