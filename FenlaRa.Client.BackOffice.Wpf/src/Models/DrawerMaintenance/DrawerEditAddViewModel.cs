/*
 * Backs the WPF screen that adds or edits one cash drawer. The constructor builds an empty
 * DrawerModel with the given id, then LoadData requests the combo lists and the currency list. Its
 * callback fills DrawerList, YardList and CurrencyCollection, then calls LoadDrawerData. For a
 * non-empty id, LoadDrawerData fetches the stored drawer, maps it into the existing Drawer and
 * calls RefreshSelections. That lines the selected combo items up with the drawer's ids, which is
 * why the lists are filled first. Save maps Drawer into a request, and Save and Delete each close
 * the view when the service reports success.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance.Models;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

// ReSharper disable once CheckNamespace
namespace FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance
{
    /// <summary>
    /// Holds the drawer being edited, the lookup lists its combos bind to, and read-only status
    /// fields shown from the last service load.
    /// </summary>
    public class DrawerEditAddViewModel: ViewModel
  {

    /// <summary>
    /// Combo item for a drawer type; SetDrawerTypes fills Id and DrawerType from the service's
    /// DrawerTypeListInformation.
    /// </summary>
    public class DrawerListComboViewModel
    {
      /// <summary>
      /// A fresh Guid and empty name give a placeholder item that cannot match Guid.Empty and never
      /// reads as "CDU".
      /// </summary>
      public DrawerListComboViewModel()
      {
        Id = Guid.NewGuid();
        DrawerType = string.Empty;
      }

      public string DrawerType { get; set; }
      public Guid Id { get; set; }
    }

    /// <summary>
    /// Combo item for a yard, built in SetYards from each YardListInformation's Id and Name.
    /// </summary>
    public class YardListComboViewModel
    {
      public YardListComboViewModel()
      {
        Id = Guid.NewGuid();
        Name = string.Empty;
      }

      public Guid Id { get; set; }
      public string Name { get; set; }
    }

    /// <summary>
    /// Captions for the view; each property calls Helper.GetTextOptionsText on every read rather
    /// than storing the text.
    /// </summary>
    public class DrawerEditLabels
    {
      public string ActiveDisplay => Helper.GetTextOptionsText(TextBindingName.ActiveUpperCase);
      public string InactiveDisplay => Helper.GetTextOptionsText(TextBindingName.Inactive);
      public string ViewTitle => Helper.GetTextOptionsText(TextBindingName.DrawerMaintenance);
      public string NameDisplay => Helper.GetTextOptionsText(TextBindingName.Name);
      public string DescriptionDisplay => Helper.GetTextOptionsText(TextBindingName.Description);
      public string LogableDisplay => Helper.GetTextOptionsText(TextBindingName.Logable);
      public string YardDisplay => Helper.GetTextOptionsText(TextBindingName.Yard);
      public string DrawerTypeDisplay => Helper.GetTextOptionsText(TextBindingName.Type);
      public string DeviceIdDisplay => Helper.GetTextOptionsText(TextBindingName.DeviceId);
      public string CurrencyDisplay => Helper.GetTextOptionsText(TextBindingName.Currency);
      public string CurrentStatusDisplay => Helper.GetTextOptionsText(TextBindingName.CurrentStatus);
      public string UserDisplay => Helper.GetTextOptionsText(TextBindingName.User);
      public string LastDateClosedDisplay => Helper.GetTextOptionsText(TextBindingName.LastDateClosed);
      public string BegininningBalanceDisplay => Helper.GetTextOptionsText(TextBindingName.BeginBalance);
      public string LastAtmSequenceNumberDisplay => Helper.GetTextOptionsText(TextBindingName.LastAtmSequenceNumber);
      public string GeneralInformation => Helper.GetTextOptionsText(TextBindingName.GeneralInformation);
      public string IsMultiUserLabel => Helper.GetTextOptionsText(TextBindingName.IsMultiDrawer);
    }

    /// <summary>
    /// _isAdd must be set before LoadData because LoadDrawerData reads it, and Initialize must run
    /// first because the load callbacks write into Drawer and the lists it creates. The OK action
    /// runs Save, and the close action closes the view without saving.
    /// </summary>
    public DrawerEditAddViewModel(Guid id, bool isAdd = false)
    {
      _isAdd = isAdd; 
      Initialize(id);
      LoadData();
      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.OkCommand), false, (a, o) => Save(), null, brushResourceKey: "CODE.Framework-Icon-Save"));
      Actions.Add(new CloseCurrentViewAction(this, "Close"));
    }
   
    /// <summary>
    /// True after Initialize and set to false once an existing drawer loads; the plain setter
    /// raises no notification, so LoadDrawerData raises it itself.
    /// </summary>
    public bool CanChangeYard { get; set; }

    public CashDrawerModel CashDrawer
    {
      get => _cashDrawer;
      set 
      { 
        _cashDrawer = value;
        NotifyChanged("CashDrawer");
      }
    }

    public ObservableCollection<CurrencyInformation> CurrencyCollection
    {
      get => _currencyCollection;
      set {
        _currencyCollection = value;
        NotifyChanged("CurrencyCollection");
      }
      
    }

    public string CurrentDrawerStatus
    {
      get => _currencyDrawerStatus;
      set
      {
        _currencyDrawerStatus = value;
        NotifyChanged("CurrentDrawerStatus");
      }
    }

    public string CurrentUser
    {
      get => _currentUser;
      set
      {
        _currentUser = value;
        NotifyChanged("CurrentUser");
      }
    }

    public DrawerModel Drawer
    {
      get => _drawer;
      set 
      { 
        _drawer = value;
        NotifyChanged("Drawer");
      }
    }

    public ObservableCollection<DrawerListComboViewModel> DrawerList
    {
      get => _drawerList;
      set => _drawerList = value;
    }

    public ObservableCollection<DrawerTypeListInformation> DrawerTypeList
    {
      get => _drawerTypeList;
      set => _drawerTypeList = value;
    }

      /// <summary>
      /// Returns true only when the selected type's name is exactly "CDU". For any other non-null
      /// type the getter also empties Drawer.DeviceId, so reading it after switching away from a
      /// CDU type wipes the stored device id. A null selection returns false and leaves DeviceId
      /// untouched.
      /// </summary>
      public bool EnableDeviceId
    {
      get
      {
        if (SelectedDrawerType == null)
          return false;

        if (SelectedDrawerType.DrawerType == "CDU")
          return true;

        Drawer.DeviceId = string.Empty;
        return false;
      }
    }

    public DateTime LastClosingDate
    {
      get => _lastClosingDate;
      set
      {
        _lastClosingDate = value;
        NotifyChanged("LastClosingDate");
      }
    }

    public string LastTransaction
    {
      get => _lastTransaction;
      set
      {
        _lastTransaction = value;
        NotifyChanged("LastTransaction");
      }
    }

    /// <summary>
    /// Builds a new list from the LogableType enum on every read.
    /// </summary>
    public List<EnumsForBinding<LogableType>> LogableList => EnumSupport.GetEnumForBinding<LogableType>();

    /// <summary>
    /// Read only by CanDelete, where zero usages means the drawer may be deleted.
    /// </summary>
    public int NumberOfUsages { get; set; }

    public CurrencyInformation SelectedCurrency
    {
      get => _selectedCurrency;
      set
      {
        _selectedCurrency = value;
        NotifyChanged("SelectedCurrency");
      }
    }

    public DrawerListComboViewModel SelectedDrawerType
    {
      get => _selectedDrawerType;
      set
      {
        _selectedDrawerType = value;
        NotifyChanged("SelectedDrawerType");
        // Raising this makes bindings re-read EnableDeviceId, which is also when a non-CDU type
        // clears DeviceId.
        NotifyChanged("EnableDeviceId");
      }
    }

    public LogableType SelectedLogable
    {
      get => _selectedLogable;
      set
      {
        _selectedLogable = value;
        NotifyChanged("SelectedLogable");
        // Copies the enum choice into Drawer.Logable as an int so Save sends it; skipped while
        // Drawer has not been created.
        if (Drawer != null)
          Drawer.Logable = (int) value;
      }
    }

    public YardListComboViewModel SelectedYard
    {
      get => _selectedYard;
      set 
      { 
        _selectedYard = value;
        NotifyChanged("SelectedYard");
      }
    }

    public ObservableCollection<YardListComboViewModel> YardList
    {
      get => _yardList;
      set => _yardList = value;
    }


    public DrawerEditLabels Labels { get; set; }

    /// <summary>
    /// Sends only the drawer's Id. On success the view closes; otherwise the failure text appears
    /// as an error status message and the view stays open.
    /// </summary>
    public void Delete()
    {
      AsyncWorker.Execute(() => DeleteDrawer(new DeleteDrawerRequest
                                             {
                                               Id = Drawer.Id
                                             }), response =>
                                             {
                                               if (response.Success)
                                               {
                                                 Controller.CloseViewForModel(this);
                                               }
                                               else
                                               {
                                                 StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                                               }
                                             }, this, ModelStatus.Error);
    }

    /// <summary>
    /// Runs from LoadData's callback after the lists are filled. With an empty id there is nothing
    /// to fetch: in add mode the drawer gets a new Guid so Save sends a real id, while edit mode
    /// with an empty id keeps Guid.Empty.
    /// </summary>
    public void LoadDrawerData() 
    {
      if (Drawer.Id != Guid.Empty)
      {
        AsyncWorker.Execute(() => GetDrawer(new GetDrawerRequest
                                            {
                                              Id = Drawer.Id
                                            }), response =>
                                                {
                                                  if (response.Success)
                                                  {
                                                    // Maps onto the existing Drawer instance instead of
                                                    // replacing it, so the Alert handler attached in
                                                    // Initialize stays subscribed.
                                                    Mapper.Map(response.Drawer, Drawer);
                                                    CurrentDrawerStatus = response.Drawer.CurrentDrawerStatus.ToString();
                                                    CurrentUser = response.Drawer.CurrentUser;
                                                    CashDrawer.BeginingBalance = response.Drawer.BeginingBalance;
                                                    LastClosingDate = response.Drawer.LastClosingDate;
                                                    LastTransaction = response.Drawer.LastTransaction;
                                                    // Setting this through the property also writes the
                                                    // value back into Drawer.Logable.
                                                    SelectedLogable = (LogableType) response.Drawer.Logable;
                                                    // A drawer with no currency falls back to the yard's
                                                    // default currency before RefreshSelections picks
                                                    // the selected item.
                                                    if (!Drawer.CurrencyId.HasValue)
                                                      Drawer.CurrencyId = YardOptions.CurrencyId;
                                                    Drawer.IsDisabled = response.Drawer.IsDisabled;
                                                    // Runs after mapping so the combos show the ids just
                                                    // loaded, not the placeholders.
                                                    RefreshSelections();
                                                    
                                                    CanChangeYard = false;
                                                    NotifyChanged("CanChangeYard");
                                                  }
                                                  else
                                                  {
                                                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                                                  }
                                                }, this, ModelStatus.Saving);
      }
      else
      {
        if (_isAdd)
          Drawer.Id = Guid.NewGuid();
      }
    }

    /// <summary>
    /// The mapping runs inside the worker delegate, so the request carries Drawer's values as they
    /// are when the worker runs. A failure shows a message box and leaves the view open for
    /// correction.
    /// </summary>
    public void Save()
    {
      AsyncWorker.Execute(() => 
      {
        var requestVariable = new SaveDrawerRequest();
        Mapper.Map(Drawer, requestVariable.Drawer);
        return SaveDrawer(requestVariable);
      }, response =>
        {
          if (response.Success)
          {
            Controller.CloseViewForModel(this);
          }
          else
          {
            MessageBoxHelper.ShowError(response.FailureInformation);
          }
        }, this, ModelStatus.Error);
    }

    /// <summary>
    /// Each service wrapper calls one IBackOfficeService operation through a new ServiceHelper. A
    /// null result, or one not of the expected response type, is replaced by the response
    /// PopulateNullResponse builds.
    /// </summary>
    private static DeleteDrawerResponse DeleteDrawer(DeleteDrawerRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteDrawer(request)) as DeleteDrawerResponse ?? ServiceHelper.PopulateNullResponse<DeleteDrawerResponse>();
    }

    private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse ?? ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
    }

    private static GetDrawerResponse GetDrawer(GetDrawerRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDrawer(request)) as GetDrawerResponse ?? ServiceHelper.PopulateNullResponse<GetDrawerResponse>();
    }

    private static GetDrawerComboListsResponse GetDrawerComboLists(GetDrawerComboListsRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetDrawerComboLists(request)) as GetDrawerComboListsResponse ?? ServiceHelper.PopulateNullResponse<GetDrawerComboListsResponse>();
    }

    private static SaveDrawerResponse SaveDrawer(SaveDrawerRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveDrawer(request)) as SaveDrawerResponse ?? ServiceHelper.PopulateNullResponse<SaveDrawerResponse>();
    }

    /// <summary>
    /// True only when NumberOfUsages is zero.
    /// </summary>
    private bool CanDelete()
    {
      return NumberOfUsages == 0;
    }

    /// <summary>
    /// Handles Drawer.Alert, subscribed in Initialize. Only LastFiveMinutes re-runs
    /// RefreshSelections; every other alert type is ignored.
    /// </summary>
    private void DrawerAlert(object sender, AlertEventArgs alertEventArgs)
    {
      var alertType = alertEventArgs.AlertType;
      switch (alertType)
      {
        case AlertType.LastFiveMinutes:
          RefreshSelections();
          break;
      }
    }

    /// <summary>
    /// Resets the display fields and creates the Drawer with the caller's id, leaving a blank
    /// CashDrawer whose BeginingBalance a later load fills.
    /// </summary>
    private void Initialize(Guid id)
    {
      LastTransaction = string.Empty;
      LastClosingDate = DateTime.Now;
      CurrentDrawerStatus = string.Empty;
      CurrentUser = string.Empty;
      CanChangeYard = true;
      SelectedCurrency = null;
      CurrencyCollection = new ObservableCollection<CurrencyInformation>();
      Labels = new DrawerEditLabels();
      Drawer = new DrawerModel
                {
                  Id = id    
                };
      Drawer.Alert += DrawerAlert;
      CashDrawer = new CashDrawerModel();
    }

    /// <summary>
    /// Both responses arrive in one callback, and each failure shows its own warning.
    /// LoadDrawerData runs afterwards even if a list failed, so the drawer still loads and
    /// selections match against whatever lists exist.
    /// </summary>
    private void LoadData()
    {
      AsyncWorker.Execute(() => GetDrawerComboLists(new GetDrawerComboListsRequest()), () => GetCurrencyList(new GetCurrencyListRequest()), (r1, r2) =>{
        if (r1.Success)
        {
          SetDrawerTypes(r1.DrawerTypes);
          SetYards(r1.YardList);
        }
        else
        {
          StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Warning);
        }

        if (r2.Success)
        {
          SetCurrencyList(r2.CurrencyList);
        }
        else
        {
          StatusMessageHelper.Show(r2.FailureInformation, ApplicationStatus.Warning);
        }

        LoadDrawerData();
      } , this, ModelStatus.Saving);
    }


    /// <summary>
    /// Each selection is the first list item whose Id equals the matching id on Drawer; no match
    /// sets the selection to null. For the drawer type, DrawerList is the list searched.
    /// </summary>
    private void RefreshSelections()
    {
      if (CurrencyCollection != null)
        SelectedCurrency = CurrencyCollection.FirstOrDefault(c =>c.Id == Drawer.CurrencyId);

      if (YardList != null)
        SelectedYard = YardList.FirstOrDefault(y => y.Id == Drawer.YardId);

      if (DrawerTypeList != null)
        SelectedDrawerType = DrawerList.FirstOrDefault(t => t.Id == Drawer.DrawerTypeId);
    }

    /// <summary>
    /// Replacing the collection through its setter notifies the view of the new list. The selection
    /// made here uses whatever CurrencyId Drawer has before its own load, and RefreshSelections
    /// repeats it afterwards.
    /// </summary>
    private void SetCurrencyList(IEnumerable<CurrencyInformation> currencyList)
    {
      CurrencyCollection.Clear();
      CurrencyCollection = currencyList.ConvertToObservableType<CurrencyInformation, CurrencyInformation>();
      SelectedCurrency = CurrencyCollection.FirstOrDefault(c =>c.Id == Drawer.CurrencyId);
    }

    /// <summary>
    /// Appends one combo item per type to DrawerList, which is not cleared first.
    /// </summary>
    private void SetDrawerTypes(IEnumerable<DrawerTypeListInformation> drawerTypes)
    {
      foreach (var r in drawerTypes)
      {
        var item = new DrawerListComboViewModel
                   {
                     Id = r.Id,
                     DrawerType = r.DrawerType
                   };
        DrawerList.Add(item);
      }
    }

    /// <summary>
    /// Appends one combo item per yard to YardList, which is not cleared first.
    /// </summary>
    private void SetYards(IEnumerable<YardListInformation> yards)
    {
      foreach (var y in yards)
      {
        var item = new YardListComboViewModel
                   {
                     Id = y.Id,
                     Name = y.Name
                   };
        YardList.Add(item);
      }
    }

    private CashDrawerModel _cashDrawer;
    private ObservableCollection<CurrencyInformation> _currencyCollection;
    private ObservableCollection<DrawerListComboViewModel> _drawerList = new ObservableCollection<DrawerListComboViewModel>();
    private ObservableCollection<DrawerTypeListInformation> _drawerTypeList = new ObservableCollection<DrawerTypeListInformation>(); 
    private string _currencyDrawerStatus;
    private DrawerModel _drawer;
    private bool _isActive;
    private bool _isDisabled;
    /// <summary>
    /// The selected type and yard start as placeholder items rather than null, so until a real type
    /// is chosen EnableDeviceId sees a non-null type with an empty name.
    /// </summary>
    private DrawerListComboViewModel _selectedDrawerType = new DrawerListComboViewModel();
    private YardListComboViewModel _selectedYard = new YardListComboViewModel();
    private ObservableCollection<YardListComboViewModel> _yardList = new ObservableCollection<YardListComboViewModel>();
    private CurrencyInformation _selectedCurrency;
    private LogableType _selectedLogable;
    private string _currentUser;
    private DateTime _lastClosingDate;
    private string _lastTransaction;
    /// <summary>
    /// Set once in the constructor and read only by LoadDrawerData to decide whether an empty id
    /// gets a new Guid.
    /// </summary>
    private bool _isAdd;
  }
  
}
