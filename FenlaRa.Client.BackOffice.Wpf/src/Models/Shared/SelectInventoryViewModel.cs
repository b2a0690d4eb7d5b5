/*
 * Backs a quick-select dialog for inventory: the given list is shown, the user picks an entry into
 * SelectedInventory, and an action ends the dialog. Both captions come from TextOptions, looked up
 * by binding code; First throws if no entry has that code.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class SelectInventoryViewModel : ViewModel, IViewModelExtended
	{
		public SelectInventoryViewModel(List<InventoryQuickSelectDataModel> inventoryList)
		{
			// Copies the caller's list into an observable collection, so later changes to the
			// original list are not seen here.
			InventoryList = new ObservableCollection<InventoryQuickSelectDataModel>(inventoryList);


			Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CancelMessageBox).Text, false, (a, o) =>
			{
				this.Cancel();
			}));

			// Unlike the cancel action, this one is not added to Actions. It is exposed as a
			// property and only closes the view, leaving SelectedInventory for the caller to read.
			SelectInventory = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.QuickSelect).Text, false, (a, o) =>
			{
				Controller.CloseViewForModel(this);
			});

		}
		public bool IsCancel { get; set; }
		public string ViewTitle
		{
			get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.QuickSelect).Text; }
		}
		public ViewAction SelectInventory { get; set; }
		private ObservableCollection<InventoryQuickSelectDataModel> _inventoryList = new ObservableCollection<InventoryQuickSelectDataModel>();
		public ObservableCollection<InventoryQuickSelectDataModel> InventoryList
		{
			get { return _inventoryList; }
			set { _inventoryList = value; }
		}

		private InventoryQuickSelectDataModel _selectedInventory = new InventoryQuickSelectDataModel();
		public InventoryQuickSelectDataModel SelectedInventory
		{
			get { return _selectedInventory; }
			set { _selectedInventory = value; }
		}
	}
}
