/*
 * Lets the user look up and pick one purchase order of a customer. The constructor stores the
 * customer and an optional list of permitted order ids. It then starts an asynchronous service
 * load and registers four toolbar actions. When the load succeeds, its results are deduplicated,
 * filtered and mapped into PurchaseOrderCollection, and the collection is wrapped in a new
 * CollectionViewSource whose filter matches FilterString against order and item text.
 * SelectedPurchaseOrder controls which actions are enabled, and the Select action closes the view
 * with that selection still in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Data;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using IViewAction = CODE.Framework.Wpf.Mvvm.IViewAction;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
	public class PurchaseOrderLookupViewModel : ViewModel, IViewModelExtended
	{
		public Guid CustomerId;

		private string _customerName;
		/// <summary>
		/// The setter notifies "ViewTitle" rather than "CustomerName", because the title is built
		/// from this name.
		/// </summary>
		public string CustomerName
		{
			get { return _customerName; }
			set
			{
				_customerName = value;
				NotifyChanged("ViewTitle");
			}
		}

		public PurchaseOrderLabels Labels = new PurchaseOrderLabels();

		/// <summary>
		/// Optional set of permitted order ids from the constructor; null or empty means no
		/// restriction.
		/// </summary>
		List<Guid> _loadedPos;

		public string ViewTitle
		{
			get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LookupLabel) + " " + FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.PurchaseOrderDisplay) + ": " + CustomerName; }
		}

		public string SearchDisplay { get { return FenlaRa.Client.BackOffice.Wpf.Classes.Helper.GetTextOptionsText(TextBindingName.LookupLabel) + ":"; } }

		private ObservableCollection<PurchaseOrderListDataViewModel> _purchaseOrderCollection = new ObservableCollection<PurchaseOrderListDataViewModel>();
		public ObservableCollection<PurchaseOrderListDataViewModel> PurchaseOrderCollection
		{
			get
			{
				return _purchaseOrderCollection;
			}
			set
			{
				_purchaseOrderCollection = value;
				NotifyChanged("PurchaseOrderCollection");
			}
		}

		private PurchaseOrderListDataViewModel _selectedPurchaseOrder;
		public PurchaseOrderListDataViewModel SelectedPurchaseOrder
		{
			get { return _selectedPurchaseOrder; }
			// InvalidateAllActions makes the Edit and Select actions check their can-execute
			// conditions again against the new selection.
			set
			{
				_selectedPurchaseOrder = value;
				InvalidateAllActions();
				NotifyChanged("SelectedPurchaseOrder");
			}
		}

		public string FilterString { get; set; }

		private CollectionViewSource _items;

		/// <summary>
		/// Replaced as a whole on every load, and each new instance gets its own Filter handler.
		/// </summary>
		public CollectionViewSource Items
		{
			get { return _items; }
			set
			{
				_items = value;
				NotifyChanged("Items");
			}
		}

		public bool IsCancel { get; set; }
		
		/// <summary>
		/// The load starts before the actions are registered, and its result arrives later through
		/// the callback in ShowAllMethod.
		/// </summary>
		public PurchaseOrderLookupViewModel(Guid custId, string custName, List<Guid> validPos = null)
		{
			CustomerId = custId;
			CustomerName = custName;
			_loadedPos = validPos;

			ShowAllMethod();
			
			LoadActions();
		}

		void LoadActions()
		{
			#region Load Action
			Actions.Add(new ViewAction(
				Classes.Helper.GetTextOptionsText(TextBindingName.RefreshLabel),
				false,
				(a, o) =>
				{
					RefreshData();
				},
				null,
				"",
				"",
				"",
				0,
				false,
				false,
				ViewActionSignificance.Normal,
				null,
				"CODE.Framework-Icon-Sync", "", "", //Small, medium and large icon unique identifiers
				10000
				));
			#endregion

			#region Edit Action
			// Enabled only when an order is selected and that order allows adding materials.
			Actions.Add(new ViewAction(
				Classes.Helper.GetTextOptionsText(TextBindingName.EditLabel),
				false,
				(a, o) =>
				{
					Edit();
				},
				(a, o) =>
				{
					return (SelectedPurchaseOrder != null && SelectedPurchaseOrder.AllowAddMaterials);
				},
				"",
				"",
				"",
				0,
				false,
				false,
				ViewActionSignificance.Normal,
				null,
				"CODE.Framework-Icon-Sync", "", "", //Small, medium and large icon unique identifiers
				10000
				));
			#endregion

			#region Select Action
			Actions.Add(new ViewAction(
				Classes.Helper.GetTextOptionsText(TextBindingName.SelectActionLabel),
				false,
				(a, o) =>
				{
					// Closes the view while leaving SelectedPurchaseOrder set on this model.
					Controller.CloseViewForModel(this);
				},
				(a, o) =>
				{
					return SelectedPurchaseOrder != null;
				},
				"",
				"",
				"",
				0,
				false,
				false,
				ViewActionSignificance.Normal,
				null,
				"CODE.Framework-Icon-ClosePane", "", "", //Small, medium and large icon unique identifiers
				10000
				));
			#endregion

			#region Cancel Action
			Actions.Add(new ViewAction(
				Classes.Helper.GetTextOptionsText(TextBindingName.DoneLabel),
				false,
				(a, o) =>
				{
					this.Cancel();
				},
				null,
				"",
				"",
				"",
				0,
				false,
				false,
				ViewActionSignificance.Normal,
				null,
				"CODE.Framework-Icon-ClosePane", "", "", //Small, medium and large icon unique identifiers
				10000
				));
			#endregion
		}

		void Edit()
		{
			// Opens the edit modal for the selected order. If the result is not a ViewResult, no
			// reload is attached.
			var result =
				Controller.Action(
					"Customer",
					"PurchaseOrderEditModal",
					new
					{
						PurchaseOrderId = SelectedPurchaseOrder.Id,
						CustomerId = SelectedPurchaseOrder.CustomerId
					}).Result as ViewResult;

			if (result == null)
				return;

			// Reloads the list after the modal closes, so edits show up and the first row becomes
			// selected again.
			result.ViewClosed += (s, e) => { RefreshData(); };
		}

		void RefreshData()
		{
			ShowAllMethod();
		}

		/// <summary>
		/// Rebuilds the list from a service result.
		/// </summary>
		private void SetPurchaseOrderCollection(IEnumerable<PurchaseOrderListInformation> purchaseOrderCollection)
		{
			PurchaseOrderCollection.Clear();
			// Keeps the first entry for each Id and sorts by OrderNumber. Example: entries A(#5),
			// B(#3), A(#5) give B then A.
			foreach (var purchaseOrder in purchaseOrderCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.OrderNumber))
			{
				// With permitted ids [A], only A is kept. With a null or empty list, every order
				// is kept.
				if (_loadedPos != null && _loadedPos.Any() && !_loadedPos.Contains(purchaseOrder.Id))
					continue;

				var model = new PurchaseOrderListDataViewModel();
				Mapper.Map(purchaseOrder, model);
				// Item lines are converted separately after Mapper.Map and assigned through the
				// Items setter.
				model.Items = purchaseOrder.Items.ConvertToObservableType<PurchaseOrderItemInformation, PurchaseOrderItemDataModel>();

				PurchaseOrderCollection.Add(model);
			}

			// Selects the first row, or null when nothing passed. Through the setter this also
			// refreshes the enabled state of the actions.
			SelectedPurchaseOrder = PurchaseOrderCollection.FirstOrDefault();

			Items = new CollectionViewSource
			{
				Source = PurchaseOrderCollection
			};
			Items.Filter += FilterList;
		}

		private void FilterList(object sender, FilterEventArgs e)
		{
			if (e.Item == null) return;
			var rowView = (PurchaseOrderListDataViewModel)e.Item;

			if (rowView == null)
			{
				e.Accepted = false;
				return;
			}

			// A filter of fewer than two characters accepts every row.
			if (string.IsNullOrEmpty(FilterString) || FilterString.Count() < 2)
			{
				e.Accepted = true;
				return;
			}

			long orderNumber;
			// A filter that is not a number leaves orderNumber at 0, so the number test then
			// matches only an order numbered 0.
			long.TryParse(FilterString, out orderNumber);

			// Description is matched without regard to case, and OrderNumber must match exactly.
			// Example: the filter "12" accepts order 12 or any description that contains "12".
			if (rowView.Description.ToLowerInvariant().Contains(FilterString.ToLowerInvariant()) ||
				rowView.OrderNumber == orderNumber)
			{
				e.Accepted = true;
				return;
			}

			// If neither test matched, the row is accepted when any item's button or print
			// description contains the filter text.
			foreach (var item in rowView.Items)
			{
				var desc = item.ButtonDescription.ToLowerInvariant();
				var printDesc = item.PrintDescription.ToLowerInvariant();

				if (desc.Contains(FilterString.ToLowerInvariant()) ||
					printDesc.Contains(FilterString.ToLowerInvariant()))
				{
					e.Accepted = true;
					return;
				}
			}

			e.Accepted = false;
		}

		/// <summary>
		/// If the call returns null or a different type, the method returns what
		/// ServiceHelper.PopulateNullResponse gives instead.
		/// </summary>
		static GetPurchaseOrderListResponse GetPurchaseOrdersByCustomer(GetPurchaseOrderListRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetPurchaseOrderList(request)) as GetPurchaseOrderListResponse;
			return response ?? ServiceHelper.PopulateNullResponse<GetPurchaseOrderListResponse>();
		}

		private void ShowAllMethod()
		{
			// Requests full data for this customer, limited to the single yard in
			// YardOptions.YardId. The model is marked Busy while the request runs.
			AsyncWorker.Execute(() =>
				GetPurchaseOrdersByCustomer(new GetPurchaseOrderListRequest
				{
					CustomerId = CustomerId,
					FullData = true,
					Yards = new List<Guid> { YardOptions.YardId }
				}),
				response =>
				{
					// A failed response leaves the current collection unchanged and only shows the
					// failure information as an error status.
					if (response.Success)
					{
						SetPurchaseOrderCollection(response.PurchaseOrders);
					}
					else
					{
						StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
					}
				}, this, ModelStatus.Busy);
		}
	}
}
