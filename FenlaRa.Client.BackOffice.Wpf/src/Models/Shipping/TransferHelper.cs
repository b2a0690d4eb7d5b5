/*
 * Checks and fills in a transfer head before it is saved, and reports through the return value
 * whether the save may go ahead. PreSave first fills missing scale units on the head and on each
 * item, then runs the required-field checks, which warn the user and stop at the first failure.
 * For transfers with no shipment type, it copies the head's gross and tare weights onto the first
 * item. For completed export transfers, it converts the head's net weight and checks the items
 * against tolerance.
 */
using System;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class TransferHelper
    {
        /// <summary>
        /// Tests fields in a fixed order and shows exactly one warning, for the first problem
        /// found, before returning false. A missing creator is not an error: it is filled from the
        /// current user.
        /// </summary>
        private static bool CheckData(TransferSentHeadDataModel transfer)
        {
            if (transfer.CreatedByUserId == Guid.Empty)
                transfer.CreatedByUserId = FenlaRaPrincipal.CurrentUserId;
            if (transfer.YardId == Guid.Empty)
            {
                MessageBoxHelper.ShowWarning("The transfer yard is not set.", "Unset Data");
                return false;
            }

            if (transfer.ToYardId == Guid.Empty)
            {
                MessageBoxHelper.ShowWarning("The receiving yard is not set.", "Unset Data");
                return false;
            }

            if (transfer.UnitOfMeasureId == Guid.Empty)
            {
                MessageBoxHelper.ShowWarning("The unit of measure is not set.", "Unset Data");
                return false;
            }
            // Only reached when both yards are set, so two empty ids are reported as unset rather
            // than as the same yard.
            if (transfer.YardId == transfer.ToYardId)
            {
                MessageBoxHelper.ShowWarning("The transfer yard cannot be the same as the receiving yard.", "Yard Validation");
                return false;
            }
            return true;
        }

        public static bool PreSave(TransferSentHeadDataModel transfer)
        {
            // Runs before the checks so the export branch below always has a scale unit to convert
            // from.
            ApplyRequiredDefaults(transfer);
            if (!CheckData(transfer))
                return false;

            if (transfer.ShipmentType == ContractShipmentType.None)
            {
                // Only the first item is synced; any other items keep their own weights. Example:
                // head gross 1000 and tare 200 give that item a net weight of 800.
                var item = transfer.Items.FirstOrDefault();
                if (item != null)
                {
                    if (transfer.GrossWeight.Equals(item.GrossWeight) == false || transfer.TareWeight.Equals(item.TareWeight) == false)
                    {
                        item.GrossWeight = transfer.GrossWeight;
                        item.TareWeight = transfer.TareWeight;
                        item.NetWeight = item.GrossWeight - item.TareWeight;
                    }
                }
            }
            // Validate item tolerances for export inventory
            else if (transfer.ShipmentType == ContractShipmentType.Export && transfer.TransferStatus == TransferSentStatus.Completed)
            {
                // The net weight is converted from the scale unit into the transfer's unit, the
                // unit the tolerance check is given.
                var weight = UnitConverter.ConvertToUnit(transfer.NetWeight, UnitOfMeasureHelper.GetConversionWeightEnum(transfer.ScaleUnitOfMeasure), UnitOfMeasureHelper.GetConversionWeightEnum(transfer.UnitOfMeasure));

                var itemCheck = Helper.CheckTolerances(new InventoryToleranceDataModel { TransferItems = transfer.Items.ToList(), ShipmentNetWeight = weight, UnitOfMeasure = transfer.UnitOfMeasure });

                // Returns false here without showing a message of its own.
                if (itemCheck.Success == false)
                {
                    return false;
                }

                if (itemCheck.MeetsTolerance == false)
                {
                    // The template's <br> markers become line breaks and <value> becomes the
                    // shortfall plus the unit. First throws if no text entry has this binding
                    // code.
                    MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.OutOfToleranceReboxItemsMessage).Text
                        .Replace("<br>", System.Environment.NewLine)
                        .Replace("<value>", itemCheck.ShipmentOffBy + " " + transfer.UnitOfMeasure), "", MessageBoxButtons.OK,
                        MessageBoxImages.Warning);
                    return false;
                }
                if (itemCheck.MeetsTolerance)
                    return true;
                return false;
            }
            // Other shipment types, and export transfers that are not completed, pass with no
            // weight checks.
            return true;
        }

        /// <summary>
        /// Sets only missing scale units, on the head and on every item. Values that are already
        /// present are kept.
        /// </summary>
        private static void ApplyRequiredDefaults(TransferSentHeadDataModel transfer)
        {
            if (!transfer.ScaleUnitOfMeasureId.HasValue)
            {
                transfer.ScaleUnitOfMeasureId = YardOptions.DefaultUomId;
            }

            if (string.IsNullOrEmpty(transfer.ScaleUnitOfMeasure))
            {
                transfer.ScaleUnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
            }

            if (transfer.Items.Any())
            {
                foreach (var it in transfer.Items)
                {
                    if (!it.ScaleUnitOfMeasureId.HasValue)
                    {
                        it.ScaleUnitOfMeasureId = YardOptions.DefaultUomId;
                    }

                    if (string.IsNullOrEmpty(it.ScaleUnitOfMeasure))
                    {
                        it.ScaleUnitOfMeasure = YardOptions.DefaultScaleWeight.ToString();
                    }
                }
            }
        }
    }
}
