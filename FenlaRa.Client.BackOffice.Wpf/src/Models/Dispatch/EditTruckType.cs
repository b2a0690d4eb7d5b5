/*
 * Edits one truck type and the set of container types it can carry, shown as two lists the user
 * moves items between. The constructor wires change handlers on the four collections and then
 * loads data. With a non-empty id it fetches the truck type and sorts every container type into
 * the available or the unavailable list; with an empty id every container type starts as
 * unavailable. Each collection change re-runs its property setter, which invalidates all actions
 * so their enabled checks are re-evaluated. Save sends the truck type together with the ids in the
 * available list, and the view closes only when the save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Helper = FenlaRa.Client.BackOffice.Wpf.Classes.Helper;
using ViewActionSignificance = CODE.Framework.Wpf.Mvvm.ViewActionSignificance;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>Edit view model for truck types</summary>
    public class EditTruckTypeViewModel : StandardViewModel, IViewModelExtended 
    {
        /// <summary>
        /// Container types the truck type can carry; on save their ids become the truck type's
        /// RelatedContainerTypes.
        /// </summary>
        private ObservableCollection<ContainerTypeDataViewModel> _containerTypesAvailableList = new ObservableCollection<ContainerTypeDataViewModel>();
        private ObservableCollection<ContainerTypeDataViewModel> _containerTypesNotAvailableList = new ObservableCollection<ContainerTypeDataViewModel>();
        /// <summary>
        /// The user's current selection in the available list; it decides what Remove moves and
        /// whether Remove is enabled.
        /// </summary>
        private ObservableCollection<ContainerTypeDataViewModel> _selectedContainerTypesAvailable = new ObservableCollection<ContainerTypeDataViewModel>();
        private ObservableCollection<ContainerTypeDataViewModel> _selectedContainerTypesNotAvailable = new ObservableCollection<ContainerTypeDataViewModel>();

        /// <summary>Constructor</summary>
        public EditTruckTypeViewModel(Guid id)
        {
            TruckType = new TruckTypeDataViewModel();
            // Handlers are attached to these initial collection instances only, so a collection
            // later assigned through a setter gets no handler.
            _containerTypesAvailableList.CollectionChanged += OnContainerTypesAvailableListChanged;
            _selectedContainerTypesAvailable.CollectionChanged += OnSelectedContainerTypesAvailableChanged;
            _containerTypesNotAvailableList.CollectionChanged += OnContainerTypesNotAvailableListChanged;
            _selectedContainerTypesNotAvailable.CollectionChanged += OnSelectedContainerTypesNotAvailableChanged;


            // Handlers are wired before loading, so items added to the lists while loading raise
            // notifications and refresh the actions.
            LoadData(id);
            InitializeActions();
        }

        /// <summary>Title</summary>
        public string ViewTitle
        {
            // Each display property looks its text up by TextBindingName on every read; nothing is
            // cached.
            get { return Helper.GetTextOptionsText(TextBindingName.EditTruckTypesViewTitle); }
        }

        /// <summary>GeneralDisplay</summary>
        public string GeneralDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.General); }
        }

        /// <summary>DescriptionDisplay</summary>
        public string DescriptionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }

        /// <summary>NotesDisplay</summary>
        public string NotesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Notes); }
        }

        /// <summary>TypeDisplay</summary>
        public string TypeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Type); }
        }

        /// <summary>AvailableContainerTypesDisplay</summary>
        public string AvailableContainerTypesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AvailableContainerTypes); }
        }

        /// <summary>UnavailableContainerTypesDisplay</summary>
        public string UnavailableContainerTypesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UnavailableContainerTypes); }
        }

        /// <summary>ContainerInformationDisplay</summary>
        public string ContainerInformationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ContainerInformation); }
        }

        /// <summary>
        ///     Indicates whether the edit was cancelled
        /// </summary>
        public bool IsCancel { get; set; }

        /// <summary>Truck type</summary>
        public TruckTypeDataViewModel TruckType { get; set; }

        /// <summary>ContainerTypesAvailableList</summary>
        public ObservableCollection<ContainerTypeDataViewModel> ContainerTypesAvailableList
        {
            get { return _containerTypesAvailableList; }
            set
            {
                _containerTypesAvailableList = value;
                // The setter raises no property change itself; it only invalidates the actions so
                // the predicates in InitializeActions run again, and the change handlers rely on
                // this.
                InvalidateAllActions();
            }
        }

        /// <summary>ContainerTypesNotAvailableList</summary>
        public ObservableCollection<ContainerTypeDataViewModel> ContainerTypesNotAvailableList
        {
            get { return _containerTypesNotAvailableList; }
            set
            {
                _containerTypesNotAvailableList = value;
                InvalidateAllActions();
            }
        }

        /// <summary>SelectedContainerTypesAvailable</summary>
        public ObservableCollection<ContainerTypeDataViewModel> SelectedContainerTypesAvailable
        {
            get { return _selectedContainerTypesAvailable; }
            set
            {
                _selectedContainerTypesAvailable = value;
                InvalidateAllActions();
            }
        }

        /// <summary>SelectedContainerTypesNotAvailable</summary>
        public ObservableCollection<ContainerTypeDataViewModel> SelectedContainerTypesNotAvailable
        {
            get { return _selectedContainerTypesNotAvailable; }
            set
            {
                _selectedContainerTypesNotAvailable = value;
                InvalidateAllActions();
            }
        }

        /// <summary>
        ///     Initializes the actions.
        /// </summary>
        private void InitializeActions()
        {
            // Remove moves the selected available items to the unavailable list and is enabled
            // only while that selection holds at least one item.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.BackOfficeRemove),
                false, (a, o) => RemoveSelected(), (a, o) => SelectedContainerTypesAvailable.Any(), Icon: "CODE.Framework-Icon-Discard" ));

            // Both select-all actions share one caption; this one fills the available selection
            // and is enabled while the available list has items.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAll),
              false, (a, o) => SelectAllAvailable(), (a, o) => ContainerTypesAvailableList.Any(), Icon: "CODE.Framework-Icon-SelectAll"));

            // Add is the mirror of Remove, moving the selected unavailable items into the
            // available list.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add),
                false, (a, o) => AddSelected(), (a, o) => SelectedContainerTypesNotAvailable.Any(), Icon: "CODE.Framework-Icon-Switch" ));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAll),
              false, (a, o) => SelectAllUnavailable(), (a, o) => ContainerTypesNotAvailableList.Any(), Icon: "CODE.Framework-Icon-SelectAll"));

            // No enabled predicate is passed for Save or Cancel, unlike the four list actions
            // above.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save),
                false, (a, o) => SaveData(), Icon: "CODE.Framework-Icon-Save" ));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel),
                false, (a, o) => this.Cancel(), Icon: "CODE.Framework-Icon-ClosePane" ));
        }

        private void OnContainerTypesAvailableListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The self-assignment keeps the same reference; it runs only for the setter's
            // InvalidateAllActions, and NotifyChanged then refreshes bindings on the list.
            ContainerTypesAvailableList = ContainerTypesAvailableList;
            NotifyChanged("ContainerTypesAvailableList");
        }
        private void OnSelectedContainerTypesAvailableChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SelectedContainerTypesAvailable = SelectedContainerTypesAvailable;
            NotifyChanged("SelectedContainerTypesAvailable");
        }
        private void OnContainerTypesNotAvailableListChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ContainerTypesNotAvailableList = ContainerTypesNotAvailableList;
            NotifyChanged("ContainerTypesNotAvailableList");
        }
        private void OnSelectedContainerTypesNotAvailableChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SelectedContainerTypesNotAvailable = SelectedContainerTypesNotAvailable;
            NotifyChanged("SelectedContainerTypesNotAvailable");
        }

        private void RemoveSelected()
        {
            // The selection is copied first so the loop does not enumerate it while items move;
            // with selection {A, B}, A then B leave the available list and are appended to the end
            // of the unavailable list in that order.
            SelectedContainerTypesAvailable.ToList().ForEach(itm =>
            {
                ContainerTypesAvailableList.Remove(itm);
                ContainerTypesNotAvailableList.Add(itm);
            });
        }

        private void AddSelected()
        {
            // Same pattern as RemoveSelected in the other direction, with the selection copied
            // before items move.
            SelectedContainerTypesNotAvailable.ToList().ForEach(itm =>
            {
                ContainerTypesNotAvailableList.Remove(itm);
                ContainerTypesAvailableList.Add(itm);
            });
        }

        private void SelectAllAvailable()
        {
            // Each Add to the selection fires its change handler, so the actions are invalidated
            // once per newly selected item.
            foreach (var itm in ContainerTypesAvailableList)
            {
                // Items already selected are skipped, so the selection holds each item once.
                if (!SelectedContainerTypesAvailable.Contains(itm))
                    SelectedContainerTypesAvailable.Add(itm);
            }
        }

        private void SelectAllUnavailable()
        {
            foreach (var itm in ContainerTypesNotAvailableList)
            {
                // The Contains check keeps each item in the selection once, as in
                // SelectAllAvailable.
                if (!SelectedContainerTypesNotAvailable.Contains(itm))
                    SelectedContainerTypesNotAvailable.Add(itm);
            }
        }

        /// <summary>
        ///     Gets the truck type
        /// </summary>
        private static GetTruckTypeResponse GetTruckType(GetTruckTypeRequest request)
        {
            // The result is cast with as; a null result or one of another type is replaced by a
            // populated null response, so callers can read Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTruckType(request)) as GetTruckTypeResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<FenlaRa.Service.Contracts.BackOffice.GetTruckTypeResponse>();
            return response;
        }

        /// <summary>
        ///     Loads the GetTruckTypeResponse details based on specified id.
        /// </summary>
        private void LoadData(Guid id)
        {
            // An empty id means a new truck type, so there is nothing to fetch and only the
            // container types are loaded.
            if (id != Guid.Empty)
            {
                // The service call runs through AsyncWorker, and the callback either fills the
                // view model or shows the failure in a message box.
                AsyncWorker.Execute(() => GetTruckType(new GetTruckTypeRequest { TruckTypeId = id }),
                    response =>
                    {
                        if (response.Success)
                        {
                            LoadDataImplementation(response);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
            }
            else
            {
                GetAllContainerTypes();
            }

            // This runs once Execute returns, which may be before loaded data arrives; the lists
            // then refresh through their own change handlers.
            NotifyChanged("");
        }

        private void LoadDataImplementation(GetTruckTypeResponse response)
        {
            // Mapping into the existing TruckType sets its Id before the filters below compare
            // against TruckType.Id.
            Mapper.Map(response.TruckType, TruckType);
            // A container type whose RelatedTruckTypes holds {X, Y} is available when editing X
            // and unavailable when editing Z; the two filters are complementary, so each type
            // lands in exactly one list.
            foreach (var itm in response.AllContainerTypes.Where(type => type.RelatedTruckTypes.Contains(TruckType.Id)).ToList())
            {
                // Each entry gets its own new view model mapped from the service data.
                var dataItm = new ContainerTypeDataViewModel();
                Mapper.Map(itm, dataItm);
                ContainerTypesAvailableList.Add(dataItm);
            }

            // A container type with no related truck types fails Contains and goes to the
            // unavailable list.
            foreach (var itm in response.AllContainerTypes.Where(type => type.RelatedTruckTypes.Count == 0 || !type.RelatedTruckTypes.Contains(TruckType.Id)).ToList())
            {
                var dataItm = new ContainerTypeDataViewModel();
                Mapper.Map(itm, dataItm);
                ContainerTypesNotAvailableList.Add(dataItm);
            }

            // The icon is assigned after mapping and is built from the response's icon color.
            TruckType.IconModel = new IconDataViewModel(AddressType.PlainIcon)
            {
                IconColor = response.TruckType.IconColor
            };
        }

        /// <summary>
        ///     Loads all container types
        /// </summary>
        private void GetAllContainerTypes()
        {
            // For a new truck type every container type starts in the unavailable list and must be
            // added by the user.
            AsyncWorker.Execute(() => GetDispatchContainerTypeList(new GetDispatchContainerTypeListRequest()),
               response =>
               {
                   if (response.Success)
                   {
                       foreach (var itm in response.ContainerTypes)
                       {
                           var dataItm = new ContainerTypeDataViewModel();
                           Mapper.Map(itm, dataItm);
                           ContainerTypesNotAvailableList.Add(dataItm);
                       }
                    }
                   else
                   {
                       // A failure here shows a status message at idle priority instead of the
                       // message box used by the load and save paths.
                       StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.OperationFailed, DispatcherPriority.ApplicationIdle);
                   }
               }, this);
        }

        /// <summary>
        ///     Gets the container type list.
        /// </summary>
        private static GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
        {
            // Same fallback as GetTruckType: a null or differently typed result becomes a
            // populated null response.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerTypeList(request)) as GetDispatchContainerTypeListResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<FenlaRa.Service.Contracts.BackOffice.GetDispatchContainerTypeListResponse>();
            return response;
        }

     
        /// <summary>
        ///     Saves the data
        /// </summary>
        private void SaveData()
        {
            // Only the available list is sent; with available {A, C} the request carries [A.Id,
            // C.Id], and the unavailable list is not sent.
            var availableContainerTypeCollection = ContainerTypesAvailableList.Select(itm => itm.Id).ToList();
            var truckType = new TruckTypeInformation();
            // RelatedContainerTypes is assigned after mapping, so the list built from the
            // available collection is the value that is sent.
            Mapper.Map(TruckType, truckType);
            truckType.RelatedContainerTypes = availableContainerTypeCollection;
            AsyncWorker.Execute(() => SaveTruckType(new SaveTruckTypeRequest { TruckType = truckType }),
                response =>
                {
                    if (response.Success)
                    {
                        // The view closes only on success; on failure it stays open with the
                        // edits, and the error is shown.
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        ///     Saves the truck type information.
        /// </summary>
        private static SaveTruckTypeResponse SaveTruckType(SaveTruckTypeRequest request)
        {
            // Same null-response fallback as the other service calls, so the save callback can
            // always read Success.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTruckType(request)) as SaveTruckTypeResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<FenlaRa.Service.Contracts.BackOffice.SaveTruckTypeResponse>();
            return response;
        }
    }
}
