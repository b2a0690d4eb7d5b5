/*
 * Backs the contract editor with service calls, lookup dialogs and invoice amount math, all
 * working on the shared ContractHeadData, SelectedInvoice, SelectedShipment and YardOptions state.
 * Static wrappers call IBackOfficeService or ISecurityService through ServiceHelper and fall back
 * to ServiceHelper.PopulateNullResponse when the result is missing or of another type. Lookups
 * open a view through Controller.Action with a ViewResultEventSinks whose ViewClosed handler
 * copies the chosen record into ContractHeadData and then raises one change notification. Invoice
 * amounts come from GetShipmentTotal, which prices each shipment item through its contract item,
 * and the chosen taxes then go to InvoiceShipmentImplementation or RecalculateInvoiceAsync.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
    
    public partial class EditContractViewModel : global::FenlaRa.Client.BackOffice.Wpf.Classes.Abstract.IdentifiableViewModel {

        /// <summary>
        /// Runs when the bill-to customer lookup closes; it leaves the contract untouched if the
        /// view model isn't a CustomerLookupViewModel or no customer was picked.
        /// </summary>
        private void GetBillToCustomerResults(object sender, ViewResultEventArgs args) {
            var lookup = args.ViewResult.Model as CustomerLookupViewModel;
            if (lookup == null || lookup.SelectedCustomer == null) return;

            var customer = lookup.SelectedCustomer;
            ContractHeadData.BillToId = customer.Id;
            // When Company is null or empty, the display name is built from the person's names, so
            // FirstName "A" and LastName "B" give "A B".
            ContractHeadData.BillToCompany = string.IsNullOrEmpty(customer.Company) ? customer.FirstName + " " + customer.LastName : customer.Company;
            ContractHeadData.BillToAddress1 = customer.Address1;
            ContractHeadData.BillToAddress2 = customer.Address2;
            ContractHeadData.BillToCity = customer.City;
            ContractHeadData.BillToState = customer.State;
            ContractHeadData.BillToZip = customer.Zip;
            ContractHeadData.BillToCountry = customer.Country;
            ContractHeadData.BillToCustomerNumber = customer.CustomerNumber;
            // One notification for the whole ContractHeadData object, raised after every field is
            // set, so bindings refresh once with a consistent address.
            NotifyChanged("ContractHeadData");
        }

        private static GetContractResponse GetContract(GetContractRequest request) {
            // The same pattern is used by each wrapper below: the `as` cast turns a null or
            // mismatched reply into the ServiceHelper.PopulateNullResponse result instead of
            // returning null.
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetContract(request), false, null) as GetContractResponse
                   ?? ServiceHelper.PopulateNullResponse<GetContractResponse>();
        }

        private static GetContractComboListsResponse GetContractComboLists(GetContractComboListsRequest request) {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetContractComboLists(request), false, null) as GetContractComboListsResponse
                   ?? ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
        }

        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request) {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyList(request), false, null) as GetCurrencyListResponse
                   ?? ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
        }

        private static GetCustomerAddressResponse GetCustomerAddress(GetCustomerAddressRequest request) {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerAddress(request), false, null) as GetCustomerAddressResponse
                   ?? ServiceHelper.PopulateNullResponse<GetCustomerAddressResponse>();
        }

        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request) {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerListInformation(request), false, null) as GetCustomerListInformationResponse
                   ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
        }

        private static GetEmailListsXLinkResponse GetEmailListsXLink(GetEmailListsXLinkRequest request) {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetEmailListsXLink(request), false, null) as GetEmailListsXLinkResponse
                   ?? ServiceHelper.PopulateNullResponse<GetEmailListsXLinkResponse>();
        }

        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request) {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryList(request), false, null) as GetInventoryListResponse
                   ?? ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
        }

        /// <summary>
        /// Adds up GetShipmentTotal for the shipments linked to this invoice and skips voided ones;
        /// an invoice with no matching shipments gives 0.
        /// </summary>
        private decimal GetInvoiceAmountFromShipments(Guid invoiceId) {
            var shipments = ContractHeadData.ShipmentsDataList
                .Where(item => item.InvoiceHeadId == invoiceId && item.ShipmentStatus != ShipmentStatus.Void);

            var total = 0m;
            foreach (var shipment in shipments)
                total += GetShipmentTotal(shipment);
            return total;
        }

        /// <summary>
        /// Runs when the tax picker closes during invoicing. The Guid is passed through unchanged
        /// to InvoiceShipmentImplementation; GetTaxes supplies a currency id here. Cancel stops
        /// invoicing, and selecting no taxes still invoices with an empty tax list.
        /// </summary>
        private void GetInvoiceTaxesResults(Guid parameter, ViewResultEventArgs args) {
            var taxModel = args.ViewResult.Model as SelectSalesTaxViewModel;
            if (taxModel == null || taxModel.IsCancel) return;

            var taxes = taxModel.InvoiceTaxList
                .Where(tx => tx.IsSelected)
                .Select(tax => new InvoiceTaxInformation {
                    TaxAmount = tax.TaxAmount,
                    TaxPercent = tax.TaxPercent,
                    SalesTaxId = tax.SalesTaxId,
                    TaxName = tax.TaxName
                })
                .ToList();
            InvoiceShipmentImplementation(parameter, taxes);
        }

        private static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request) {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.GetNextNumber(request), false, null) as GetNextNumberResponse
                   ?? ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
        }

        /// <summary>
        /// Fetches the next contract number in the background for the current yard: AsyncWorker
        /// runs the service call, then hands the response to the second delegate, with this model
        /// shown as Loading meanwhile.
        /// </summary>
        private void GetNextNumber() {
            AsyncWorker.Execute(
                () => GetNextNumber(new GetNextNumberRequest { NumberType = NextNumberType.Contract, YardId = YardOptions.YardId }),
                response => {
                    if (response.Success) {
                        ContractHeadData.ContractNumber = response.NextNumber;
                        return;
                    }
                    // On failure ContractNumber keeps its old value and the service's failure text
                    // is shown instead.
                    MessageBoxHelper.ShowError(response.FailureInformation, "", MessageBoxButtons.OK, null, 15, null, null, DispatcherPriority.ApplicationIdle);
                },
                this, ModelStatus.Loading);
        }

        /// <summary>
        /// When no yard tax has CollectTax set, the invoice is recalculated at once with an empty
        /// tax list and no dialog opens. Otherwise the tax picker opens with the invoice's current
        /// shipment amount and the bill-to customer.
        /// </summary>
        private void GetRecalculateInvoiceTaxes() {
            if (!YardOptions.TaxDataList.Any(x => x.CollectTax)) {
                RecalculateInvoice(new RecalculateInvoiceRequest { InvoiceId = SelectedInvoice.Id, InvoiceTaxList = new List<InvoiceTaxInformation>() });
                return;
            }

            var invoiceAmount = GetInvoiceAmountFromShipments(SelectedInvoice.Id);
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetRecalculateInvoiceTaxesResults;
            Controller.Action("Shipping", "SelectTaxes", new { invoiceAmount, customerId = ContractHeadData.BillToId }, sinks);
        }

        /// <summary>
        /// Unlike the no-tax path in GetRecalculateInvoiceTaxes, this request also carries the
        /// yard's default currency and yard id.
        /// </summary>
        private void GetRecalculateInvoiceTaxesResults(object sender, ViewResultEventArgs viewResultEventArgs) {
            // A closed view with no result means nothing was chosen, so the invoice is left as it
            // is.
            if (viewResultEventArgs.ViewResult == null) return;

            var taxModel = viewResultEventArgs.ViewResult.Model as SelectSalesTaxViewModel;
            if (taxModel == null || taxModel.IsCancel) return;

            var taxes = taxModel.InvoiceTaxList
                .Where(tx => tx.IsSelected)
                .Select(tax => new InvoiceTaxInformation {
                    TaxAmount = tax.TaxAmount,
                    TaxPercent = tax.TaxPercent,
                    SalesTaxId = tax.SalesTaxId,
                    TaxName = tax.TaxName
                })
                .ToList();
            RecalculateInvoiceAsync(new RecalculateInvoiceRequest {
                InvoiceId = SelectedInvoice.Id,
                InvoiceTaxList = taxes,
                DefaultCurrencyId = YardOptions.CurrencyId,
                YardId = YardOptions.YardId
            });
        }

        /// <summary>
        /// Address lookup only makes sense for a chosen ship-to customer, so an empty ShipToId
        /// opens nothing.
        /// </summary>
        private void GetSellToAddress() {
            if (ContractHeadData.ShipToId == Guid.Empty) return;

            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetSellToAddressResults;
            Controller.Action("Customer", "CustomerAddressLookup", new { customerId = ContractHeadData.ShipToId, company = ContractHeadData.ShipToCompany }, sinks);
        }

        private void GetSellToAddressResults(object sender, ViewResultEventArgs args) {
            var lookup = args.ViewResult.Model as CustomerAddressLookupViewModel;
            if (lookup == null || lookup.SelectedAddress == null || lookup.IsCancel) return;

            var address = lookup.SelectedAddress;
            // Only an exact empty string keeps the current company name; a null Company is not
            // equal to string.Empty and is copied over.
            if (address.Company != string.Empty)
                ContractHeadData.ShipToCompany = address.Company;
            ContractHeadData.ShipToAddressId = address.Id;
            ContractHeadData.ShipToAddress1 = address.Address1;
            ContractHeadData.ShipToAddress2 = address.Address2;
            ContractHeadData.ShipToCity = address.City;
            ContractHeadData.ShipToState = address.State;
            ContractHeadData.ShipToZip = address.Zip;
            ContractHeadData.ShipToCountry = address.Country;
            NotifyChanged("ContractHeadData");
        }

        /// <summary>
        /// Opens the customer lookup limited to active customers; the selection is applied by
        /// GetSellToCustomerResults.
        /// </summary>
        private void GetSellToCustomer() {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetSellToCustomerResults;
            Controller.Action("Customer", "CustomerLookupActiveOnly", new { lookupType = ContactLookupType.Customer }, sinks);
        }

        private void GetSellToCustomerResults(object sender, ViewResultEventArgs args) {
            var lookup = args.ViewResult.Model as CustomerLookupViewModel;
            if (lookup == null || lookup.SelectedCustomer == null) return;

            var customer = lookup.SelectedCustomer;
            // Mirrors GetBillToCustomerResults but fills the ship-to fields, replacing any address
            // picked earlier with the customer's main address.
            ContractHeadData.ShipToId = customer.Id;
            ContractHeadData.ShipToCompany = string.IsNullOrEmpty(customer.Company) ? customer.FirstName + " " + customer.LastName : customer.Company;
            ContractHeadData.ShipToAddress1 = customer.Address1;
            ContractHeadData.ShipToAddress2 = customer.Address2;
            ContractHeadData.ShipToCity = customer.City;
            ContractHeadData.ShipToState = customer.State;
            ContractHeadData.ShipToZip = customer.Zip;
            ContractHeadData.ShipToCountry = customer.Country;
            ContractHeadData.ShipToCustomerNumber = customer.CustomerNumber;
            NotifyChanged("ContractHeadData");
        }

        /// <summary>
        /// Opens the details view for SelectedShipment; ShipmentDetailResults handles whatever the
        /// view returns.
        /// </summary>
        private void GetShipmentDetails() {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += ShipmentDetailResults;
            Controller.Action("Shipping", "ShipmentDetails", new { shipmentId = SelectedShipment.Id, contractId = SelectedShipment.ContractHeadId }, sinks);
        }

        /// <summary>
        /// Prices each shipment item from its contract item and returns the rounded item amounts
        /// plus the shipment's freight. An item whose contract item can't be found adds nothing.
        /// </summary>
        private decimal GetShipmentTotal(ShipmentHeadDataModel shipmentHead) {
            var total = 0m;
            foreach (var shipmentItem in shipmentHead.ShipmentItems) {
                var contractItem = ContractHeadData.ContractItems.FirstOrDefault(c => c.Id == shipmentItem.ContractItemId);
                if (contractItem == null) continue;

                ConversionWeight contractUnit, shipmentUnit;
                // Both unit names must parse as ConversionWeight members; one that doesn't aborts
                // the whole total with an exception rather than skipping the item.
                if (!Enum.TryParse(contractItem.UnitOfMeasure, out contractUnit) || !Enum.TryParse(shipmentItem.UnitOfMeasure, out shipmentUnit))
                    throw new Exception("Unable to convert price from contract unit of measure to shipment unit of measure.");

                // The contract price is restated per shipment unit, so the weight below is
                // multiplied by a price in the same unit.
                var price = UnitConverter.ConvertToUnit(contractItem.Price, contractUnit, shipmentUnit, true);
                // Invoicing on mill weight uses the item's MillNetWeight and its own recovery
                // percentage; otherwise it uses TotalNetWeight and the contract item's percentage.
                // Example: price 0.50, weight 1000, recovery 95 gives 0.50 × 1000 × 0.95 = 475.00.
                if (ContractHeadData.InvoiceOnMillOn) {
                    var amount = price * shipmentItem.MillNetWeight * (shipmentItem.RecoveryPercentage / 100m);
                    // Each item is rounded to cents before it is summed, with halves away from
                    // zero, so 12.345 becomes 12.35.
                    total += Math.Round(amount, 2, MidpointRounding.AwayFromZero);
                } else {
                    var amount = price * shipmentItem.TotalNetWeight * (contractItem.RecoveryPercentage / 100m);
                    total += Math.Round(amount, 2, MidpointRounding.AwayFromZero);
                }
            }
            // Freight is added once for the shipment, after its items.
            total += shipmentHead.FreightCost;
            return total;
        }

        /// <summary>
        /// Starts invoicing the shipments marked BillNow that have no invoice yet. With no
        /// tax-collecting yard tax it invoices directly with an empty tax list. Otherwise it asks
        /// for taxes on their combined total.
        /// </summary>
        private void GetTaxes(Guid currencyId) {
            if (!YardOptions.TaxDataList.Any(x => x.CollectTax)) {
                InvoiceShipmentImplementation(currencyId, new List<InvoiceTaxInformation>());
                return;
            }

            var invoiceAmount = ContractHeadData.ShipmentsDataList
                .Where(item => item.BillNow && !item.InvoiceHeadId.HasValue)
                .Sum(shipment => GetShipmentTotal(shipment));

            var sinks = new ViewResultEventSinks();
            // The lambda captures currencyId, so the result handler still knows the currency after
            // the dialog closes; the sender is dropped.
            sinks.ViewClosed += (s, a) => GetInvoiceTaxesResults(currencyId, a);
            Controller.Action("Shipping", "SelectTaxes", new { invoiceAmount, customerId = ContractHeadData.BillToId }, sinks);
        }

        /// <summary>
        /// Unlike the other wrappers, this one goes to the security service.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request) {
            return new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request), false, null) as GetYardsPermissionResponse
                   ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        /// <summary>
        /// When no contracts were found, an error status is shown and the contract is not
        /// refreshed. In every other case it is reloaded, and a success message appears only when
        /// Success is set.
        /// </summary>
        private void HandleChangeShipmentContractModel(ChangeShipmentContractViewModel model) {
            if (model.NoContractsFound) {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoContractsFound), ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
                return;
            }
            if (model.Success)
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ShipmentContractChanged), ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
            RefreshContract();
        }

        /// <summary>
        /// Makes a blocking service call on the calling thread and is true when at least one email
        /// list link exists for the contract.
        /// </summary>
        private bool HasPreviousEmails(Guid contractId) {
            return GetEmailListsXLink(new GetEmailListsXLinkRequest { RefId = contractId }).EmailListInformationList.Any();
        }
    }
}

#pragma warning restore 1591
