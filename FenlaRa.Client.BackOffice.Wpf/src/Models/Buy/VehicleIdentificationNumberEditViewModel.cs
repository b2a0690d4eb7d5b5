/*
 * Edits the vehicle identification number rows attached to one ticket item and saves them all back
 * in a single request. The constructor puts three loaders in LoadQueue and starts the first:
 * lookup lists, then VIN rows, then customer details. The combo-list and row loaders call Next
 * when they finish, which starts the following step. Rows come either from a list passed to the
 * constructor or from the service by TicketItemsId. Toolbar actions print or preview a report for
 * the selected row, save, or cancel, and two bindable commands add or remove rows. Every service
 * call goes through a static wrapper that substitutes ServiceHelper.PopulateNullResponse when no
 * typed response comes back.
 */
#region Using Directives

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Vehicle;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
  /// <summary>
  ///     The view model that represents Vehicle Identification Numbers.
  /// </summary>
  public class VehicleIdentificationNumberEditViewModel : ViewModel, IViewModelExtended
  {
    #region Private Fields

    /// <summary>
    /// Rows shown and edited in the view; SaveData maps every row in this collection into the save
    /// request, including rows RemoveVinRow has only marked DNEToState.
    /// </summary>
    ObservableCollection<VehicleIdentificationNumberDataViewModel> _vinList;
    /// <summary>
    /// Set only when the constructor receives a list; when non-null, LoadData copies these rows
    /// instead of querying the service by TicketItemsId.
    /// </summary>
    ObservableCollection<VehicleIdentificationNumberDataViewModel> _existingVinList;
    VehicleIdentificationNumberDataViewModel _selectedVin;

    ViewAction _addVinRowCommand;
    ViewAction _removeVinRowCommand;



    #endregion
    #region Public Properties

    /// <summary>
    /// Replaced with an empty list at the start of each SaveData; after a successful save, any
    /// entries it holds are listed in a message before the view closes.
    /// </summary>
    public List<string> InvalidVins;

    /// <summary>
    /// Holds the load steps still to run. Next takes one step at a time, and the steps chain by
    /// calling Next from their own completion callbacks, so the queue is never drained in a loop.
    /// </summary>
    public ConcurrentQueue<Action> LoadQueue { get; set; }

    /// <summary>
    /// Null until LoadCustomerInfo succeeds; PrintVinReport returns without doing anything while it
    /// is null.
    /// </summary>
    public BasicCustomerInformation CustomerInformation { get; set; }
    /// <summary>
    /// Builds the load actions.
    /// </summary>
    private void BuildLoadActions()
    {
      // A new queue on each build; the enqueue order below is the load order.
      LoadQueue = new ConcurrentQueue<Action>();

      LoadQueue.Enqueue(LoadComboLists);

      LoadQueue.Enqueue(LoadData);

      // Last step: LoadCustomerInfo never calls Next, so the chain ends here.
      LoadQueue.Enqueue(LoadCustomerInfo);
    }

    /// <summary>
    ///   Gets the customer for ticket item.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns> Customer for an item on the ticket</returns>
    private static GetCustomerForTicketItemResponse GetCustomerForTicketItem(GetCustomerForTicketItemRequest request)
    {
      var service = new ServiceHelper();
      // The result is cast with as, so a null or differently typed result becomes null and is
      // replaced by PopulateNullResponse. Callers can then read Success without a null check; the
      // other service wrappers in this class follow the same pattern.
      var response = service.Call<IBackOfficeService>(
          service1 => service1.GetCustomerForTicketItem(request)) as GetCustomerForTicketItemResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetCustomerForTicketItemResponse>();
      }

      return response;
    }

    /// <summary>
    ///   Loads the customer information.
    /// </summary>
    private void LoadCustomerInfo()
    {
      // The service call runs through AsyncWorker and the second delegate handles the response. On
      // failure an error status is shown and CustomerInformation stays null, which later turns
      // printing into a no-op.
      AsyncWorker.Execute(
          () => GetCustomerForTicketItem(new GetCustomerForTicketItemRequest
          {
            TicketItemId = TicketItemsId
          }),
          (GetCustomerForTicketItemResponse response) =>
          {
            if (response.Success)
            {
              CustomerInformation = response.CustomerInformation;
            }
            else
            {
              StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
            }
          }, this);
    }

    /// <summary>
    ///   Does the Next task on the Queue.
    /// </summary>
    private void Next()
    {
      Action tempAction;

      // An empty queue is a no-op, so a Next call after the last step does nothing.
      if (LoadQueue.TryDequeue(out tempAction))
      {
        tempAction();
      }
    }

    /// <summary>
    /// The lookup lists start empty and are only appended to, by LoadComboLists and the Add
    /// methods. PrintVinReport resolves a row's ids to display text through them.
    /// </summary>
    private ObservableCollection<UserDefinedComboListViewModel> _vehicleColorList = new ObservableCollection<UserDefinedComboListViewModel>();
    private List<VehicleMakeComboListViewModel> _vehicleMakeList = new List<VehicleMakeComboListViewModel>();
    private List<VehicleModelComboListViewModel> _vehicleModelList = new List<VehicleModelComboListViewModel>();
    private ObservableCollection<UserDefinedComboListViewModel> _vehicleBodyList = new ObservableCollection<UserDefinedComboListViewModel>();

    #endregion

    #region Constructor

    /// <summary>
    ///   Initializes a new instance of the <see cref="VehicleIdentificationNumberEditViewModel" /> class.
    /// </summary>
    /// <param name="id">The ticket item identifier.</param>
    /// <param name="vinList">The vin list.</param>
    public VehicleIdentificationNumberEditViewModel(Guid id, ObservableCollection<VehicleIdentificationNumberDataViewModel> vinList = null)
    {
      // TicketItemsId must be set before Next runs, because LoadData and LoadCustomerInfo read it
      // when their turn comes.
      TicketItemsId = id;
      VinList = new ObservableCollection<VehicleIdentificationNumberDataViewModel>();

      // While this is true, a successful LoadComboLists calls Next. LoadData clears it, so only
      // the first combo-list load advances the queue.
      InitialLoad = true;

      // We are going to load the data passed in rather than hit the DataBase
      if (vinList != null)
      {
        _existingVinList = vinList;
      }

      BuildLoadActions();
      // Starts only the first step, LoadComboLists; the rest run as each earlier step calls Next.
      Next();

      LoadActions();
    }

    #endregion

    #region Load Actions

    /// <summary>
    ///   Loads the actions.
    /// </summary>
    private void LoadActions()
    {
      // Print does nothing unless a row is selected, customer info has loaded and the computer
      // settings enable the VIN form report; see PrintVinReport.
      Actions.Add(new ViewAction(textValue: Helper.GetTextOptionsText(TextBindingName.Print),
          action: (a, o) => PrintVinReport(),
          iconResource: "CODE.Framework-Icon-Print"));

      Actions.Add(new ViewAction(textValue: Helper.GetTextOptionsText(TextBindingName.Save),
          action: (a, o) =>
          {
            SaveData();
          },
          iconResource: "CODE.Framework-Icon-Save"));

      Actions.Add(new ViewAction(textValue: Helper.GetTextOptionsText(TextBindingName.Cancel),
          action: (a, o) => ViewModelExtensions.Cancel(this),
          iconResource: "CODE.Framework-Icon-ClosePane"));

      // These two are exposed as bindable properties rather than toolbar entries; their setters
      // raise change notifications for the view.
      AddVinRowCommand = new ViewAction(action: (a, o) => AddVinRow());
      RemoveVinRowCommand = new ViewAction(action: (a, o) => RemoveVinRow());
    }

    /// <summary>
    ///   Gets the report information
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns> The Report to be printed</returns>
    private static GetReportInfoResponse GetReportInfo(GetReportInfoRequest request)
    {
      var service = new ServiceHelper();
      var response = service.Call<IBackOfficeService>(
          svc => svc.GetReportInfo(request)) as
          GetReportInfoResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetReportInfoResponse>();
      }

      return response;
    }

    /// <summary>
    ///   Prints the vin report.
    /// </summary>
    private void PrintVinReport()
    {
      // Each guard returns silently, with no message: no selected row, customer info not loaded or
      // failed, no configured report id, printing turned off, or no report definition from the
      // service.
      if (SelectedVin == null || CustomerInformation == null)
      {
        return;
      }

      if (ComputerSettings.VinFormReportId == null || ComputerSettings.VinFormIsPrint == false)
      {
        return;
      }

      // Called directly rather than through AsyncWorker, so this method waits for the service
      // reply before the dialog appears.
      var response = GetReportInfo(new GetReportInfoRequest
      {
        ReportId = ComputerSettings.VinFormReportId.Value
      });

      if (!response.Success || response.ReportInfo == null)
      {
        return;
      }

      // Yard details come from YardOptions and row details from SelectedVin as they are at this
      // moment; the customer id comes from the loaded CustomerInformation.
      var vinModel = new VinReportModel
      {
        CustomerInformation = CustomerInformation,
        YardInformation = new YardInformation
        {
          Id = YardOptions.YardId,
          YardName = YardOptions.YardName,
          DealerIdentifier = YardOptions.YardDealerId,
          City = YardOptions.YardCity,
          State = YardOptions.YardState,
          Zip = YardOptions.YardZip,
          Address1 = YardOptions.YardAddress1,
          Address2 = YardOptions.YardAddress2,
        },

        VinModel = new VinModel
        {
          Id = SelectedVin.Id,
          VehicleIdNumber = SelectedVin.VehicleIdNumber,
          Year = SelectedVin.Year,
          CustomerId = CustomerInformation.Id,
          YardId = YardOptions.YardId,
          TitleNumber = SelectedVin.TitleNumber,
          TitleState = SelectedVin.TitleState,
          IsTitleReceived = SelectedVin.IsTitleReceived
        }
      };

      // RetrieveMake
      var make = VehicleMakeList.FirstOrDefault(m => m.Id == SelectedVin.VehicleMakeId);
      // Ids are resolved to text through the loaded lookup lists. An id with no matching entry
      // leaves that field unset on the report model. For example, a make id that is absent from
      // VehicleMakeList prints no make.
      if (make != null)
      {
        vinModel.VinModel.Make = make.Make;
      }
      // RetrieveModel
      var model = VehicleModelList.FirstOrDefault(m => m.Id == SelectedVin.VehicleModelId);
      if (model != null)
      {
        vinModel.VinModel.Model = model.Model;
      }

      // RetrieveBody
      var body = VehicleBodyList.FirstOrDefault(m => m.Id == SelectedVin.BodyStyleId);
      if (body != null)
      {
        vinModel.VinModel.Body = body.CodeValue;
      }

      // Body and color contribute their CodeValue, while make and model contribute their Make and
      // Model text.
      var color = VehicleColorList.FirstOrDefault(m => m.Id == SelectedVin.ColorId);
      if (color != null)
      {
        vinModel.VinModel.Color = color.CodeValue;
      }

      // Both handlers capture the same vinModel and response built above, so Preview and Print use
      // identical data. Each one acts only when its sender is a MessageBoxViewAction.
      var messageBoxActions = new List<IViewAction>
      {
        new MessageBoxViewAction("Preview", false, (a2, o2) =>
        {
          var a = a2 as MessageBoxViewAction;
          if (a != null)
          {
            PreviewReport(vinModel, response);
          }
        }),
        new MessageBoxViewAction("Print", false, (a3, o3) =>
        {
          var a = a3 as MessageBoxViewAction;
          if (a != null)
          {
            PrintReport(vinModel, response);
          }
        })
      };

      // Nothing is printed or previewed until the user picks one of the two actions in this
      // dialog.
      MessageBoxHelper.ShowQuestion("Print or Preview the report", "Print", MessageBoxButtons.OK, actions: messageBoxActions);
    }

    /// <summary>
    ///   Previews the report.
    /// </summary>
    /// <param name="vinReportModel">The vin report model.</param>
    /// <param name="response">The response.</param>
    private void PreviewReport(VinReportModel vinReportModel, GetReportInfoResponse response)
    {
      // Show the report
      Controller.Action("Report", "Preview", new
      {
        VinModel = vinReportModel,
        response.ReportInfo.Definition,
        response.ReportInfo.TypeName,
        response.ReportInfo.Name
      });
    }

    /// <summary>
    ///   Prints the report.
    /// </summary>
    /// <param name="vinReportModel">The vin report model.</param>
    /// <param name="response">The response.</param>
    private void PrintReport(VinReportModel vinReportModel, GetReportInfoResponse response)
    {
      // The printer name and copy count come from the computer settings and are passed to the
      // print job as named text parameters; the copy count is converted to text.
      var reportParameters = new List<ReportParameterViewModel>
      {
        new ReportParameterViewModel
        {
          ParameterName = "printer",
          TextValue = ComputerSettings.VinFormPrinter
        },
        new ReportParameterViewModel
        {
          ParameterName = "numberprintcopies",
          TextValue = ComputerSettings.VinFormPrintCopies.ToString()
        }
      };

      var printJob = new PrintJob(response.ReportInfo.Definition, response.ReportInfo.TypeName,
          new List<ReportParameterViewModel>(reportParameters));

      // The generator starts from the job's report and binds vinReportModel as its data source.
      // Its report is then assigned back to the job, and only after that is the job printed.
      var generator = new ReportGenerator
      {
        ReportDefinition = response.ReportInfo.Definition,
        ReportTypeName = response.ReportInfo.TypeName,
        Report = printJob.Report,
        ReportName = response.ReportInfo.Name
      };

      generator.SetupDataSource(vinReportModel);
      printJob.Report = generator.Report;
      printJob.PrintReport();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Gets a value indicating whether this instance is edit visible.
    /// </summary>
    /// <value>
    /// <c> true </c> if this instance is edit visible; otherwise, <c> false </c>.
    /// </value>
    public Visibility IsEditVisible
    {
      // Hidden, not Collapsed, so the edit area keeps its layout space when no row is selected.
      get
      {
        if (SelectedVin != null)
        {
          return Visibility.Visible;
        }

        return Visibility.Hidden;
      }
    }

    public bool IsCancel { get; set; }

    /// <summary>
    ///   Gets or sets the identifier.
    /// </summary>
    /// <value>The identifier.</value>
    public Guid Id { get; set; }

    /// <summary>
    ///   Gets or sets the ticket items id.
    /// </summary>
    /// <value>The ticket items id.</value>
    public Guid TicketItemsId { get; set; }

    /// <summary>
    ///   Gets or sets the add vin row command.
    /// </summary>
    /// <value>The add vin row command.</value>
    public ViewAction AddVinRowCommand
    {
      get
      {
        return _addVinRowCommand;
      }
      set
      {
        _addVinRowCommand = value;
        NotifyChanged(() => AddVinRowCommand);
      }
    }

    /// <summary>
    ///   Gets or sets the remove vin row command.
    /// </summary>
    /// <value>The remove vin row command.</value>
    public ViewAction RemoveVinRowCommand
    {
      get
      {
        return _removeVinRowCommand;
      }
      set
      {
        _removeVinRowCommand = value;
        NotifyChanged(() => RemoveVinRowCommand);
      }
    }

    /// <summary>
    ///   Gets or sets the vin list.
    /// </summary>
    /// <value>The vin list.</value>
    public ObservableCollection<VehicleIdentificationNumberDataViewModel> VinList
    {
      get
      {
        return _vinList;
      }
      set
      {
        _vinList = value;
        NotifyChanged(() => VinList);
      }
    }

    /// <summary>
    ///   Gets or sets the selected VIN.
    /// </summary>
    /// <value>The selected VIN.</value>
    public VehicleIdentificationNumberDataViewModel SelectedVin
    {
      get
      {
        return _selectedVin;
      }
      // Also notifies IsEditVisible, because that value is computed from SelectedVin and has no
      // setter to raise its own notification.
      set
      {
        _selectedVin = value;
        NotifyChanged(() => SelectedVin);
        NotifyChanged(() => IsEditVisible);
      }
    }

    /// <summary>
    ///   Gets or sets a value indicating whether [initial load].
    /// </summary>
    /// <value><c> true </c> if [initial load]; otherwise, <c> false </c>.</value>
    public bool InitialLoad { get; set; }

    /// <summary>
    ///   Gets or sets the vehicle color list.
    /// </summary>
    /// <value>The vehicle color list.</value>
    public ObservableCollection<UserDefinedComboListViewModel> VehicleColorList
    {
      get
      {
        return _vehicleColorList;
      } set
      {
        // Replacing the list here raises no change notification, unlike VinList's setter.
        _vehicleColorList = value;
      }
    }

    /// <summary>
    /// Gets or sets the vehicle make list.
    /// </summary>
    /// <value>
    /// The vehicle make list.
    /// </value>
    public List<VehicleMakeComboListViewModel> VehicleMakeList
    {
      get
      {
        return _vehicleMakeList;
      }
      set
      {
        _vehicleMakeList = value;
      }
    }

    /// <summary>
    /// Gets or sets the vehicle model list.
    /// </summary>
    /// <value>
    /// The vehicle model list.
    /// </value>
    public List<VehicleModelComboListViewModel> VehicleModelList
    {
      get
      {
        return _vehicleModelList;
      }
      set
      {
        _vehicleModelList = value;
      }
    }

    /// <summary>
    ///   Gets or sets the vehicle body list.
    /// </summary>
    /// <value>The vehicle body list.</value>
    public ObservableCollection<UserDefinedComboListViewModel> VehicleBodyList
    {
      get
      {
        return _vehicleBodyList;
      }
      set
      {
        _vehicleBodyList = value;
      }
    }

    /// <summary>
    ///   Gets the state list.
    /// </summary>
    /// <value>The state list.</value>
    public List<EnumsForBinding<AbbreviatedUSTerritoriesandStates>> AbbreviatedStateList
    {
      get
      {
        // Builds a new list on every read and leaves out the Select_a_state value, so it cannot be
        // picked.
        return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>().Where(e => e.Value != (int)AbbreviatedUSTerritoriesandStates.Select_a_state).ToList();
      }
    }

    /// <summary>
    ///   Gets the VIN status.
    /// </summary>
    /// <value>The VIN status list.</value>
    public List<EnumsForBinding<VinStatus>> VinStatusList
    {
      get
      {
        // Unlike the state list, every enum value is offered here.
        return EnumSupport.GetEnumForBinding<VinStatus>();
      }
    }

    /// <summary>
    ///   Gets the VIN disposition.
    /// </summary>
    /// <value>The VIN disposition list.</value>
    public List<EnumsForBinding<VinDisposition>> VinDispositionList
    {
      get
      {
        return EnumSupport.GetEnumForBinding<VinDisposition>();
      }
    }

    /// <summary>
    ///   Gets the month list.
    /// </summary>
    /// <value>The month list.</value>
    public List<string> CalendarMonthList
    {
      get
      {
        return ComboListRepository.GetCalendarMonths;
      }
    }

    /// <summary>
    ///   Gets the year list.
    /// </summary>
    /// <value>The year list.</value>
    public List<string> CalendarYearList
    {
      get
      {
        return ComboListRepository.GetValidYears;
      }
    }

    #endregion

    #region Load Lookup Values

    /// <summary>
    ///   Gets all of the vehicle data.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns> Vehicle Data.</returns>
    private static GetVehicleComboListsResponse GetVehicleComboLists(GetVehicleComboListsRequest request)
    {
      var service = new ServiceHelper();
      var response = service.Call<IBackOfficeService>(
          service1 => service1.GetVehicleComboLists(request)) as
          GetVehicleComboListsResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetVehicleComboListsResponse>();
      }

      return response;
    }

    /// <summary>
    ///   Loads the Data and updates the controls.
    /// </summary>
    public void LoadComboLists()
    {
      // Reused for each of the four lists. It becomes true when the service already sent an entry
      // with Guid.Empty, and in that case no blank entry is appended.
      var isEmptyLoaded = false;

      AsyncWorker.Execute(
          () => GetVehicleComboLists(new GetVehicleComboListsRequest
          {
            OnlyEnabled = true
          }),
          (GetVehicleComboListsResponse response) =>
          {
            if (response.Success)
            {
              // Example: colors Red and Blue with real ids give Red, Blue, then an appended blank
              // entry with Guid.Empty. If the service had also sent its own empty-id entry, no
              // second blank would be added.
              foreach (var color in response.VehicleColors)
              {
                if (color.Id == Guid.Empty)
                {
                  isEmptyLoaded = true;
                }
                VehicleColorList.Add(new UserDefinedComboListViewModel
                {
                  Id = color.Id,
                  CodeValue = color.CodeValue,
                });
              }

              if (!isEmptyLoaded)
              {
                VehicleColorList.Add(new UserDefinedComboListViewModel
                {
                  Id = Guid.Empty,
                  CodeValue = string.Empty,
                });
              }

              // Reset before each list, so an empty entry in one list does not suppress the blank
              // for the next.
              isEmptyLoaded = false;

              foreach (var make in response.VehicleMakes)
              {
                if (make.Id == Guid.Empty)
                {
                  isEmptyLoaded = true;
                }
                if (make.Id == Guid.Empty)
                {
                  isEmptyLoaded = true;
                }
                VehicleMakeList.Add(new VehicleMakeComboListViewModel
                {
                  Id = make.Id,
                  Make = make.Make
                });
              }
              if (!isEmptyLoaded)
              {
                VehicleMakeList.Add(new VehicleMakeComboListViewModel
                {
                  Id = Guid.Empty,
                  Make = string.Empty
                });
              }

              isEmptyLoaded = false;

              foreach (var model in response.VehicleModels)
              {
                if (model.Id == Guid.Empty)
                {
                  isEmptyLoaded = true;
                }
                // Each model keeps its VehicleMakeId. The appended blank model uses Guid.Empty for
                // both its own id and its make id.
                VehicleModelList.Add(new VehicleModelComboListViewModel
                {
                  Id = model.Id,
                  Model = model.Model,
                  VehicleMakeId = model.VehicleMakeId
                });
              }
              if (!isEmptyLoaded)
              {
                VehicleModelList.Add(new VehicleModelComboListViewModel
                {
                  Id = Guid.Empty,
                  Model = string.Empty,
                  VehicleMakeId = Guid.Empty
                });
              }

              isEmptyLoaded = false;

              foreach (var body in response.VehicleBodyStyles)
              {
                if (body.Id == Guid.Empty)
                {
                  isEmptyLoaded = true;
                }
                VehicleBodyList.Add(new UserDefinedComboListViewModel
                {
                  Id = body.Id,
                  CodeValue = body.CodeValue
                });
              }

              if (!isEmptyLoaded)
              {
                VehicleBodyList.Add(new UserDefinedComboListViewModel
                {
                  Id = Guid.Empty,
                  CodeValue = string.Empty
                });
              }

              // The color list gets no notification here. Make and model are plain lists that
              // raise no collection events of their own, so these calls are their only signal to
              // bindings.
              NotifyChanged(() => VehicleMakeList);
              NotifyChanged(() => VehicleModelList);
              NotifyChanged(() => VehicleBodyList);

              // Advances the queue only during the initial load. After LoadData clears
              // InitialLoad, a later call to this public method just appends more entries to the
              // existing lists.
              if (InitialLoad)
              {
                Next();
              }
            }
            else
            {
              // On failure Next is not called, so LoadData and LoadCustomerInfo never run and the
              // row list stays empty.
              MessageBoxHelper.ShowError(response.FailureInformation);
            }
          }, this);
    }

    #endregion

    #region Load/Save Data

    /// <summary>
    ///   Gets the vehicle identification number list.
    /// </summary>
    /// <returns>VehicleIdentificationNumber</returns>
    private static GetVehicleIdentificationNumberListResponse GetVehicleIdentificationNumber(
        GetVehicleIdentificationNumberListRequest request)
    {
      var service = new ServiceHelper();
      var response = service.Call<IBackOfficeService>(
            service1 => service1.GetVehicleIdentificationNumber(request)) as
            GetVehicleIdentificationNumberListResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<GetVehicleIdentificationNumberListResponse>();
      }

      return response;
    }

    /// <summary>
    ///   Loads the data and updates the controls.
    /// </summary>
    public void LoadData()
    {
      // No Existing List was Passed
      if (_existingVinList == null)
      {
        // An empty TicketItemsId skips the service call but still clears InitialLoad and calls
        // Next, so customer loading is still attempted.
        if (TicketItemsId != Guid.Empty)
        {
          AsyncWorker.Execute(
              () => GetVehicleIdentificationNumber(new GetVehicleIdentificationNumberListRequest { TicketItemsId = TicketItemsId }),
              (GetVehicleIdentificationNumberListResponse response) =>
              {
                if (response.Success)
                {
                  foreach (var item in response.VehicleIdentificationNumbers)
                  {
                    var vinViewModel = new VehicleIdentificationNumberDataViewModel(this);
                    // Mapper copies the service item onto the row. The plate month, plate year and
                    // title year selections are then set by matching text against the row's own
                    // lists.
                    Mapper.Map(item, vinViewModel);
                    vinViewModel.TitleState = vinViewModel.TitleState.Trim();

                    // The month number becomes its name in the current culture and is matched
                    // against the row's month list. For example, 3 under an English culture gives
                    // March; no match or no month leaves the selection null.
                    vinViewModel.SelectedPlateMonth = item.LicensePlateMonth != null
                        ? vinViewModel.CalendarMonthList.FirstOrDefault(mn => mn == CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(item.LicensePlateMonth.Value))
                        : null;

                    // Years are compared as text: plate year 2015 selects "2015" if the year list
                    // contains it, otherwise the selection is null.
                    vinViewModel.SelectedPlateYear = item.LicensePlateYear != null
                        ? vinViewModel.CalendarYearList.FirstOrDefault(yr => yr == item.LicensePlateYear.ToString())
                        : null;

                    vinViewModel.SelectedTitleYear = item.Year != null
                        ? vinViewModel.CalendarYearList.FirstOrDefault(yr => yr == item.Year.ToString())
                        : null;
                    // RemoveVinRow reads this flag and changes the status of such rows instead of
                    // removing them.
                    vinViewModel.LoadedFromDatabase = true;
                    VinList.Add(vinViewModel);
                  }

                  InitialLoad = false;
                }
                else
                {
                  // On failure, an empty VehicleIdentificationNumberInformation is mapped onto
                  // this view model and the failure is shown as a notification.
                  Mapper.Map(new VehicleIdentificationNumberInformation(), this);
                  Controller.Notification(response.FailureInformation);

                  InitialLoad = false;
                }
                // Runs after both success and failure, so the chain reaches LoadCustomerInfo
                // either way.
                Next();
              }, this);
        }
        else
        {
          Controller.Notification("Invalid Ticket Item Id");

          InitialLoad = false;
          Next();
        }
      }
      else
      {
        // Passed-in rows are copied into new row view models whose parent is this view model. The
        // month and year selections and the title-state trim are not applied on this path.
        foreach (var vinItem in _existingVinList)
        {
          var vinViewModel = new VehicleIdentificationNumberDataViewModel(this);
          Mapper.Map(vinItem, vinViewModel);
          VinList.Add(vinViewModel);
        }

        InitialLoad = false;

        Next();
      }
    }

    /// <summary>
    ///   Saves the VIN
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns> Response indicating success/failure</returns>
    private static SaveVehicleIdentificationNumbersResponse SaveVehicleIdentificationNumber(SaveVehicleIdentificationNumbersRequest request)
    {
      var service = new ServiceHelper();
      var response = service.Call<IBackOfficeService>(
        service1 => service1.SaveVehicleIdentificationNumber(request)) as
        SaveVehicleIdentificationNumbersResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<SaveVehicleIdentificationNumbersResponse>();
      }

      return response;
    }

    /// <summary>
    /// Public static wrapper that applies the same null-response handling as the private service
    /// wrappers.
    /// </summary>
    public static CheckVinExistsResponse CheckVinExists(CheckVinExistsRequest request)
    {
      var service = new ServiceHelper();
      var response = service.Call<IBackOfficeService>(
        service1 => service1.CheckVinExists(request)) as
        CheckVinExistsResponse;

      if (response == null)
      {
        response = ServiceHelper.PopulateNullResponse<CheckVinExistsResponse>();
      }

      return response;
    }

    /// <summary>
    ///   Saves the data.
    /// </summary>
    public void SaveData()
    {
      InvalidVins = new List<string>();

      // With no ticket item id, nothing is sent and the view stays open.
      if (TicketItemsId != Guid.Empty)
      {
        var request = new SaveVehicleIdentificationNumbersRequest();

        // The request is built from VinList before the async call starts, so edits made while the
        // save runs are not included.
        foreach (var viewModelItem in VinList)
        {
          var viewModelInformation = new VehicleIdentificationNumberInformation();
          Mapper.Map(viewModelItem, viewModelInformation);
          request.VehicleIdentificationNumbers.Add(viewModelInformation);
        }

        request.TicketItemsId = TicketItemsId;

        AsyncWorker.Execute(
            () => SaveVehicleIdentificationNumber(request),
            (SaveVehicleIdentificationNumbersResponse response) =>
            {
              if (response.Success)
              {
                if (InvalidVins.Any())
                {
                  // Example: entries V1 and V2 produce a newline, V1, two newlines, V2, a newline,
                  // then the closing text. The view is closed right after the message either way.
                  MessageBoxHelper.Show(InvalidVins.Aggregate("", (current, next) => current + Environment.NewLine + next + Environment.NewLine)
                      + "already exists and has not been saved.");
                }
                // Closes only on success; on failure the view stays open with its rows intact.
                Controller.CloseViewForModel(this);
              }
              else
              {
                Controller.Notification(response.FailureInformation);
              }
            }, this, ModelStatus.SavingData);
      }
      else
      {
        Controller.Notification("Invalid Ticket Items Id");
      }
    }

    #endregion

    #region CRUD Operations

    /// <summary>
    /// Appends the make exactly as given; an id already in the list is added again. The
    /// notification is needed because VehicleMakeList is a plain List.
    /// </summary>
    public void AddMake(Guid makeId, string makeText)
    {
      VehicleMakeList.Add(new VehicleMakeComboListViewModel
      {
        Id = makeId,
        Make = makeText,
      });

      NotifyChanged(() => VehicleMakeList);
    }

    /// <summary>
    /// The new model is tied to makeId, and the list is notified for the same reason as in AddMake.
    /// </summary>
    public void AddModel(Guid modelId, Guid makeId, string modelText)
    {
      VehicleModelList.Add(new VehicleModelComboListViewModel
      {
        Id = modelId,
        Model = modelText,
        VehicleMakeId = makeId
      });

      NotifyChanged(() => VehicleModelList);
    }

    /// <summary>
    /// Adds to VehicleBodyList, the list PrintVinReport searches by a row's BodyStyleId.
    /// </summary>
    public void AddStyle(Guid styleId, string styleText)
    {
      VehicleBodyList.Add(new UserDefinedComboListViewModel
      {
        Id = styleId,
        CodeValue = styleText
      });

      NotifyChanged(() => VehicleBodyList);
    }

    #endregion

    #region Vehicle Identification Number

    /// <summary>
    ///   Adds the vin row.
    /// </summary>
    private void AddVinRow()
    {
      // Each new row gets this view model as its parent; LoadedFromDatabase is not set here.
      VinList.Add(new VehicleIdentificationNumberDataViewModel(this));
    }

    /// <summary>
    ///   Removes the vin row.
    /// </summary>
    private void RemoveVinRow()
    {
      if (SelectedVin == null)
      {
        return;
      }

      // Rows loaded from the database stay in the list and are only marked DNEToState after a Yes
      // answer, so SaveData still sends them. Any other row is removed at once with no prompt.
      if (SelectedVin.LoadedFromDatabase)
      {
        MessageBoxHelper.ShowQuestion(Helper.GetTextOptionsText(TextBindingName.RemoveVin), Helper.GetTextOptionsText(TextBindingName.VinNumber),
                MessageBoxButtons.YesNo, r =>
                {
                  // SelectedVin is read when the answer arrives, so the status goes to whichever
                  // row is selected at that moment.
                  if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                  {
                    SelectedVin.Status = VinStatus.DNEToState;
                  }
                });
      }
      else
      {
        VinList.Remove(SelectedVin);
      }
    }

    #endregion
  }
}
