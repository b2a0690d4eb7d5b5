/*
 * Backs a WPF screen that edits one dispatch container type and splits all truck types into two
 * lists: those that can carry it and those that cannot. The constructor hooks change handlers onto
 * the four collections and then starts an asynchronous load. An existing id fetches the container
 * type together with every truck type, while an empty id fetches only the truck types. The actions
 * move selected entries between the two lists, and their enabled checks depend on which lists and
 * selections are non-empty. Saving maps the edited data back into a service request whose related
 * truck types are the Ids left in the available list, and closes the view on success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Mapping;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class EditContainerTypeViewModel : StandardViewModel, IViewModelExtended
    {
        
        /// <summary>
        /// Handles loading the item and initializing the actions
        /// </summary>
        public EditContainerTypeViewModel(Guid id)
        {
            // Created before LoadData so that LoadDataImplementation has an instance to map the
            // service data into.
            ContainerType = new ContainerTypeDataViewModel();
            // Handlers are attached before loading so that the items added by the load raise
            // notifications. They are attached to the collection instances that exist now, so a
            // collection assigned later through a setter has no handler.
            TruckTypesAvailableList.CollectionChanged += OnTruckTypesAvailableListChanged;
            SelectedTruckTypesAvailable.CollectionChanged += OnSelectedTruckTypesAvailableChanged;
            TruckTypesNotAvailableList.CollectionChanged += OnTruckTypesNotAvailableListChanged;
            SelectedTruckTypesNotAvailable.CollectionChanged += OnSelectedTruckTypesNotAvailableChanged;

            LoadData(id);
            InitializeActions();
        }

        /// <summary>
        /// Title for display
        /// </summary>
        /// <value>The list title.</value>
        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ContainerTypeViewTitle); }
        }

        public string GeneralDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.General); }
        }

        public string AllowOverrideDisplay
        {
            // Uses First directly, so a missing text entry throws InvalidOperationException here
            // rather than falling back. The appended "?" turns the label into a yes/no question.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AllowOverride).Text + "?"; }
        }

        public string TagRequiredDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TagRequired).Text + "?"; }
        }

        public string DescriptionDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Description); }
        }

        public string NotesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Notes); }
        }

        public string TypeDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Type); }
        }

        public string AvailableTruckTypesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.AvailableTruckTypes); }
        }

        public string UnavailableTruckTypesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.UnavailableTruckTypes); }
        }

        public string TruckInformationDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TruckInformation); }
        }

        /// <summary>
        /// Filled by Mapper in LoadDataImplementation and read back by Mapper in SaveData.
        /// </summary>
        public ContainerTypeDataViewModel ContainerType { get; set; }

   
        /// <summary>
        /// Gets or sets whether the view is cancelled
        /// </summary>
        public bool IsCancel { get; set; }
   

        //controls the grid that displays on the screen
        private ObservableCollection<TruckTypeDataViewModel> _truckTypesAvailableList = new ObservableCollection<TruckTypeDataViewModel>();

        /// <summary>
        /// Truck types that can carry this container type
        /// </summary>
        /// <value>The list of available truck types.</value>
        public ObservableCollection<TruckTypeDataViewModel> TruckTypesAvailableList
        {
            get { return _truckTypesAvailableList; }

            set
            {
                // The change handlers assign the same instance back to this property, so this
                // setter runs on every add or remove and calls InvalidateAllActions each time.
                _truckTypesAvailableList = value;
                InvalidateAllActions();
            }
        }

        private ObservableCollection<TruckTypeDataViewModel> _truckTypesNotAvailableList = new ObservableCollection<TruckTypeDataViewModel>();

  
        public ObservableCollection<TruckTypeDataViewModel> TruckTypesNotAvailableList
        {
            get { return _truckTypesNotAvailableList; }

            set
            {
                _truckTypesNotAvailableList = value;
                InvalidateAllActions();
            }
        }
            
        private ObservableCollection<TruckTypeDataViewModel> _selectedTruckTypesAvailable = new ObservableCollection<TruckTypeDataViewModel>();

        
        public ObservableCollection<TruckTypeDataViewModel> SelectedTruckTypesAvailable
        {
            get { return _selectedTruckTypesAvailable; }

            set
            {
                _selectedTruckTypesAvailable = value;
                InvalidateAllActions();
            }
        }

    private ObservableCollection<TruckTypeDataViewModel> _selectedTruckTypesNotAvailable = new ObservableCollection<TruckTypeDataViewModel>();

    public ObservableCollection<TruckTypeDataViewModel> SelectedTruckTypesNotAvailable
        {
            get { return _selectedTruckTypesNotAvailable; }

            set
            {
                _selectedTruckTypesNotAvailable = value;
                InvalidateAllActions();
            }
        }
        /// <summary>
        /// Sets up the actions for the page
        /// </summary>
        private void InitializeActions()
        {
      
          // Remove moves the selected available truck types into the unavailable list. It is
          // enabled only while at least one available entry is selected.
          Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove),
                    execute: (a, o) => RemoveSelected(),
                    canExecute: (a, o) => SelectedTruckTypesAvailable.Any(),
                    brushResourceKey: "CODE.Framework-Icon-Discard"));
          Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAllAvailable),
              execute: (a, o) => SelectAllAvailable(),
              canExecute: (a, o) => TruckTypesAvailableList.Any(),
              brushResourceKey: "CODE.Framework-Icon-SelectAll"));
          // Add is the reverse of Remove: it moves the selected unavailable entries back into the
          // available list.
          Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add),
              execute: (a, o) => AddSelected(),
              canExecute: (a, o) => SelectedTruckTypesNotAvailable.Any(),
              brushResourceKey: "CODE.Framework-Icon-Switch"));
          Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAllUnavailable),
              execute: (a, o) => SelectAllUnavailable(),
              canExecute: (a, o) => TruckTypesNotAvailableList.Any(),
              brushResourceKey: "CODE.Framework-Icon-SelectAll"));
          // Save and Cancel have no canExecute check, so they can run whatever the list contents
          // are.
          Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save),
              execute: (a, o) => SaveData(),
              brushResourceKey: "CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel),
                    execute: (a, o) => this.Cancel(null),
                    brushResourceKey: "CODE.Framework-Icon-ClosePane"));

  
        }


    private void OnTruckTypesAvailableListChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // The self-assignment is there only to run the setter's InvalidateAllActions. NotifyChanged
      // is raised explicitly because the property still holds the same instance.
      TruckTypesAvailableList = TruckTypesAvailableList;
      NotifyChanged("TruckTypesAvailableList");
    }
    private void OnSelectedTruckTypesAvailableChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      SelectedTruckTypesAvailable = SelectedTruckTypesAvailable;
      NotifyChanged("SelectedTruckTypesAvailable");
    }
    private void OnTruckTypesNotAvailableListChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      TruckTypesNotAvailableList = TruckTypesNotAvailableList;
      NotifyChanged("TruckTypesNotAvailableList");
    }
    private void OnSelectedTruckTypesNotAvailableChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      SelectedTruckTypesNotAvailable = SelectedTruckTypesNotAvailable;
        NotifyChanged("SelectedTruckTypesNotAvailable");
    }
    private void RemoveSelected()
    {
      // Works on a ToList copy so the selection collection can change while entries move without
      // breaking the enumeration. Moved entries are appended to the end of the other list in
      // selection order and are not removed from SelectedTruckTypesAvailable here. For example,
      // selecting B then A appends B and then A to the unavailable list.
      SelectedTruckTypesAvailable.ToList().ForEach(itm =>
        {
          TruckTypesAvailableList.Remove(itm);
          TruckTypesNotAvailableList.Add(itm);
        });
    }
    private void AddSelected()
    {
      // Mirror of RemoveSelected: selected unavailable entries are moved from the unavailable list
      // to the end of the available list.
      SelectedTruckTypesNotAvailable.ToList().ForEach(itm =>
      {
        TruckTypesNotAvailableList.Remove(itm);
        TruckTypesAvailableList.Add(itm);
      });
    }
    private void SelectAllAvailable()
    {
      // Adding to the selection raises CollectionChanged on the selection collection, not on the
      // list being enumerated, so the loop is not broken by its own additions. Items already
      // selected are skipped, so the selection holds no duplicates.
      foreach (var r in TruckTypesAvailableList)
      {
        if (!SelectedTruckTypesAvailable.Contains(r))
          SelectedTruckTypesAvailable.Add(r);
      }
    }
    private void SelectAllUnavailable()
    {
      // Mirror of SelectAllAvailable for the unavailable list, again skipping entries that are
      // already selected.
      foreach (var r in TruckTypesNotAvailableList)
      {
        if (!SelectedTruckTypesNotAvailable.Contains(r))
          SelectedTruckTypesNotAvailable.Add(r);
      }
    }
    
    /// <summary>
    /// Handles querying the service and building the list display
    /// </summary>
    private void LoadData(Guid id)
    {
        // An empty id means a new container type. Nothing is fetched for it, and every truck type
        // starts out unavailable.
        if (id != Guid.Empty)
        {
            // The first delegate makes the service call and the second handles its response, which
            // carries a Success flag and failure information.
            AsyncWorker.Execute(() => GetDispatchContainerType(new GetDispatchContainerTypeRequest { TypeId = id }),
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

          GetAllTruckTypes();          
        }
        // Runs right after the load is started, not from inside the response handler, so it does
        // not wait for the loaded data.
        NotifyChanged("");
    }

    //Goes back to service to get the container type
    private static GetDispatchContainerTypeResponse GetDispatchContainerType(GetDispatchContainerTypeRequest request)
    {
      // The "as" cast turns a null result or a result of another type into null. It is then
      // replaced with a populated null response, so callers always get an object to check Success
      // on.
      var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetDispatchContainerType(request)) as GetDispatchContainerTypeResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeResponse>();
      return response;
    }

    /// <summary>
    /// Takes response from service and populates the UI with service data
    /// </summary>
    /// <param name="response">The response.</param>
    private void LoadDataImplementation(GetDispatchContainerTypeResponse response)
    {
      // The mapping must come first because the filters below compare against ContainerType.Id.
      Mapper.Map(response.ContainerType, ContainerType);
      // Truck types whose RelatedContainerTypes include this container type's Id go into the
      // available list.
      foreach (var type in response.AllTruckTypes.Where(type => type.RelatedContainerTypes.Contains(ContainerType.Id)).ToList())
      {
        TruckTypeDataViewModel tt = new TruckTypeDataViewModel();
        Mapper.Map(type, tt);
        TruckTypesAvailableList.Add(tt);
      }
      // Every other truck type goes into the unavailable list; the Count==0 test is already
      // covered by the !Contains test, so each truck type lands in exactly one list. For example,
      // when editing container C with T1 related to {C}, T2 related to {} and T3 related to {D},
      // T1 is available while T2 and T3 are unavailable.
      foreach (var type in response.AllTruckTypes.Where(type => type.RelatedContainerTypes.Count==0 || !type.RelatedContainerTypes.Contains(ContainerType.Id)).ToList())
      {
        TruckTypeDataViewModel tt = new TruckTypeDataViewModel();
        Mapper.Map(type, tt);
        TruckTypesNotAvailableList.Add(tt);
      }
      // Replaces the icon model with one built from the response's IconColor, after the mapping
      // above.
      ContainerType.IconModel = new IconDataViewModel(AddressType.Address) { IconColor = response.ContainerType.IconColor };
    }

    //if new - get truck types
    private void GetAllTruckTypes()
    {
      AsyncWorker.Execute(() => GetTruckTypeList(new GetTruckTypeListRequest()),
          response =>
          {
            if (response.Success)
            {
              // For a new container type every truck type is put in the unavailable list. A
              // failure here is shown as a status message, not a message box.
              foreach (var tt in response.TruckTypes)
              {
                TruckTypeDataViewModel tType = new TruckTypeDataViewModel();
                Mapper.Map(tt, tType);
                TruckTypesNotAvailableList.Add(tType);
              }
            }
            else
              StatusMessageHelper.Show(response.FailureInformation);
          }, this);
    }

    //Goes back to service to get the truck type list
    private static GetTruckTypeListResponse GetTruckTypeList(GetTruckTypeListRequest request)
    {
      var response = new ServiceHelper().Call((IBackOfficeService service) => service.GetTruckTypeList(request)) as GetTruckTypeListResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<GetTruckTypeListResponse>();
      return response;
    }

    private void SaveData()
    {
      // Only the Ids in the available list count as related truck types. Unavailable entries are
      // not sent at all.
      var tlist = TruckTypesAvailableList.Select(itm => itm.Id).ToList();
      ContainerTypeInformation ct = new ContainerTypeInformation();
      Mapper.Map(ContainerType, ct);
      // Assigned after Mapper.Map so this list replaces any RelatedTruckTypes value the mapping
      // produced. For example, if T1 and T4 are available, the request carries exactly [T1.Id,
      // T4.Id].
      ct.RelatedTruckTypes = tlist;
      AsyncWorker.Execute(() => SaveDispatchContainerType(new SaveDispatchContainerTypeRequest { ContainerType = ct }),
          response =>
          {
            if (response.Success)
            {
              // The view closes only on success. On failure it stays open with the edits still in
              // place after the error is shown.
              Controller.CloseViewForModel(this);
            }
            else
            {
              MessageBoxHelper.ShowError(response.FailureInformation);
            }
          }, this);
    }

    //Goes back to service to save the container type
    private static SaveDispatchContainerTypeResponse SaveDispatchContainerType(SaveDispatchContainerTypeRequest request)
    {
      // Same null-response pattern as the other service calls, so the response handler can always
      // read Success.
      var response = new ServiceHelper().Call((IBackOfficeService service) => service.SaveDispatchContainerType(request)) as SaveDispatchContainerTypeResponse;
      if (response == null)
        response = ServiceHelper.PopulateNullResponse<SaveDispatchContainerTypeResponse>();
      return response;
    }
  }
}
