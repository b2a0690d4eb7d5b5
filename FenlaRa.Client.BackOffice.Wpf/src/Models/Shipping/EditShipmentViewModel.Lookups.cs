/*
 * Wraps back-office service calls and lookup dialogs that fill in the shipment editor's fields.
 * The static helpers call IBackOfficeService through ServiceHelper and never return null, so
 * callers only need to test Success. The instance methods open a view with Controller.Action and
 * pass a ViewResultEventSinks whose ViewClosed handler copies the chosen customer, address, pack
 * list or ship-from data back into this view model. The customer and address lookups record the
 * contact being edited in _lookupType before the view opens. Choosing a ship-to customer can chain
 * into the address picker, which reads the ShipToId set just before.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping {
	/// <summary>
	/// View Model for the Edit Shipment Form
	/// </summary>
	public partial class EditShipmentViewModel : IdentifiableViewModel, IViewModelExtended {

		/// <summary>
		/// Gets the freight rates by contract.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns></returns>
		static GetFreightRatesByContractResponse GetFreightRatesByContract(GetFreightRatesByContractRequest request) {
			// The `as` cast gives null when the call returns nothing or another response type. In
			// that case the object from ServiceHelper.PopulateNullResponse is returned instead.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetFreightRatesByContract(request), false) as GetFreightRatesByContractResponse;
			if (response == null) {
				response = ServiceHelper.PopulateNullResponse<GetFreightRatesByContractResponse>();
			}
			return response;
		}

		/// <summary>
		/// Same pattern as GetFreightRatesByContract: a null or mistyped result is replaced by a
		/// populated null response.
		/// </summary>
		static GetNextNumberResponse GetNextNumber(GetNextNumberRequest request) {
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetNextNumber(request), false) as GetNextNumberResponse;
			if (response == null) {
				response = ServiceHelper.PopulateNullResponse<GetNextNumberResponse>();
			}
			return response;
		}

		/// <summary>
		/// Gets the next shipment number.
		/// </summary>
		private void GetNextNumber() {
			// The request runs through AsyncWorker and the second lambda handles the result. On
			// success the shipment number is assigned and the combo lists are reloaded with
			// Guid.Empty. On failure the error is shown and ShipmentNumber keeps its old value.
			AsyncWorker.Execute(() => GetNextNumber(new GetNextNumberRequest {
																				 NumberType = NextNumberType.Shipment,
																				 YardId = YardOptions.YardId
																			 }), response => {
																				 if (response.Success) {
																					 ShipmentNumber = response.NextNumber;
																					 LoadComboLists(Guid.Empty);
																				 }
																				 else {
																					 MessageBoxHelper.ShowError(response.FailureInformation);
																				 }
																			 }, this);
		}

		/// <summary>
		/// Gets the pack list closed.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
		private void GetPackListClosed(object sender, ViewResultEventArgs args) {
			// Handles the packing list view closing; any other model type is ignored.
			var earg = args.ViewResult.Model as PackingListListViewModel;
			if (earg == null) {
				return;
			}
			// On cancel, the current pack list is kept only if it still appears in the view's
			// PackingLists; otherwise the link and Material text are cleared. ShipmentItems is
			// left untouched in both cases.
			if (earg.IsCancel) {
				if (!earg.PackingLists.Any(p => p.Id == PackListHeadId)) {
					PackListHeadId = null;
					Material = string.Empty;
				}
				return;
			}

			// Closing with no selection unlinks the pack list and empties every shipment item,
			// then recomputes the totals.
			if (earg.SelectedPackList == null) {
				PackListHeadId = null;
				Material = string.Empty;
				ShipmentItems.Clear();
				UpdateShipWeights();
			}
			else {
				PackListHeadId = earg.SelectedPackList.Id;
				Material = "Pack List " + earg.SelectedPackList.PackListNumber.ToString(CultureInfo.InvariantCulture);
				// Pack items are grouped by ContractItemId; the first item supplies the id, unit
				// and description, and the pack weights and quantities are summed. Example: two
				// items for one contract item with net weights 100 and 250 become one row with net
				// 350.
				var shipmentItems = earg.SelectedPackList.Items.GroupBy(g => g.ContractItemId).Select(a => {
					var val = new {
									  ContractItemId = a.First().ContractItemId,
									  UnitOfMeasureId = a.First().UnitOfMeasureId,
									  PrintDescription = a.First().InventoryDescription,
									  UnitOfMeasure = a.First().UnitOfMeasure,
									  GrossWeight = a.Sum(s => s.PackInfo.GrossWeight),
									  TareWeight = a.Sum(s => s.PackInfo.TareWeight),
									  NetWeight = a.Sum(s => s.PackInfo.NetWeight),
									  Quantity = a.Sum(s => s.PackInfo.Quantity)
								  };

					return val;

				});
				// The old rows are copied first so that new rows can be added while the old ones
				// are still searchable by ContractItemId. They are removed only after the loop.
				var previousItems = new List<ShipmentItemInformation>();
				previousItems.AddRange(ShipmentItems);
				// For unit "EA", gross and net take the summed quantity and tare is zero. Example:
				// quantity 12 gives gross 12, tare 0, net 12. Any other unit uses the summed
				// weights.
				foreach (var item in shipmentItems) {
					var localItem = item;
					var oldItem = ShipmentItems.FirstOrDefault(s => s.ContractItemId == localItem.ContractItemId);
					if(oldItem != null) {
						// A contract item already on the shipment keeps its mill weights, invoice
						// unit and recovery percentage from the old row.
						ShipmentItems.Add(new ShipmentItemInformation
										  {
											  ShipmentHeadId = Id,
											  ContractItemId = item.ContractItemId,
											  Description = item.PrintDescription,
											  UnitOfMeasureId = item.UnitOfMeasureId,
											  UnitOfMeasure = item.UnitOfMeasure,
											  TotalGrossWeight = item.UnitOfMeasure == "EA" ? item.Quantity : item.GrossWeight,
											  TotalTareWeight = item.UnitOfMeasure == "EA" ? 0.0m : item.TareWeight,
											  TotalNetWeight = item.UnitOfMeasure == "EA" ? item.Quantity : item.NetWeight,
											  MillGrossWeight = oldItem.MillGrossWeight,
											  MillTareWeight = oldItem.MillTareWeight,
											  MillNetWeight = oldItem.MillNetWeight,
											  InvoiceUnitOfMeasure = oldItem.InvoiceUnitOfMeasure,
											  RecoveryPercentage = oldItem.RecoveryPercentage
										  });
					} else {
						// A contract item new to the shipment gets only totals, so its mill fields
						// keep their defaults.
						ShipmentItems.Add(new ShipmentItemInformation {
							ShipmentHeadId = Id,
							ContractItemId = item.ContractItemId,
							Description = item.PrintDescription,
							UnitOfMeasureId = item.UnitOfMeasureId,
							UnitOfMeasure = item.UnitOfMeasure,
							TotalGrossWeight = item.UnitOfMeasure == "EA" ? item.Quantity : item.GrossWeight,
							TotalTareWeight = item.UnitOfMeasure == "EA" ? 0.0m : item.TareWeight,
							TotalNetWeight = item.UnitOfMeasure == "EA" ? item.Quantity : item.NetWeight,
						});
					}
				}
				// Removes the pre-existing rows by reference, leaving only the rows just built;
				// contract items missing from the new pack list disappear.
				foreach (var item in previousItems) {
					ShipmentItems.Remove(item);
				}
				// Totals are recomputed once the item list is final.
				UpdateShipWeights();
			}
		}

		/// <summary>
		/// Gets the scale input.
		/// </summary>
		/// <param name="scaleStyle">The scale style.</param>
		private void GetScaleInput(ScaleStyle scaleStyle) {
			// With no scale configured for this computer, a notification is shown and the scale is
			// not called. The `<br>` markers in the text become line breaks.
			if (ComputerSettings.ScaleDataList.Count == 0) {
				Controller.Notification(Helper.GetTextOptionsText(TextBindingName.ScaleNotAssociatedWithComputer).Replace("<br>",Environment.NewLine));
				return;
			}
			// The ticket data comes from the current shipment fields, with a null CustomerDisplay
			// sent as an empty string. ReferenceData ties the weight log entry to this shipment
			// head by Id.
			var parameters = new ScaleParameters {
												 ScaleStyle = scaleStyle,
												 TicketData =
													 new JpeggerCaptureDataModel {
																				 TicketNumber = ShipmentNumber,
																				 CommodityName = Description,
																				 CompanyName = CustomerDisplay ?? "",
																				 Table = "Shipments",
																				 ContainerNumber = ContainerNumber,
																				 BookingNumber = BookingNumber
																			 },
												 GrossOrQuantityValue = GetScaleInputValue(scaleStyle),
												 ReferenceData = new WeightReferenceDataModel {
																   ReferenceType = WeightLogReferenceType.ShipmentHead,
																   ReferenceId = Id
															   }
											 };
			// ScaleCallback receives the result.
			ScaleHelperViewModel.CallScale(parameters, ScaleCallback);
		}

		/// <summary>
		/// Gets the scale input value.
		/// </summary>
		/// <param name="scaleStyle">The scale style.</param>
		/// <returns></returns>
		private decimal GetScaleInputValue(ScaleStyle scaleStyle) {
			// Only the gross and tare styles map to a current value; any other style sends 0.
			var val = 0.0m;
			switch (scaleStyle) {
				case ScaleStyle.Gross_Weight:
					val = GrossWeight;
					break;
				case ScaleStyle.Tare_Weight:
					val = TareWeight;
					break;
			}
			return val;
		}

		/// <summary>
		/// Gets the sell to address.
		/// </summary>
		private void GetSellToAddress() {
			// Without a ship-to customer there is nothing to look up addresses for.
			if (ShipToId == Guid.Empty)
				return;
			_lookupType = ShippingContactType.ShipTo;
			var sink = new ViewResultEventSinks {ViewClosed = GetSellToAddressResults};
			Controller.Action("Customer", "CustomerAddressLookup", new {CustomerId = ShipToId, CustomerName = ShipToCompany}, sink);
		}

		/// <summary>
		/// Gets the sell to address results.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
		private void GetSellToAddressResults(object sender, ViewResultEventArgs args) {
			var eArgs = (args.ViewResult.Model as CustomerAddressLookupViewModel);
			// A cancelled lookup, or one with no address chosen, leaves every ship-to field
			// unchanged.
			if (eArgs?.SelectedAddress == null || eArgs.IsCancel) {
				return;
			}
			ShipToAddressId = eArgs.SelectedAddress.Id;
			// A blank company on the chosen address keeps the current company name. The other
			// address fields are overwritten even when blank.
			ShipToCompany = string.IsNullOrEmpty(eArgs.SelectedAddress.Company) ? ShipToCompany : eArgs.SelectedAddress.Company;
			ShipToAddress1 = eArgs.SelectedAddress.Address1;
			ShipToAddress2 = eArgs.SelectedAddress.Address2;
			ShipToCity = eArgs.SelectedAddress.City;
			ShipToState = eArgs.SelectedAddress.State;
			ShipToZip = eArgs.SelectedAddress.Zip;
			ShipToCountry = eArgs.SelectedAddress.Country;
			NotifyCustomer();
		}

		/// <summary>
		/// Gets the ship from customer.
		/// </summary>
		private void GetShipFromCustomer() {
			// Opens the same active-only customer lookup as GetShipToCustomer, but the result goes
			// to the ship-from handler.
			_lookupType = ShippingContactType.ShipFrom;
			var sink = new ViewResultEventSinks();
			sink.ViewClosed += GetShipFromCustomerResults;
			Controller.Action(
							  "Customer",
							  "CustomerLookupActiveOnly",
							  new {ShowRelationshipType = ContactLookupType.OnlyCompanyAndShipper},
							  sink
				);
		}

		/// <summary>
		/// Gets the ship from customer results.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
		private void GetShipFromCustomerResults(object sender, ViewResultEventArgs args) {
			var eArgs = (args.ViewResult.Model as CustomerLookupViewModel);
			if (eArgs == null || eArgs.IsCancel)
				return;
			// Clearing the selection nulls only ShipFromId; the customer number and other
			// ship-from fields keep their values.
			if (eArgs.SelectedCustomer == null) {
				ShipFromId = null;
				return;
			}
			ShipFromId = eArgs.SelectedCustomer.Id;
			ShipFromCustomerNumber = eArgs.SelectedCustomer.CustomerNumber;
			UpdateShipFromCustomer(eArgs.SelectedCustomer);
		}



		/// <summary>
		/// Gets the ship from information.
		/// </summary>
		private void GetShipFromInfo() {
			// Without the ship-from edit right, an error is shown, using the no-privilege text as
			// both message and caption, and no view opens.
			if (!_canEditShipFrom) {
				MessageBoxHelper.ShowError(Helper.GetTextOptionsText(TextBindingName.NoPrivilegeText), Helper.GetTextOptionsText(TextBindingName.NoPrivilegeText));
				return;
			}
			var data = new ShipFromDataModel();
			// Mapper.Map copies matching properties from this view model into the data model that
			// the editing view receives.
			Mapper.Map(this, data);
			data.ShipmentId = Id;
			// The internal shipment number is preferred when set; otherwise the numeric
			// ShipmentNumber is shown as text.
			data.ShipmentHeadNumber = string.IsNullOrEmpty(InternalShipmentNumber) ? (ShipmentNumber.ToString()) : InternalShipmentNumber;
			var sink = new ViewResultEventSinks();
			sink.ViewClosed += GetShipFromInfoResults;
			Controller.Action("Shipping", "EditShipFromInfo", new {
																  ShipFromInfo = data
															  }, sink);
		}
		/// <summary>
		/// Gets the ship from information results.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
		private void GetShipFromInfoResults(object sender, ViewResultEventArgs args) {
			var eArgs = (args.ViewResult.Model as EditShipFromInfoViewModel);
			if (eArgs == null || eArgs.IsCancel)
				return;
			// After OK, the edited values are mapped back onto this view model; a cancel leaves
			// them as they were.
			Mapper.Map(eArgs, this);
		}



		/// <summary>
		/// Gets the shipment for edit.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns></returns>
		static GetShipmentForEditResponse GetShipmentForEdit(GetShipmentForEditRequest request) {
			// Same null-response pattern as the other static service helpers.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetShipmentForEdit(request), false) as GetShipmentForEditResponse;
			if (response == null) {
				response = ServiceHelper.PopulateNullResponse<GetShipmentForEditResponse>();
			}
			return response;
		}

		/// <summary>
		/// Gets the ship to customer.
		/// </summary>
		private void GetShipToCustomer() {
			// ViewClosed is wired to GetShipToCustomerResults, which may go on to open the address
			// picker.
			_lookupType = ShippingContactType.ShipTo;
			var sink = new ViewResultEventSinks();
			sink.ViewClosed += GetShipToCustomerResults;
			Controller.Action(
							  "Customer",
							  "CustomerLookupActiveOnly",
							  new {ShowRelationshipType = ContactLookupType.OnlyCompanyAndShipper},
							  sink
				);
		}

		/// <summary>
		/// Gets the ship to customer results.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="ViewResultEventArgs"/> instance containing the event data.</param>
		private void GetShipToCustomerResults(object sender, ViewResultEventArgs args) {
			var eArgs = (args.ViewResult.Model as CustomerLookupViewModel);
			if (eArgs == null || eArgs.IsCancel)
				return;
			// Clearing the selection resets the id to Guid.Empty and every ship-to text field to
			// empty, then raises the ship-to notifications.
			if (eArgs.SelectedCustomer == null) {
				ShipToId = Guid.Empty;
				ShipToCustomerNumber = "";
				ShipToCompany = "";
				ShipToAddress1 = "";
				ShipToAddress2 = "";
				ShipToCity = "";
				ShipToState = "";
				ShipToZip = "";
				ShipToCountry = "";
				NotifyShipTo();
				return;
			}
			ShipToId = eArgs.SelectedCustomer.Id;
			ShipToCustomerNumber = eArgs.SelectedCustomer.CustomerNumber;
			UpdateShipToCustomer(eArgs.SelectedCustomer);
			// This address request runs directly in the handler, not through AsyncWorker. ShipToId
			// must already hold the new customer, since both this request and GetSellToAddress
			// read it.
			var response = GetCustomerAddresses(new GetCustomerAddressesRequest {
																					 CustomerId = ShipToId
																				 });
			// The address picker opens when the customer has at least one address, or when the
			// address request failed. A successful reply with zero addresses skips it.
			if (response.Success) {
				if (response.Addresses.Count >= 1) {
					GetSellToAddress();
				}
			}
			else {
				GetSellToAddress();
			}
		}

		/// <summary>
		/// Gets the work orders.
		/// </summary>
		/// <param name="request">The request.</param>
		/// <returns></returns>
		static GetWorkOrderResponse GetWorkOrder(GetWorkOrderRequest request) {
			// Same pattern: a missing or mistyped reply becomes a populated null response.
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetWorkOrder(request), false) as GetWorkOrderResponse;
			if (response == null) {
				response = ServiceHelper.PopulateNullResponse<GetWorkOrderResponse>();
			}
			return response;
		}
	}
}
