/*
 * Runs a touch-screen shipping menu: it loads the user's role permissions, a grid of configurable
 * menu buttons, the held-shipment count, a camera list with a live feed, and inventory totals for
 * a chosen item. The constructor fixes the order: permissions first, then ResetMain (timer,
 * live-feed model, cameras), then the menu buttons for the configured menu ID, then the command
 * actions. Menu buttons, inventory lookups and the held-shipment count are fetched through
 * AsyncWorker, and the results are applied in callbacks that raise change notifications. A
 * repeating timer refreshes the held-shipment count until OnClose disposes it when the view
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera;
using FenlaRa.Client.BackOffice.Wpf.Models.Camera.Models;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.Security;
using System.Timers;

namespace FenlaRa.Client.BackOffice.Wpf.Models.SubMenu
{
	public class SalesMenuViewModel : TouchActionViewModel,IViewModelExtended
	{
		/// <summary>
		/// Permission flags filled by LoadRolePermissions; they start false, so each related
		/// section stays Hidden unless its role is granted.
		/// </summary>
		private bool _shipmentMaintenance;
		private bool _packlistMaintenance;
		private bool _transferMaintenance;
		private bool _contractMaintenance;
		private bool _spotContract;

		/// <summary>
		/// Repeating timer that refreshes the held-shipment count; null when no timer is running.
		/// </summary>
		private Timer _t;

		#region Constructors
		public SalesMenuViewModel()
		{
			// Permissions load first so the visibility flags are set before any buttons or views
			// bind to them.
			LoadRolePermissions();
			ResetMain();
			// MenuId must be set before LoadTouchActionButtons, which does nothing while MenuId is
			// Guid.Empty; when the setting is null, no menu buttons load.
			if (ComputerSettings.InventoryMenuId != null)
				MenuId = (Guid)ComputerSettings.InventoryMenuId;
			LoadTouchActionButtons();
			InitializeButtons();
			// Stops and disposes the timer and the live feed when the view closes, so ticks and
			// the feed do not continue afterwards.
			Closed += (sender, args) => OnClose();
		} 
		#endregion

		#region Properties
		public Visibility ShipmentVisibility
		{
			// Uses Hidden rather than Collapsed, so the layout keeps the space of a section the
			// user may not use.
			get { return _shipmentMaintenance ==  false ? Visibility.Hidden: Visibility.Visible; }
		}

		public Visibility PackListVisibility
		{
			get { return _packlistMaintenance == false ? Visibility.Hidden : Visibility.Visible; }
		}

		public Visibility TransferVisibility
		{
			get { return _transferMaintenance == false ? Visibility.Hidden : Visibility.Visible; }
		}

		public Visibility ContractVisibility
		{
			get { return _contractMaintenance == false ? Visibility.Hidden : Visibility.Visible; }
		}

		public Visibility SpotContractVisibility
		{
			get { return _spotContract == false ? Visibility.Hidden : Visibility.Visible; }
		}

		/// <summary>
		/// Get Inventory Selection Popup
		/// </summary>
		public ViewAction GetInventoryCmd { get; set; }

		/// <summary>
		/// Get Pack List By Contract Popup
		/// </summary>
		public ViewAction PackListByContractCmd { get; set; }

		/// <summary>
		/// Get Pack List By Shipment Popup
		/// </summary>
		public ViewAction PackListByShipmentCmd { get; set; }

		/// <summary>
		/// Get Spot Contract
		/// </summary>
		public ViewAction SpotContractCmd { get; set; }

		/// <summary>
		/// Get Contracts By Customer
		/// </summary>
		public ViewAction ContractByCustomerCmd { get; set; }

		/// <summary>
		/// Get Contract By Document Number
		/// </summary>
		public ViewAction ContractByDocumentCmd { get; set; }

		/// <summary>
		/// Get New Shipment
		/// </summary>
		public ViewAction NewShipmentCmd { get; set; }

		/// <summary>
		/// Get Held Shipments
		/// </summary>
		public ViewAction HeldShipmentCmd { get; set; }

		/// <summary>
		/// Get Closed Shipments
		/// </summary>
		public ViewAction ClosedShipmentCmd { get; set; }

		/// <summary>
		/// Get New Transfer
		/// </summary>
		public ViewAction NewTransferCmd { get; set; }
		/// <summary>
		/// Get Held Transfers
		/// </summary>
		public ViewAction HeldTransferCmd { get; set; }

		/// <summary>
		/// Get Closed/Transferred Transfers
		/// </summary>
		public ViewAction ClosedTransferCmd { get; set; }

		/// <summary>
		/// Get Home Menu
		/// </summary>
		public ViewAction HomeCmd { get; set; }

		/// <summary>
		/// Not read or written anywhere in this class.
		/// </summary>
		public bool IsCancel { get; set; }


		private int _columns = 3;
		/// <summary>
		/// Gets or sets Columns value.
		/// </summary>
		public int Columns
		{
			get { return _columns; }
			set
			{
				// Clamps to a minimum of one, so a menu reporting 0 or a negative count still
				// yields a one-column grid.
				if (value < 1) value = 1;
				_columns = value;
				NotifyChanged("Columns");
			}
		}

		private int _rows = 7;
		/// <summary>
		/// Gets or sets Rows value.
		/// </summary>
		public int Rows
		{
			get { return _rows; }
			set
			{
				// Same clamp as Columns: a value of 0 becomes 1.
				if (value < 1) value = 1;
				_rows = value;
				NotifyChanged("Rows");
			}
		}

		public TouchViewAction SelectedTouchActionButton { get; set; }

		public Guid MenuId { get; set; }
		public Guid HomeMenuId { get; set; }
		/// <summary>
		/// Plain auto-property, so LoadHeldShipmentCount raises the change notification by hand
		/// after assigning it.
		/// </summary>
		public string HeldShipmentCountDisplay { get; set; }
		#endregion

		#region LiveFeed

		private PartialView _liveFeedPartialView;

		/// <summary>
		/// Gets or sets the LiveFeedPartialView.
		/// </summary>
		public PartialView LiveFeedPartialView
		{
			get
			{
				return _liveFeedPartialView;
			}

			set
			{
				_liveFeedPartialView = value;
				NotifyChanged("LiveFeedPartialView");
			}
		}
   
		private bool _isCameraViewVisible;

		/// <summary>
		/// Gets or sets the IsCameraViewVisible.
		/// </summary>
		public bool IsCameraViewVisible
		{
			get
			{
				return _isCameraViewVisible;
			}

			set
			{
				_isCameraViewVisible = value;
				// Turning the view on starts the feed for the selected camera (nothing happens if
				// none is selected); turning it off stops it. CameraViewVisibility is derived from
				// this flag, so both names are notified.
				if (_isCameraViewVisible)
					StartLiveFeed();
				else
					StopLiveFeed();
				NotifyChanged("IsCameraViewVisible");
				NotifyChanged("CameraViewVisibility");
			}
		}

		public Visibility CameraViewVisibility
		{
			get
			{
				if (IsCameraViewVisible == false)
					return Visibility.Collapsed;
				return Visibility.Visible;
			}
		}

		private ICollection<CameraModel> _cameraCollection;

		/// <summary>
		/// Gets or sets the Collection of Cameras
		/// </summary>
		public ICollection<CameraModel> CameraCollection
		{
			get
			{
				return _cameraCollection;
			}

			set
			{
				_cameraCollection = value;
				NotifyChanged("CameraCollection");
			}
		}

		private CameraModel _selectedCamera;

		/// <summary>
		/// Gets or sets the SelectedCamera value.
		/// </summary>
		public CameraModel SelectedCamera
		{
			get
			{
				return _selectedCamera;
			}

			set
			{
				_selectedCamera = value;
				NotifyChanged("SelectedCamera");
				// Choosing a camera restarts the feed on it at once, whether or not the camera
				// view is visible; this relies on LiveFeedViewModel having been created in
				// ResetMain.
				StartLiveFeed();
			}
		}

		/// <summary>
		/// Gets or sets the Camera feed ViewModel.
		/// </summary>
		public LiveFeedViewModel LiveFeedViewModel { get; set; }

		#endregion

		#region Inventory Information

		private Guid _selectedInventoryId;

		/// <summary>
		/// Gets or sets the SelectedInventoryId value.
		/// </summary>
		public Guid SelectedInventoryId
		{
			get
			{
				return _selectedInventoryId;
			}

			set
			{
				_selectedInventoryId = value;
				NotifyChanged("SelectedInventory");
				// An empty ID only records the cleared selection and keeps the last
				// InventoryDisplay; any other ID triggers a service load.
				if (_selectedInventoryId == Guid.Empty)
					return;
				LoadInventoryDisplay();

			}
		}

		private InventoryShippingMenuInformation _inventoryDisplay;

		/// <summary>
		/// Gets or sets the InventoryDisplay.
		/// </summary>
		public InventoryShippingMenuInformation InventoryDisplay
		{
			get
			{
				return _inventoryDisplay;
			}

			set
			{
				// Every display property below reads from this object, so all of their names are
				// notified here to refresh the bindings in one step.
				_inventoryDisplay = value;
				NotifyChanged("InventoryDisplay");
				NotifyChanged("InventoryDescriptionDisplay");
				NotifyChanged("InventoryLooseDisplay");
				NotifyChanged("InventoryPackedDisplay");
				NotifyChanged("InventoryNetDisplay");
				NotifyChanged("InventoryCommittedDisplay");
				NotifyChanged("InventoryAvailableDisplay");
				NotifyChanged("ConvertedIsVisible");
				NotifyChanged("LargeWeightUnitDisplay");
				NotifyChanged("ConvertedInventoryLooseDisplay");
				NotifyChanged("ConvertedInventoryPackedDisplay");
				NotifyChanged("ConvertedInventoryNetDisplay");
				NotifyChanged("ConvertedInventoryCommittedDisplay");
				NotifyChanged("ConvertedInventoryAvailableDisplay");
			}
		}

		public string InventoryDescriptionDisplay
		{
			// With no item loaded, shows the localized description header instead of an item
			// description.
			get { return InventoryDisplay == null ? Helper.GetTextOptionsText(TextBindingName.DescriptionHeader) : InventoryDisplay.PrintDescription; }
		}

		public string InventoryLooseDisplay
		{
			// Values are rounded to one decimal; with no item loaded, the field is blank.
			get { return InventoryDisplay == null? "": Math.Round(InventoryDisplay.CurrentCumulativeLoose, 1).ToString(); }
		}

		public string InventoryPackedDisplay
		{
			get { return InventoryDisplay == null ? "" : Math.Round(InventoryDisplay.CurrentCumulativePack, 1).ToString(); }
		}

		public string InventoryNetDisplay
		{
			get { return InventoryDisplay == null ? "" : Math.Round(InventoryDisplay.CurrentCumulativeNet, 1).ToString(); }
		}

		public string InventoryCommittedDisplay
		{
			get { return InventoryDisplay == null ? "" : Math.Round(InventoryDisplay.CurrentCommittedToContract, 1).ToString(); }
		}

		public string InventoryAvailableDisplay
		{
			// Available is net minus committed, e.g. 1250.37 net and 400.1 committed give 850.27,
			// shown as 850.3.
			get { return InventoryDisplay == null ? "" : Math.Round(InventoryDisplay.CurrentCumulativeNet - InventoryDisplay.CurrentCommittedToContract, 1).ToString(); }
		}

		public System.Windows.Visibility ConvertedIsVisible
		{
			get
			{
				// The converted row is shown only when an item is loaded and its unit differs,
				// ignoring case, from the yard's default scale unit.
				if(InventoryDisplay != null)
				{
					if (InventoryDisplay.UnitOfMeasure.ToLowerInvariant().Equals(YardOptions.DefaultScaleWeight.ToString().ToLowerInvariant()))
						return Visibility.Collapsed;
					return Visibility.Visible;
				}
				return Visibility.Collapsed;
			}
		}

		public string ConvertedInventoryLooseDisplay
		{
			// Converts the amount from the default scale unit to the item's own unit and rounds to
			// four decimals; Enum.Parse throws ArgumentException if UnitOfMeasure is not a
			// ConversionWeight name.
			get { return InventoryDisplay == null ? "" : Math.Round(UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativeLoose, (ConversionWeight)Enum.Parse(typeof(ConversionWeight), YardOptions.DefaultScaleWeight.ToString()), (ConversionWeight)Enum.Parse(typeof(ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString(); }
		}

		public string ConvertedInventoryPackedDisplay
		{
			get { return InventoryDisplay == null ? "" : Math.Round(UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativePack, (ConversionWeight)Enum.Parse(typeof(ConversionWeight), YardOptions.DefaultScaleWeight.ToString()), (ConversionWeight)Enum.Parse(typeof(ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString(); }
		}

		public string ConvertedInventoryNetDisplay
		{
			get { return InventoryDisplay == null ? "" : Math.Round(UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativeNet, (ConversionWeight)Enum.Parse(typeof(ConversionWeight), YardOptions.DefaultScaleWeight.ToString()), (ConversionWeight)Enum.Parse(typeof(ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString(); }
		}

		public string ConvertedInventoryCommittedDisplay
		{
			get { return InventoryDisplay == null ? "" : Math.Round(UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCommittedToContract, (ConversionWeight)Enum.Parse(typeof(ConversionWeight), YardOptions.DefaultScaleWeight.ToString()), (ConversionWeight)Enum.Parse(typeof(ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString(); }
		}

		public string ConvertedInventoryAvailableDisplay
		{
			get { return InventoryDisplay == null ? "" : Math.Round(UnitConverter.ConvertToUnit(InventoryDisplay.CurrentCumulativeNet - InventoryDisplay.CurrentCommittedToContract, (ConversionWeight)Enum.Parse(typeof(DefaultScaleWeight), YardOptions.DefaultScaleWeight.ToString()), (ConversionWeight)Enum.Parse(typeof(ConversionWeight), InventoryDisplay.UnitOfMeasure), false), 4).ToString(); }
		}

		public string ViewTitle
		{
			get { return Helper.GetTextOptionsText(TextBindingName.ShippingMenu); }
		}

		public string LooseDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Loose); }}
		public string PackedDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Packed); }}
		public string NetDisplay { get { return Helper.GetTextOptionsText(TextBindingName.NetWeight); }}
		public string CommittedDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Committed); }}
		public string AvailableDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Available); }}
		public string PackStatusTodayDisplay { get { return Helper.GetTextOptionsText(TextBindingName.PackStatusToday); }}
		public string HeldDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Hold); }}
		public string ManifestDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Manifest); }}
		public string TransferredDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Transfer); }}
		public string ClosedDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Close); }}
		public string ShippedDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Shipment); }}
		/// <summary>
		/// Unit label for the unconverted figures; LargeWeightUnitDisplay below labels the
		/// converted ones.
		/// </summary>
		public string WeightUnitDisplay { get { return YardOptions.DefaultScaleWeight.ToString(); } }
		public string LargeWeightUnitDisplay { get { return InventoryDisplay == null ? "" : InventoryDisplay.UnitOfMeasure; } }
		#endregion

		#region Methods
		/// <summary>
		/// Fills CameraCollection, so ResetMain must create the collection before calling this.
		/// </summary>
		private void SetCameras()
		{
			try
			{
				var jc = new JpeggerController();
				// Camera names on the yard's exempt list are passed to the query so those cameras
				// are left out of the live-feed list.
				var exemptList = YardOptions.LiveFeedCameraExemptList.Select(x => x.CameraName).ToList();
				var cameraJpgUrlQueryCommand = JpeggerCommands.GetCamerasWithUrlCommand(
					YardOptions.YardId, exemptList);
				foreach (var information in jc.Get<CameraModel>(cameraJpgUrlQueryCommand))
				{
					// Brush values are resource keys, which give every camera entry the grid
					// header style.
					information.Brush = "GridStyle1-Header-BackgroundBrush";
					information.ForegroundBrush = "GridStyle1-Header-ForegroundBrush";
					CameraCollection.Add(information);
				}
			}
			catch (ArgumentException ex)
			{
				LoggingMediator.Log(ex, LogEventType.Exception);
				StatusMessageHelper.Show(ex.Message);
			}
		}

		/// <summary>
		/// Stops any current feed before starting a new one, so switching cameras replaces the
		/// stream rather than adding a second one.
		/// </summary>
		private void StartLiveFeed()
		{
			if (SelectedCamera == null)
				return;
			if (SelectedCamera != null)
			{
				LiveFeedViewModel.Stop();
				LiveFeedViewModel.Start(SelectedCamera.Camera_Name);
			}
			else
			{
				LiveFeedViewModel.Stop();
			}
		}

		private void StopLiveFeed()
		{
			// Guards the first call from ResetMain's OnClose, which runs before LiveFeedViewModel
			// is created.
			if (LiveFeedViewModel == null)
				return;
			LiveFeedViewModel.Stop();
		}

		/// <summary>
		/// Also runs at the start of ResetMain; nulling the timer after disposing it makes a second
		/// call harmless.
		/// </summary>
		private void OnClose()
		{
			if (_t != null)
			{
				_t.Stop();
				_t.Dispose();
				_t = null;
			}
			StopLiveFeed();
		}

		/// <summary>
		/// Opens the shared inventory lookup for the current yard; the chosen item comes back
		/// through the ViewClosed handler.
		/// </summary>
		private void LookupInventory()
		{
			var sinks = new ViewResultEventSinks();

			sinks.ViewClosed += LookupInventoryClosed;
			Controller.Action("Shared", "InventoryLookupAll", new { yardId = YardOptions.YardId },
				sinks);
		}

		private void LookupInventoryClosed(object sender, ViewResultEventArgs args)
		{
			var model = args.ViewResult.Model as InventoryLookupViewModel;

			// A lookup closed without a selection keeps the current inventory display unchanged.
			if (model == null || model.SelectedInventoryItem == null)
				return;
			// Setting the ID through the property starts LoadInventoryDisplay.
			SelectedInventoryId = model.SelectedInventoryItem.Id;
		}

		/// <summary>
		/// Opens the pack-list modal by shipment when byShipment is true, and by contract
		/// otherwise.
		/// </summary>
		private void GetPackLists(bool byShipment = false)
		{
			if (byShipment)
			{
				Controller.Action("Shipping", "PackListByShipmentModal", null, null);
			}
			else
			{
				Controller.Action("Shipping", "PackListByContractModal", null, null);
			}
		}

		private void GetSpotContract()
		{
			Controller.Action("ContractWizard", "ContractWizardModal", null, null);
		}

		/// <summary>
		/// True opens the contract list searched by document number; false opens the customer
		/// contract list.
		/// </summary>
		private void GetContracts(bool byDocNumber = false)
		{
			if (byDocNumber)
			{
				Controller.Action("Shipping", "ContractListByDocumentNbrModal", null, null);
			}
			else
			{
				Controller.Action("Shipping", "ContractListModal2", null, null);
			}
		}

		/// <summary>
		/// Opens the same document-number contract list as GetContracts(true).
		/// </summary>
		private void NewShipment()
		{
			Controller.Action("Shipping", "ContractListByDocumentNbrModal", null, null);
		}

		/// <summary>
		/// True lists held shipments; false lists closed shipments.
		/// </summary>
		private void GetShipments(bool heldOnly = false)
		{
			if (heldOnly)
			{
				Controller.Action("Shipping", "ListShipmentHeldModal", null, null);
			}
			else
			{
				Controller.Action("Shipping", "ListShipmentClosedModal", null, null);
			}
		}

		private void NewTransfer()
		{
			// An empty transfer ID with Held status opens the transfer summary for a new transfer.
			Controller.Action("Shipping", "TransferSummary", new { transferId = Guid.Empty, sentStatus = TransferSentStatus.Held }, null);
		}

		/// <summary>
		/// Both cases open the same transfer modal, filtered to Held or Sent.
		/// </summary>
		private void GetTransfers(bool heldOnly = false)
		{
			if (heldOnly)
			{
				Controller.Action("Shipping", "ViewTransfersFromShippingMenuModal", new { sentStatus = TransferSentStatus.Held }, null);
			}
			else
			{
				Controller.Action("Shipping", "ViewTransfersFromShippingMenuModal", new { sentStatus = TransferSentStatus.Sent }, null);
			}
		}

		/// <summary>
		/// Returns to the configured menu; if the setting is null, MenuId is left as is and the
		/// current menu reloads.
		/// </summary>
		private void GoHome()
		{
			if (ComputerSettings.InventoryMenuId != null)
				MenuId = (Guid)ComputerSettings.InventoryMenuId;
			LoadTouchActionButtons();
		}

		/// <summary>
		/// The first three actions go into the view's Actions collection; the command properties
		/// after them are bound to buttons on the menu screen.
		/// </summary>
		private void InitializeButtons()
		{
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ListBooking), false, (a, o) =>
			{
				FenlaRaController.Action("Shipping", "BookingList", null, null, null);
			}, brushResourceKey: "CODE.Framework-Icon-List"));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContainerMenu), false, (a, o) =>
			{
				FenlaRaController.Action("SubMenu", "ContainerMenu", null, null, null);
			}, brushResourceKey: "CODE.Framework-Icon-List"));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) =>
			{
				Controller.CloseViewForModel(this);
			}, brushResourceKey: "CODE.Framework-Icon-ClosePane"));

			GetInventoryCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.GetInventory), false, (action, o) => LookupInventory());
			PackListByContractCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PackListByContract), false, (action, o) => GetPackLists(false));
			PackListByShipmentCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.PackListByShipment), false, (action, o) => GetPackLists(true));
			SpotContractCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SpotContract), false, (action, o) => GetSpotContract());
			ContractByCustomerCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContractByCustomer), false, (action, o) => GetContracts());
			ContractByDocumentCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ContractByDocumentNbr), false, (action, o) => GetContracts(true));
			NewShipmentCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.NewShipment), false, (action, o) => NewShipment());
			HeldShipmentCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.HeldShipment), false, (action, o) => GetShipments(true));
			ClosedShipmentCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ClosedShipment), false, (action, o) => GetShipments());
			NewTransferCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.NewTransfer), false, (action, o) => NewTransfer());
			HeldTransferCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.HeldTransfer), false, (action, o) => GetTransfers(true));
			ClosedTransferCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ClosedTransfer), false, (action, o) => GetTransfers());
			HomeCmd = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Back),false,(action,o)=>GoHome());
		}

		private void LoadRolePermissions()
		{
			// Only these five roles are requested; each one controls one of the visibility flags.
			var roleIds = new List<int>()
            {
                (int)RoleType.Shipment_Maintenance,
                (int)RoleType.PackList_Maintenance,
                (int)RoleType.Yard_to_Yard_Transfer,
                (int)RoleType.Contract_Maintenance,
                (int)RoleType.Spot_Contract
            };

			var colPermissionInformation = Helper.LoadRolesPermissions(roleIds);
			// Role identifiers outside the five cases are ignored, and a role missing from the
			// result leaves its flag false.
			foreach (RolePermissionInformation permissionInformation in colPermissionInformation)
			{
				switch ((RoleType)permissionInformation.RoleIdentifier)
				{
					case RoleType.Shipment_Maintenance :
						{
							_shipmentMaintenance = permissionInformation.RolePermission;
							NotifyChanged("ShipmentVisibility");
					         break;
					}
					case RoleType.PackList_Maintenance:
					{
						_packlistMaintenance = permissionInformation.RolePermission;
						NotifyChanged("PackListVisibility");
						break;
					}
					case RoleType.Yard_to_Yard_Transfer:
					{
						_transferMaintenance = permissionInformation.RolePermission;
						NotifyChanged("TransferVisibility");
						break;
					}
					case RoleType.Contract_Maintenance:
					{
						_contractMaintenance = permissionInformation.RolePermission;
						NotifyChanged("ContractVisibility");
						break;
					}
					case RoleType.Spot_Contract:
					{
						_spotContract = permissionInformation.RolePermission;
						NotifyChanged("SpotContractVisibility");
						break;
					}
				}
			}
			// Re-evaluates every action after the permissions change.
			InvalidateAllActions();
		}

		#region Reset Method

		/// <summary>
		/// Clears existing state before rebuilding. OnClose disposes any running timer first, so
		/// calling this again never leaves two refresh timers running.
		/// </summary>
		private void ResetMain()
		{
			OnClose();
			TouchActions.Clear();
			// Loads the count once right away, since the timer's first tick comes only after 120
			// seconds.
			LoadHeldShipmentCount();
			AutoLoadHeldShipmentCount();
			LiveFeedViewModel = new LiveFeedViewModel(false);
			// The collection must exist before SetCameras adds to it.
			CameraCollection = new System.Collections.ObjectModel.ObservableCollection<CameraModel>();
			SetCameras();
		}

		#endregion


		#region Touch Actions Methods

		/// <summary>
		/// Replaces the button grid with the buttons of the menu in MenuId, fetched through the
		/// cached menu repository for the current yard.
		/// </summary>
		private void LoadTouchActionButtons()
		{
			// With no menu ID, the current buttons are kept and nothing is fetched.
			if (MenuId == Guid.Empty)
				return;
			TouchActions.Clear();
			AsyncWorker.Execute<MenuInformation>(() =>
				Repositories.CacheMenuRepository.Instance.Get(new GetButtonMenuByYardRequest
				{
					MenuId = MenuId,
					YardId = YardOptions.YardId
				}), menu =>
				{
					if (menu != null)
					{
						// Rows and Columns are set before the buttons are built, because
						// AddButtonsToEmptySpaces sizes the grid from them.
						Rows = menu.Rows;
						Columns = menu.Columns;
						SetTouchActionsButtons(menu.Buttons);
					}
					else
					{
						// The grid was already cleared, so a missing menu leaves it empty apart
						// from this status message.
						StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoMenu));
					}
				}, this);
		}

		/// <summary>
		/// Each service button becomes a TouchViewAction that uses the shared click handler;
		/// Mapper.Map then copies the service button's values onto it.
		/// </summary>
		private void SetTouchActionsButtons(IEnumerable<MenuButtonInformation> touchViewActionCollection)
		{

			foreach (var touchViewActionService in touchViewActionCollection)
			{
				var touchViewAction = new TouchViewAction(touchViewActionService.Caption, TouchActionButtonClicked);

				Mapper.Map(touchViewActionService, touchViewAction);
				TouchActions.Add(touchViewAction);
			}
			// Runs after every menu button is added, so the blank fillers take only the cells that
			// are still free.
			AddButtonsToEmptySpaces();
		}

		/// <summary>
		/// Records the pressed button, then acts on its behavior type; any other behavior only
		/// records the selection.
		/// </summary>
		private void TouchActionButtonClicked(TouchViewAction action)
		{
			SelectedTouchActionButton = action;
			if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.MenuBehavior)
			{
				// A menu button without a target ID keeps the current MenuId, so the same menu
				// reloads.
				if (SelectedTouchActionButton.GoToMenuId != null)
					MenuId = (Guid)SelectedTouchActionButton.GoToMenuId;
				TouchActions.Clear();
				LoadTouchActionButtons();
			}
			else if (SelectedTouchActionButton.BehaviorType == TouchViewActionBehavior.GetInventory)
			{
				// A missing or empty inventory ID ignores the press; any other ID goes through
				// SelectedInventoryId, which loads the totals.
				if (SelectedTouchActionButton.InventoryId == null || SelectedTouchActionButton.InventoryId == Guid.Empty)
					return;
				SelectedInventoryId = (Guid)SelectedTouchActionButton.InventoryId;
			}
		}
		#endregion

		#region Get Inventory Display

		private static GetInventoryForShippingMenuResponse GetInventoryForShippingMenu(GetInventoryForShippingMenuRequest request)
		{
			var helper = new Classes.ServiceHelper();
			var result = helper.Call<IBackOfficeService>(service => service.GetInventoryForShippingMenu(request)) as GetInventoryForShippingMenuResponse;
			// A null service reply is replaced by a populated failure response, so callers can
			// test Success without a null check.
			return result ?? Classes.ServiceHelper.PopulateNullResponse<GetInventoryForShippingMenuResponse>();
		}

		/// <summary>
		/// Requests the selected item's shipping-menu totals from the start of the yard's current
		/// inventory month to today, in the default scale unit.
		/// </summary>
		private void LoadInventoryDisplay()
		{
			if (SelectedInventoryId == Guid.Empty)
				return;
			AsyncWorker.Execute(
				() => GetInventoryForShippingMenu(new GetInventoryForShippingMenuRequest
				{
					Id = SelectedInventoryId,
					BeginningDate = Convert.ToDateTime(YardOptions.CurrentInventoryMonth + "-01-" + YardOptions.CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture),
					DisplayUom = YardOptions.DefaultScaleWeight.ToString(),
					CurrentDate = DateTime.Now.Date
				}),
				response =>
				{
					if (response.Success)
					{
						// Setting InventoryDisplay refreshes every dependent display property at
						// once.
						InventoryDisplay = response.InventoryItem;
					}
					else
					{
						// On failure the previous InventoryDisplay stays and an error box is shown
						// with a timeout of 15.
						MessageBoxHelper.ShowError(response.FailureInformation,
							timeout: 15);
					}
				}, this);
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Fills each grid cell that has no button with a blank one; e.g. a 7 by 3 grid has 21
		/// cells, so a menu of 18 buttons gets 3 fillers.
		/// </summary>
		private void AddButtonsToEmptySpaces()
		{
			int rows = Rows;
			int columns = Columns;

			for (int rowCount = 0; rowCount < rows; rowCount++)
			{
				for (int columnCount = 0; columnCount < columns; columnCount++)
				{
					// A cell counts as taken if any button has that row and column; buttons placed
					// outside the grid are kept but do not count.
					if (TouchActions.Any(item => item.Column == columnCount && item.Row == rowCount) == false)
					{
						TouchActions.Add(new TouchViewAction("", TouchActionButtonClicked)
						{
							Row = rowCount,
							Column = columnCount,
							BackgroundColor =
								Application.Current.Resources["CODE.Framework-Application-BackgroundColor4"]
									.ToString()
						});
					}
				}
			}
			// Raised after the loop so the grid refreshes once for the finished layout.
			NotifyChanged("TouchActions");
		}

		#endregion 
		#region Held Shipment Methods

		private void AutoLoadHeldShipmentCount()
		{
			// 120 seconds is 120000 milliseconds; AutoReset makes it fire again after each
			// interval until OnClose stops it.
			_t = new Timer(TimeSpan.FromSeconds(120).TotalMilliseconds);
			_t.AutoReset = true;
			// System.Timers.Timer raises Elapsed on a thread-pool thread; the handler only queues
			// work through AsyncWorker.
			_t.Elapsed += UpdateShipmentCount;
			_t.Start();
		}

		private void UpdateShipmentCount(object sender, ElapsedEventArgs e)
		{
			LoadHeldShipmentCount();
		}

		private static GetHeldShipmentCountResponse GetHeldShipmentCount(GetHeldShipmentCountRequest request)
		{
			var helper = new Classes.ServiceHelper();
			var result = helper.Call<IBackOfficeService>(service => service.GetHeldShipmentCount(request)) as GetHeldShipmentCountResponse;
			// A null reply becomes a populated failure response, as in
			// GetInventoryForShippingMenu.
			return result ?? Classes.ServiceHelper.PopulateNullResponse<GetHeldShipmentCountResponse>();
		}

		private void LoadHeldShipmentCount()
		{
			AsyncWorker.Execute(
				() => GetHeldShipmentCount(new GetHeldShipmentCountRequest
				{
					YardId = YardOptions.YardId
				}),
				response =>
				{
					if (response.Success)
					{
						// Shows the localized held-shipment caption, a colon and the count, e.g.
						// the caption followed by ":4".
						HeldShipmentCountDisplay = string.Format("{0}:{1}", Helper.GetTextOptionsText(TextBindingName.HeldShipment), response.HeldShipmentCount);
						NotifyChanged("HeldShipmentCountDisplay");
					}
					else
					{
						// On failure the last count stays on screen and an error box is shown,
						// which can happen on every timer tick while the service keeps failing.
						MessageBoxHelper.ShowError(response.FailureInformation,
							timeout: 15);
					}
				}, this);
		}

		#endregion
		#endregion
	}
} 
