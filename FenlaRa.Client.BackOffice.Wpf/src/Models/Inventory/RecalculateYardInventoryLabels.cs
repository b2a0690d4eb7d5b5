/*
 * Supplies the display texts for the yard inventory recalculation screen. Each property calls
 * Helper.GetTextOptionsText with its own TextBindingName key on every read. Nothing is cached, so
 * a binding always shows whatever the text options return at the moment it reads.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class RecalculateYardInventoryLabels
    {
        /// <summary>
        /// The view model's Cancel action uses this text for its caption. The other labels are read
        /// by the view.
        /// </summary>
        public string CancelLabel => Helper.GetTextOptionsText(TextBindingName.Cancel);

        public string CloseLabel => Helper.GetTextOptionsText(TextBindingName.Close);

        public string CurrentlyProcessingInventoryLabel => Helper.GetTextOptionsText(TextBindingName.CurrentlyProcessingInventory);

        public string EstimatedTimeRemainingLabel => Helper.GetTextOptionsText(TextBindingName.EstimatedTimeRemaining);

        public string FailedToProcessInventoryLabel => Helper.GetTextOptionsText(TextBindingName.FailedToProcessInventory);

        public string FailureDueToMemoryConstraintLabel => Helper.GetTextOptionsText(TextBindingName.FailureDueToMemoryConstraint);

        public string RecalculatingInventoryLabel => Helper.GetTextOptionsText(TextBindingName.RecalculatingInventory);

        public string RemainingItemsLabel => Helper.GetTextOptionsText(TextBindingName.RemainingItems);

        public string YardInventoryRecalculationLabel => Helper.GetTextOptionsText(TextBindingName.YardInventoryRecalculation);
    }
}
