/*
 * Supplies the display text for the labels and the title of the commodity edit screen as read-only
 * string properties that XAML can bind to. Each getter passes one TextBindingName key to
 * Helper.GetTextOptionsText and returns its result. No text is stored in the object, so every read
 * runs the lookup again. No property has a setter, and none raises a change notification itself,
 * so text that changes after a binding has read it appears only when the binding reads again.
 * Several properties share a key, and some property names differ from the key they pass.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Commodity
{
    /// <summary>
    /// Viewmodel Class holding all bindable items that the Commodity Edit page XAML might be using
    /// </summary>
    public class CommodityEditLabels : ViewModelLite
    {
        #region Members
        /// <summary>
        /// Each property below follows this pattern: the getter holds no cache, so the lookup runs
        /// every time WPF reads the binding. XAML binds by property name, which is a string in
        /// markup, so renaming a property breaks the bindings that refer to it without a compile
        /// error. To add a label, add a getter that passes its TextBindingName key.
        /// </summary>
        public string ActiveLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Active); }
        }
        public string AddLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Add); }
        }
        public string AutomaticallyAddToTicketLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AutomaticallyAddToTicket); }
        }
        public string BackgroundColorLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.BackgroundColor); }
        }
        public string CodeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Code); }
        }
        /// <summary>
        /// The name says commodity group, but the key is the plain Group entry, so this label shows
        /// whatever text is configured for Group.
        /// </summary>
        public string CommodityGroupLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Group); }
        }
        public string CommodityLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Commodity); }
        }
        public string ConditionalFormPrintLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ConditionalFormPrint); }
        }
        public string WeightLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CostPerUnit); }
        }
        public string CostLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Cost); }
        }
        public string DefaultValueLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.DefaultValue); }
        }
        public string GeneralLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.General); }
        }
        public string GovernmentExemptLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GovernmentExempt); }
        }
        public string GovernmentMetalFormLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GovernmentMetalForm); }
        }
        public string GovernmentMetalLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GovernmentMetal); }
        }
        public string GovernmentReportingLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GovernmentReporting); }
        }
        public string GovernmentValueLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.GovernmentValue); }
        }
        public string InactiveLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Inactive); }
        }
        public string InventoryItemLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InventoryItem); }
        }
        public string InventoryUpdatingLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InventoryUpdating); }
        }
        public string IsAdvanceCommodityLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsAdvanceCommodity); }
        }
        public string IsFreightLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsFreight); }
        }
        public string IsTaxableLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.IsTaxable); }
        }
        public string LoyaltyLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Loyalty); }
        }
        /// <summary>
        /// The property is named MaxPrice but passes the PriceMax key, so searches for the key and
        /// for the property name will not match each other.
        /// </summary>
        public string MaxPriceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PriceMax); }
        }
        public string MenuButtonLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.MenuButton); }
        }
        public string ParentCommodityItemLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ParentCommodityItem); }
        }
        /// <summary>
        /// ParentCommodityLabel and ParentCommodityNameLabel both pass ParentCommodity, so the two
        /// always show identical text. To make them differ, give one of them another key.
        /// </summary>
        public string ParentCommodityLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ParentCommodity); }
        }
        public string ParentCommodityNameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ParentCommodity); }
        }
        /// <summary>
        /// Uses the same Price key as PriceLabel, so the parent commodity price label and the plain
        /// price label always read the same.
        /// </summary>
        public string ParentCommodityPriceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Price); }
        }
        public string PercentageLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PercentageBased); }
        }
        public string PriceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Price); }
        }
        public string PriceListLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PriceList); }
        }
        public string PrintDescriptionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.PrintDescription); }
        }
        public string QuantityLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Quantity); }
        }
        public string RequiresVinEntryLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RequiresVINEntry); }
        }
        public string RewardLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Reward); }
        }
        public string RewardLevelLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RewardLevel); }
        }
        public string RewardPointsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RewardPoints); }
        }
        public string RewardUnitsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RewardUnits); }
        }
        public string ScalePriceLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ScalePrice); }
        }
        public string SellAsLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SellAs); }
        }
        public string ShrinkPercentLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ShrinkPercent); }
        }
        public string SmallestQuantityPurchasedLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.SmallestQuantityPurchased); }
        }
        public string StandardWeightUnitLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.StandardWeightUnit); }
        }
        public string TextColorLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TextColor); }
        }
        public string TextLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Text); }
        }
        public string TextSizeLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TextSize); }
        }
        public string TierLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Tier); }
        }
        public string TierPricingLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TierPricing); }
        }
        /// <summary>
        /// The screen title uses the same lookup as the labels, keyed by CommodityEdit. This makes
        /// it the one property here that is not a field label.
        /// </summary>
        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CommodityEdit); }
        }

        /// <summary>
        /// Because it is read through the same helper, the WIP cost text follows whatever the
        /// WIPCost key returns, with no text of its own.
        /// </summary>
        public string WIPCostLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.WIPCost); }
        }
        public string YardLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Yard); }
        }
        public string AmountLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Amount); }
        }
        public string DescriptionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }
        /// <summary>
        /// The name says begin date but the key is StartDate. EndDateLabel below pairs with it
        /// through the EndDate key.
        /// </summary>
        public string BeginDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.StartDate); }
        }
        public string EndDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.EndDate); }
        }
        public string OperatorLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Operator); }
        }
        /// <summary>
        /// This is the only getter that changes the looked-up text: it appends a space and a
        /// question mark. If ExpirationInformation returned Expires, the label would read "Expires
        /// ?". If the lookup returned null, C# string concatenation treats it as empty, and the
        /// label reads just " ?".
        /// </summary>
        public string NoExpirationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ExpirationInformation) + " ?"; }
        }
        public string UnitOfMeasureLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UnitOfMeasure); }
        }
        public string CalculatedLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Calculated); }
        }
        public string NameLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Name); }
        }
        public string ImageLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Image); }
        }
        /// <summary>
        /// The key name puts Required after the noun, while the property puts Require first. Search
        /// by the key when tracing where this text comes from.
        /// </summary>
        public string RequireImageVerificationLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ImageVerificationRequired); }
        }

        /// <summary>
        /// The last entry in the Members region. New labels placed inside the region keep every
        /// bindable text for this screen in one list, each read through the same lookup.
        /// </summary>
        public string NotesLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Notes); }
        }
        #endregion
    }
}
