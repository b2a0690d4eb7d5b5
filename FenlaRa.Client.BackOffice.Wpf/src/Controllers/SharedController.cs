/*
 * Opens the back office's pop-up dialogs and screens. Each public action builds one view model
 * from its arguments and returns it through the base Controller's ViewModal, or through View for
 * purchase tickets. Most lookups come in pairs: the parameterless overload passes null, and the
 * other passes a caller-supplied collection of ReportParameterOptionViewModel, so report parameter
 * screens can reuse the same picker. Several actions name their view explicitly because the view
 * name differs from the action name, and some views serve more than one action. No state is kept
 * between calls, and every call creates a fresh view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Client.BackOffice.Wpf.ViewModels.AdjustmentReason_AdjustmentReason;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller whose actions are all grouped under the pop-up region. It declares no fields, so
    /// each result depends only on the arguments of that call.
    /// </summary>
    public class SharedController : Controller
    {
        #region Pop Ups

        /// <summary>
        /// Opens the purchase ticket view for a given ticket id through View rather than ViewModal,
        /// so unlike the lookups it is not requested as a modal dialog. The parameterless overload
        /// further down opens the same view without an id.
        /// </summary>
        public ActionResult PurchaseTicket(Guid ticketId)
        {
            var viewModel = new PurchaseTicketViewModel(ticketId);
            return View("PurchaseTicket", viewModel);
        }

        /// <summary>
        /// The parameterless form passes null for the options collection, and the overload below
        /// passes the caller's options to the same view model type. The same null-or-collection
        /// pairing repeats for customer industry, commodity group, pay method, inventory group and
        /// most of the multi-select lookups that follow.
        /// </summary>
        public ActionResult AccountManagerLookup()
        {
            return ViewModal(new AccountManagerLookupViewModel(null));
        }

        public ActionResult AccountManagerLookup(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new AccountManagerLookupViewModel(availableOptions));
        }

        public ActionResult CustomerIndustryLookup()
        {
            return ViewModal(new CustomerIndustryLookupViewModel(null));
        }

        public ActionResult CustomerIndustryLookup(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new CustomerIndustryLookupViewModel(availableOptions));
        }

        public ActionResult CommodityGroupLookup()
        {
            return ViewModal(new CommodityGroupLookupViewModel(null));
        }

        public ActionResult CommodityGroupLookup(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new CommodityGroupLookupViewModel(availableOptions));
        }

        public ActionResult PayMethodLookup()
        {
            return ViewModal(new PayMethodLookupViewModel(null));
        }

        public ActionResult PayMethodLookup(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new PayMethodLookupViewModel(availableOptions));
        }

        public ActionResult AccountTypeLookup()
        {
            // The cast is required because AccountTypeLookupViewModel is constructed both from an
            // options collection and from a List<Guid> in this class. A bare null would match both
            // constructors and the call would be ambiguous and fail to compile.
            return ViewModal(new AccountTypeLookupViewModel((ObservableCollection<ReportParameterOptionViewModel>)null));
        }

        public ActionResult AccountTypeLookup(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new AccountTypeLookupViewModel(availableOptions));
        }

        /// <summary>
        /// Third variant, which hands a list of preselected ids to the view model instead of an
        /// options collection.
        /// </summary>
        public ActionResult AccountTypeLookup(List<Guid> preSelectedIds)
        {
            return ViewModal(new AccountTypeLookupViewModel(preSelectedIds));
        }

        /// <summary>
        /// Both MenuLookup overloads fix MenuType.Commodity, and only the options collection
        /// differs between them.
        /// </summary>
        public ActionResult MenuLookup()
        {
            return ViewModal(new MenuLookupViewModel(MenuType.Commodity, null));
        }

        public ActionResult MenuLookup(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new MenuLookupViewModel(MenuType.Commodity, availableOptions));
        }

        public ActionResult MenuLookupForInventory()
        {
            // This differs from MenuLookup only by MenuType.Inventory, where the others pass
            // MenuType.Commodity.
            return ViewModal(new MenuLookupViewModel(MenuType.Inventory, null));
        }

        /// <summary>
        /// Unlike UserLookupMultiSelect, this view model takes no arguments and no view name is
        /// passed.
        /// </summary>
        public ActionResult SingleUserLookup()
        {
            return ViewModal(new SingleUserLookupViewModel());
        }

        /// <summary>
        /// The action is named UserLookupMultiSelect but the view is "UserLookup", so the name has
        /// to be passed explicitly. Renaming that view would affect both overloads.
        /// </summary>
        public ActionResult UserLookupMultiSelect()
        {
            return ViewModal("UserLookup", new UserLookupViewModel(null));
        }
        public ActionResult UserLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("UserLookup", new UserLookupViewModel(availableOptions));
        }

        /// <summary>
        /// The yards list goes to the view model unchanged. The checking account, yard location and
        /// driver lookups use the same yards-first signature.
        /// </summary>
        public ActionResult DrawerLookupMultiSelect(List<Guid> yards)
        {
            return ViewModal("DrawerLookup", new DrawerLookupViewModel(yards));
        }

        public ActionResult DrawerLookupMultiSelect(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("DrawerLookup", new DrawerLookupViewModel(yards, availableOptions));
        }

        /// <summary>
        /// Same pattern as the drawer lookup, shown in the "CheckingAccountLookup" view.
        /// </summary>
        public ActionResult CheckingAccountLookupMultiSelect(List<Guid> yards)
        {
            return ViewModal("CheckingAccountLookup", new CheckingAccountLookupViewModel(yards));
        }

        public ActionResult CheckingAccountLookupMultiSelect(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("CheckingAccountLookup", new CheckingAccountLookupViewModel(yards, availableOptions));
        }

        /// <summary>
        /// Both overloads open the view named "TransactionType", not a name matching the view model
        /// type.
        /// </summary>
        public ActionResult TransactionTypesLookupMultiSelect()
        {
            return ViewModal("TransactionType", new TransactionTypeLookupViewModel(null));
        }
        public ActionResult TransactionTypesLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("TransactionType", new TransactionTypeLookupViewModel(availableOptions));
        }

        /// <summary>
        /// Builds the purchase ticket view model with no ticket id, for the same "PurchaseTicket"
        /// view used by the overload that takes one.
        /// </summary>
        public ActionResult PurchaseTicket()
        {
            var viewModel = new PurchaseTicketViewModel();
            return View("PurchaseTicket", viewModel);
        }

        /// <summary>
        /// InventoryLookup and InventoryLookupAll share the "InventoryLookup" view and the same
        /// view model type. They differ only in the boolean first constructor argument: true here
        /// and false in the next action.
        /// </summary>
        public ActionResult InventoryLookup(Guid yardId)
        {
            return ViewModal("InventoryLookup", new InventoryLookupViewModel(true, yardId));
        }

        public ActionResult InventoryLookupAll(Guid yardId)
        {
            return ViewModal("InventoryLookup", new InventoryLookupViewModel(false, yardId));
        }

        public ActionResult InventoryGroupLookup()
        {
            return ViewModal(new InventoryGroupLookupViewModel(null));
        }

        public ActionResult InventoryGroupLookup(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal(new InventoryGroupLookupViewModel(availableOptions));
        }

        /// <summary>
        /// The pack type and adjustment reason lookups take no options collection and have no
        /// second overload.
        /// </summary>
        public ActionResult PackTypeLookup()
        {
            return ViewModal(new PackTypeLookupViewModel());
        }

        public ActionResult AdjustmentReasonLookup()
        {
            return ViewModal(new AdjustmentReasonLookupViewModel());
        }

        /// <summary>
        /// Passes the caller's quick-select items straight to the selection dialog's view model.
        /// </summary>
        public ActionResult SelectInventory(List<InventoryQuickSelectDataModel> inventoryItems)
        {
            return ViewModal(new SelectInventoryViewModel(inventoryItems));
        }

        /// <summary>
        /// The "PackStatusLookup" view serves both overloads, with null or the supplied options.
        /// </summary>
        public ActionResult PackStatusLookupMultiSelect()
        {
            return ViewModal("PackStatusLookup", new PackStatusLookupViewModel(null));
        }

        public ActionResult PackStatusLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("PackStatusLookup", new PackStatusLookupViewModel(availableOptions));
        }

        /// <summary>
        /// Forwards the void reference unchanged to the view model shown in the "VoidReason" view.
        /// </summary>
        public ActionResult VoidReasonLookup(VoidReferenceDataModel reference)
        {
            return ViewModal("VoidReason", new VoidReasonViewModel(reference));
        }

        public ActionResult VoidTypesLookupMultiSelect()
        {
            return ViewModal("VoidTypeLookup", new VoidTypeLookupViewModel(null));
        }
        public ActionResult VoidTypesLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("VoidTypeLookup", new VoidTypeLookupViewModel(availableOptions));
        }

        public ActionResult ContainerTypesLookupMultiSelect()
        {
            return ViewModal("ContainerTypeLookup", new ContainerTypeLookupViewModel(null));
        }

        public ActionResult ContainerTypesLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("ContainerTypeLookup", new ContainerTypeLookupViewModel(availableOptions));
        }

        /// <summary>
        /// The truck, truck type and truck status lookups each pair a null-options overload with
        /// one that takes options, and each opens a view with its explicit name.
        /// </summary>
        public ActionResult TruckLookupMultiSelect()
        {
            return ViewModal("TruckLookup", new TruckLookupViewModel(null));
        }

        public ActionResult TruckLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("TruckLookup", new TruckLookupViewModel(availableOptions));
        }

        public ActionResult TruckTypeLookupMultiSelect()
        {
            return ViewModal("TruckTypeLookup", new TruckTypeLookupViewModel(null));
        }

        public ActionResult TruckTypeLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("TruckTypeLookup", new TruckTypeLookupViewModel(availableOptions));
        }

        public ActionResult TruckStatusLookupMultiSelect()
        {
            return ViewModal("TruckStatusLookup", new TruckStatusLookupViewModel(null));
        }

        public ActionResult TruckStatusLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("TruckStatusLookup", new TruckStatusLookupViewModel(availableOptions));
        }

        public ActionResult WorkOrderStatusLookupMultiSelect()
        {
            return ViewModal("WorkOrderStatusLookup", new WorkOrderStatusLookupViewModel(null));
        }

        public ActionResult WorkOrderStatusLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("WorkOrderStatusLookup", new WorkOrderStatusLookupViewModel(availableOptions));
        }

        public ActionResult ContainerLookupMultiSelect()
        {
            return ViewModal("ContainerLookup", new ContainerLookupViewModel(null));
        }

        public ActionResult ContainerLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("ContainerLookup", new ContainerLookupViewModel(availableOptions));
        }

        /// <summary>
        /// Passes null explicitly as the second constructor argument instead of calling a
        /// one-argument constructor. The driver lookup below does the same.
        /// </summary>
        public ActionResult YardLocationLookupMultiSelect(List<Guid> yards)
        {
            return ViewModal("YardLocationLookup", new YardLocationReportLookupViewModel(yards, null));
        }

        public ActionResult YardLocationLookupMultiSelect(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("YardLocationLookup", new YardLocationReportLookupViewModel(yards, availableOptions));
        }

        public ActionResult ContainerStatusLookupMultiSelect()
        {
            return ViewModal("ContainerStatusLookup", new ContainerStatusLookupViewModel(null));
        }

        public ActionResult ContainerStatusLookupMultiSelect(ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("ContainerStatusLookup", new ContainerStatusLookupViewModel(availableOptions));
        }

        public ActionResult DriverLookupMultiSelect(List<Guid> yards)
        {
            return ViewModal("DriverLookup", new DriverLookupViewModel(yards, null));
        }

        public ActionResult DriverLookupMultiSelect(List<Guid> yards, ObservableCollection<ReportParameterOptionViewModel> availableOptions)
        {
            return ViewModal("DriverLookup", new DriverLookupViewModel(yards, availableOptions));
        }

        /// <summary>
        /// Opens a single-value edit dialog seeded with the current value and its label.
        /// MultiLineStringChange uses the same view model type with a different view.
        /// </summary>
        public ActionResult StringChange(string value, string valueLabel)
        {
            return ViewModal("StringChange", new StringChangeViewModel(value, valueLabel));
        }

        /// <summary>
        /// Date counterpart of StringChange, seeded with the current DateTime and a label.
        /// </summary>
        public ActionResult DateChange(DateTime value, string valueLabel)
        {
            return ViewModal("DateChange", new DateChangeViewModel(value, valueLabel));
        }

        /// <summary>
        /// Creates a UserDefinedListRepository with a null argument and passes it as the fourth
        /// constructor argument, alongside the list id, the current value and the label.
        /// </summary>
        public ActionResult UserDefinedListValueChange(Guid userDefinedListId, Guid value, string valueLabel)
        {
            var udlController = new UserDefinedListRepository(null);
            var viewModel = new UserDefinedListValueChangeViewModel(userDefinedListId, value, valueLabel, udlController);
            return ViewModal(viewModel);
        }

        /// <summary>
        /// Opens the image viewer for the given bytes using the constructor's defaults.
        /// </summary>
        public ActionResult ImageViewer(byte[] image)
        {
            return ViewModal(new ImageViewerViewModel(image));
        }

        /// <summary>
        /// Scale is passed as a named argument, so it binds to the constructor's scale parameter
        /// and any optional parameters not given keep their defaults.
        /// </summary>
        public ActionResult ImageViewer(byte[] image, double scale)
        {
            return ViewModal(new ImageViewerViewModel(image, scale: scale));
        }

        /// <summary>
        /// Uses the same view model type as StringChange, but shows it in the
        /// "MultiLineStringChange" view, so the two differ only in the view.
        /// </summary>
        public ActionResult MultiLineStringChange(string value, string valueLabel)
        {
            return ViewModal("MultiLineStringChange", new StringChangeViewModel(value, valueLabel));
        }

        /// <summary>
        /// The two CropImage overloads accept either raw bytes or a BitmapImage and pass the image
        /// to the matching ImageCropViewModel constructor.
        /// </summary>
        public ActionResult CropImage(byte[] image)
        {
            return ViewModal(new ImageCropViewModel(image));
        }

        public ActionResult CropImage(BitmapImage image)
        {
            return ViewModal(new ImageCropViewModel(image));
        }

        /// <summary>
        /// Reuses the "CropImage" view and ImageCropViewModel, passing true as the second argument
        /// along with the comm and notes strings, so viewing and cropping share one dialog.
        /// </summary>
        public ActionResult ViewImage(byte[] image, string comm, string notes)
        {
            return ViewModal("CropImage", new ImageCropViewModel(image, true, comm, notes));
        }

        /// <summary>
        /// Takes items typed by the Classes.Abstract.ITile interface and passes the list unchanged
        /// to the selection view model.
        /// </summary>
        public ActionResult SelectItem(List<Classes.Abstract.ITile> itemCollection)
        {
            return ViewModal(new SelectItemViewModel(itemCollection));
        }
        #endregion
    }
}
