/*
 * Shows a set of tiles for the user to pick one, with Ok and Cancel actions that both close the
 * view. The caller tells the outcome apart by IsCancel and reads the choice from SelectedItem. The
 * on-screen keyboard button is hidden.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
	public class SelectItemViewModel : ViewModel, IHaveKeyboardControl
	{
		private ICollection<ITile> _itemCollection;
		public ICollection<ITile> ItemCollection
		{
			get { return _itemCollection; }
			set
			{
				_itemCollection = value;
				NotifyChanged(() => ItemCollection);
			}
		}

		private ITile _selectedItem;
		public ITile SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				_selectedItem = value;
				NotifyChanged(() => SelectedItem);
			}
		}

		public bool IsCancel { get; set; }

		public SelectItemViewModel(IEnumerable<ITile> itemCollection)
		{
			IsKeyboardButtonVisible = false;
			// Wraps the tiles in an observable collection; the setter raises a change notification
			// so the bound list picks it up.
			ItemCollection = new ObservableCollection<ITile>(itemCollection);

			LoadActions();
		}

		private void LoadActions()
		{
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Ok), false, (a, o) => Controller.CloseViewForModel(this)));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CancelMessageBox), false, (a, o) =>
			{
				// Set before closing, so the flag is already true once the view is gone; Ok leaves
				// it false.
				IsCancel = true;
				Controller.CloseViewForModel(this);
			}));
		}



		public bool IsKeyboardButtonVisible { get; set; }
	}
}
