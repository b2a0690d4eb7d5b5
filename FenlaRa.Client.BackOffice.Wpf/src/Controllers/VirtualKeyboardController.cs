/*
 * Opens the on-screen input views: text and numeric keyboards, scale readings, item deductions,
 * price overrides and a scale debugger. Every action builds a new view model from its arguments
 * and passes it to View or ViewModal. Some pass an explicit view name so that one view serves
 * several actions, and some pass a ViewLevel. The many Scale overloads differ only in which
 * ScaleViewModel constructor they call.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System.Collections.ObjectModel;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models;
    using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
    using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
    using FenlaRa.Service.Contracts.BackOffice;

    /// <summary>
    /// The virtual keyboard view controller.
    /// </summary>
    public class VirtualKeyboardController : Controller
    {
        /// <summary>
        /// Shown without a description at ViewLevel.Level4. The overload below takes a description
        /// and uses Level1 instead.
        /// </summary>
        public ActionResult Keyboard()
        {
            return this.View(new VirtualKeyboardViewModel(null), ViewLevel.Level4);
        }

        public ActionResult Keyboard(string description)
        {
            return this.View(new VirtualKeyboardViewModel(description), ViewLevel.Level1);
        }

        /// <summary>
        /// Uses the same view model and level as Keyboard(); only the view differs, since it
        /// follows the action name.
        /// </summary>
        public ActionResult Numeric()
        {
            return this.View(new VirtualKeyboardViewModel(null), ViewLevel.Level4);
        }

        public ActionResult Scale(ScaleStyle scaleStyle)
        {
            // A new ScaleOptionDataViewModel is passed as the scale option, and the remaining
            // arguments are null or 0.
            return
                this.ViewModal(
                    new ScaleViewModel(
                        scaleStyle, 
                        new ScaleOptionDataViewModel(), 
                        null, 
                        null, 
                        0, 
                        null));
        }

        public ActionResult TicketItemDeduction(LineItemDataViewModel ticketItem, System.Collections.Generic.List<LineItemDeductionDataViewModel> itemDeductions)
        {
            return ViewModal("TicketItemDeductionScale", new TicketItemDeductionScaleViewModel(ticketItem, itemDeductions));
        }

        /// <summary>
        /// Reuses the Scale view, but opens it as a normal view at ViewLevel.Level1 instead of as a
        /// modal dialog.
        /// </summary>
        public ActionResult SelectTicketNumberScale(ScaleStyle scaleStyle)
        {
            return
                this.View(
                    "Scale",
                    new ScaleViewModel(
                        scaleStyle, 
                        new ScaleOptionDataViewModel(),null, null,0),
                    ViewLevel.Level1);
        }

        public ActionResult Scale(ScaleStyle scaleStyle, JpeggerCaptureDataModel ticketData)
        {
            return
                this.ViewModal(
                    new ScaleViewModel(
                        scaleStyle, 
                        new ScaleOptionDataViewModel(), 
                        ticketData));
        }

        /// <summary>
        /// Like the overload above, but keeps the scale option chosen earlier instead of creating a
        /// new one.
        /// </summary>
        public ActionResult Scale(ScaleStyle scaleStyle, ScaleOptionDataViewModel lastScaleSelected, JpeggerCaptureDataModel ticketData)
        {
            return
                this.ViewModal(
                    new ScaleViewModel(
                        scaleStyle, 
                        lastScaleSelected, 
                        ticketData));
        }

        public ActionResult PriceOverride(PriceLookupDataViewModel priceLookupDataViewModel)
        {
            return this.ViewModal(new PriceOverrideViewModel(priceLookupDataViewModel));
        }

        /// <summary>
        /// Differs from PriceOverride only by the extra true argument, and it reuses the
        /// PriceOverride view.
        /// </summary>
        public ActionResult PriceOverrideInventory(PriceLookupDataViewModel priceLookupDataViewModel)
        {
            return this.ViewModal("PriceOverride", new PriceOverrideViewModel(priceLookupDataViewModel, true));
        }

         public ActionResult ScaleDebugger(ObservableCollection<DebugDataViewModel> debugArray)
        {
            // Shows the collected debug entries in the TestScaleView.
            return this.ViewModal("TestScaleView", new ScaleViewModel(debugArray));
        }

        public ActionResult Scale(ScaleParameters scaleParameters)
        {
            return this.ViewModal(new ScaleViewModel(scaleParameters));
        }
         
        /// <summary>
        /// Uses the same view model as Scale(ScaleParameters), shown in the TruckWeight view.
        /// </summary>
        public ActionResult TruckWeight(ScaleParameters scaleParameters)
        {
            return this.ViewModal("TruckWeight", new ScaleViewModel(scaleParameters));
        }
    }
}
