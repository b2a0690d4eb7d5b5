/*
 * Provides a lookup form of the shipments list, with optional shipment-status and customer filters
 * and toolbar actions that depend on its state. The constructor stores those values and marks the
 * model as a lookup, and InitializeActions builds the actions from them. Adding and viewing open
 * further views through the Controller, and each attaches a handler that reloads the list when
 * that view closes.
 */
using System;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class ShipmentsLookupViewModel : ShipmentsListViewModel
    {
        /// <summary>
        /// The base receives null, null and false, and the filter values come from these parameters
        /// instead. FromDispatch is true only for SoftwareModule.Dispatch, so the default Vendor
        /// module gives false.
        /// </summary>
        public ShipmentsLookupViewModel(ShipmentStatus? shipmentType = null, Guid? customerId = null, SoftwareModule accessingModule = SoftwareModule.Vendor) : base(null, null, false)
        {
            ShipmentType = shipmentType;
            CustomerId = customerId;
            Islookup = true;
            FromDispatch = accessingModule == SoftwareModule.Dispatch;
        }
        protected override void InitializeActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PrintScan), false, a1 =>
            {
                AddShipment();
            }, img: "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Maintain), false, a1 =>
            {
                EditShipment();
            }, img: "CODE.Framework-Icon-Edit"));
            // Select and Clear are added only if Islookup is already true when this method runs.
            if (Islookup)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Select).Text, false, a =>
                {
                    Select();
                }
                ));
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Clear).Text, false, a =>
                {
                    Clear();
                }
                ));
            }
            // The picture action is added only while the setting is on, and its can-execute check
            // reads the same setting again.
            if (ComputerSettings.AllowSellPictureAccess)
            {
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PicturesABC).Text, false, a =>
                {
                    ViewPicture();
                }, a => ComputerSettings.AllowSellPictureAccess, img: "CODE.Framework-Icon-Pictures"));
            }
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, a =>
            {
                Controller.CloseViewForModel(this);
            }, img: "CODE.Framework-Icon-ClosePane"));
            // OpenShipmentCmd calls EditShipment, so it opens the same view as the Maintain
            // action.
            OpenShipmentCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Maintain), false, a1 =>
            {
                EditShipment();
            });
        }
        private void AddShipment()
        {
            // .Result blocks until the action returns, and if the result is not a ViewResult, no
            // refresh runs afterwards.
            if (Controller.Action("Shipping", "ContractListModal3", new { CustomerId }).Result is ViewResult result)
                result.ViewClosed += (s, e) =>
                {
                    RefreshList();
                };
        }
        /// <summary>
        /// Maintain and OpenShipmentCmd both end up in ViewShipment.
        /// </summary>
        protected override void EditShipment()
        {
            ViewShipment();
        }

        private void ViewShipment()
        {
            // With no shipment selected, no view opens and the list is not reloaded.
            if (SelectedShipment == null)
                return;

            if (Controller.Action("Shipping", "ViewShipmentFromShared", new { SelectedShipment.Id }).Result is ViewResult result)
                result.ViewClosed += (s, e) =>
                {
                    RefreshList();
                };
        }
    }
}
