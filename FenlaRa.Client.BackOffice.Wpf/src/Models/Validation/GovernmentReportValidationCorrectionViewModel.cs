/*
 * Loads one ticket, its customer and its government report validation results, and lets the user
 * correct the results that did not pass. LoadData queues the ticket head and item requests on one
 * RepositoryProcessor, and the handler passed to it starts LoadCustomerData. That handler's
 * completion then runs LoadComplete, which raises OnLoadComplete and calls Validate. Validate
 * requests results for the head and for each item, and each response replaces the matching
 * collection of non-valid results. Each result's Alert routes to CorrectValidationIssue, which
 * opens an editing screen through Controller.Action; a confirmed edit is saved and followed by
 * another Validate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Management;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReport;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Validation
{
  public partial class GovernmentReportValidationCorrectionViewModel : ViewModel, IHaveKeyboardControl
  {
    #region Class Members
    /// <summary>
    /// Id of the only ticket this view model works on: it is the head request Id, the item request
    /// filter and the RefId of the head validation request.
    /// </summary>
    private readonly Guid _ticketHeadId;
    private readonly IGovernmentReportValidationRepository _validationRepository;
    private readonly ITicketRepository _ticketRepository;
    private readonly ICustomerRepository _customerRepository;

    /// <summary>
    /// The constructor sets this to an ObservableCollection, so items added one by one in
    /// HandleTicketItemCollectionResponse reach the bound view; item validation responses find
    /// their item here by Id.
    /// </summary>
    private ICollection<TicketItemModel> _ticketItemCollection; 
    #endregion

    #region Public Events

    /// <summary>
    /// Raised by LoadComplete after the customer request finishes and before the first Validate
    /// call.
    /// </summary>
    public EventHandler OnLoadComplete;

    /// <summary>
    /// Raised after every head or item validation response is applied, so one Validate pass over a
    /// ticket with three items raises it four times.
    /// </summary>
    public EventHandler OnValidate;

    public EventHandler ValidationComplete;

    /// <summary>
    /// Raised when the ticket head request or the ticket item request fails; the customer request
    /// passes no error handler and does not raise it.
    /// </summary>
    public EventHandler LoadError;

    #endregion

    #region ViewModel Plumbing

    #region Class Members

    private TicketItemModel _selectedTicketItem;
    private TicketHeadModel _ticketHead;
    private string _customerName;
    private CustomerModel _customerInformation; 
    #endregion

    #region Commands
    public ViewActionLite CloseTicketItemCommand { get; set; }
    public ViewActionLite EnlargeImageCommand { get; set; }
    public ViewActionLite OpenTicketImagesCommand { get; set; }
    public ViewActionLite PrintScaleTicketCommand { get; set; } 
    #endregion

    #region Public Properties
    public ICollection<TicketItemModel> TicketItemCollection
    {
      get { return _ticketItemCollection; }
      set
      {
        _ticketItemCollection = value;
        NotifyChanged("TicketItemCollection");
      }
    }

    /// <summary>
    /// Besides its own change, the setter re-raises the new item's ValidationResultCollection
    /// change so a bound result list refreshes; GetVin reads this item's Id, and
    /// CloseTicketItemCommand clears it to null.
    /// </summary>
    public TicketItemModel SelectedTicketItem
    {
      get { return _selectedTicketItem; }
      set
      {
        _selectedTicketItem = value;
        NotifyChanged("SelectedTicketItem");

        if (_selectedTicketItem != null)        
          SelectedTicketItem.NotifyChanged("ValidationResultCollection");

      }
    }

    public TicketHeadModel TicketHead
    {
      get { return _ticketHead; }
      set
      {
        _ticketHead = value;
        NotifyChanged("TicketHead");
      }
    }

    public string CustomerName
    {
      get { return _customerName; }
      set
      {
        _customerName = value;
        NotifyChanged("CustomerName");
      }
    }

    public GovernmentReportValidationCorrectionLabels Labels { get; set; } 

    public CustomerModel CustomerInformation
    {
      get { return _customerInformation; }
      set
      {
        _customerInformation = value;
        NotifyChanged("CustomerInformation");
      }
    }
    #endregion

    #endregion
    #region Constructor

    /// <summary>
    /// Loading starts at once. The collection and Labels must exist before LoadData and
    /// LoadActions, because item responses add to the collection and the print command takes its
    /// text from Labels.
    /// </summary>
    public GovernmentReportValidationCorrectionViewModel(Guid ticketHeadId, IGovernmentReportValidationRepository validationRepository, ITicketRepository ticketRepository, ICustomerRepository customerRepository)
    {
      IsKeyboardButtonVisible = false;

      _ticketHeadId = ticketHeadId;
      _validationRepository = validationRepository;
      _ticketRepository = ticketRepository;
      _customerRepository = customerRepository;

      TicketItemCollection = new ObservableCollection<TicketItemModel>();
      Labels = new GovernmentReportValidationCorrectionLabels();
      LoadData();
      LoadActions();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Null until the first head validation response; each response then replaces the whole
    /// collection instead of editing it.
    /// </summary>
    public ICollection<GovernmentReportValidationResultModel> TicketHeadInvalidResultCollection { get; set; } 

    public bool IsKeyboardButtonVisible { get; set; }
    #endregion

    #region Class Methods

    /// <summary>
    /// Both ticket requests share one processor, and its handler starts LoadCustomerData; the
    /// customer request needs TicketHead.CustomerId, which the head response sets.
    /// </summary>
    private void LoadData()
    {
      RepositoryProcessor repositoryProcessor = new RepositoryProcessor(this, (o, a) =>
      {
        LoadCustomerData();
      });
      _ticketRepository.GetTicketHeadAsync(new GetTicketHeadRequest { Id = _ticketHeadId }, HandleGetTicketHeadResponse, HandleTicketLoadError, repositoryProcessor, true);
      _ticketRepository.GetTicketItemCollectionAsync(new GetTicketItemCollectionRequest { TicketHeadIds = new List<Guid>(){_ticketHeadId} }, HandleTicketItemCollectionResponse, HandleTicketLoadError, repositoryProcessor, true);
      repositoryProcessor.Process();
    }

    private void HandleTicketLoadError(BaseResponse baseResponse)
    {
      if (LoadError != null)
        LoadError(this, new EventArgs());
    }

    /// <summary>
    /// Reads TicketHead.CustomerId, so it relies on HandleGetTicketHeadResponse having stored the
    /// head first; its processor handler moves on to LoadComplete.
    /// </summary>
    private void LoadCustomerData()
    {
      RepositoryProcessor repositoryProcessor = new RepositoryProcessor(this, (o, a) =>
      {
        LoadComplete();
      });
      _customerRepository.GetBasicCustomerInformation(new GetBasicCustomerInformationRequest(){CustomerId = TicketHead.CustomerId}, HandleGetBasicCustomerInformationResponse, null, repositoryProcessor, true);

      repositoryProcessor.Process();
    }

    private void LoadComplete()
    {
      if (OnLoadComplete != null)
        OnLoadComplete(this, new EventArgs());

      Validate();
    }

    /// <summary>
    /// Sends one request for the head and one for each item now in TicketItemCollection; every
    /// response is matched to its target independently. This is also the refresh step after each
    /// successful correction.
    /// </summary>
    private void Validate()
    {
      _validationRepository.GetGovernmentReportValidationResultsAsync(new GetGovernmentReportValidationResultsRequest(){RefId = _ticketHeadId, Type = GovernmentReportValidationType.TicketHead}, HandleTicketHeadValidationResultsResponse);

      foreach (var ticketItem in TicketItemCollection)
      {
        _validationRepository.GetGovernmentReportValidationResultsAsync(new GetGovernmentReportValidationResultsRequest(){ Type = GovernmentReportValidationType.TicketItem, RefId = ticketItem.Id}, HandleTicketItemValidationResultsResponse);
      }
    }

    /// <summary>
    /// A response of another type is ignored. Otherwise the basic customer information is copied
    /// field by field into a new CustomerModel, and the display name is built by
    /// Helper.GetCustomerName.
    /// </summary>
    private void HandleGetBasicCustomerInformationResponse(BaseResponse baseResponse)
    {
      var response = baseResponse as GetBasicCustomerInformationResponse;
      if (response == null)
        return;

      CustomerInformation = new CustomerModel()
      {
        Id = response.BasicCustomerInformation.Id,
        FirstName = response.BasicCustomerInformation.FirstName,
        LastName = response.BasicCustomerInformation.LastName,
        CustomerNumber = response.BasicCustomerInformation.CustomerNumber,
        Address1 = response.BasicCustomerInformation.Address1,
        Address2 = response.BasicCustomerInformation.Address2,
        City = response.BasicCustomerInformation.City,
        State = response.BasicCustomerInformation.State,
        Zip = response.BasicCustomerInformation.Zip,
        IdImage = response.BasicCustomerInformation.IdImage,
        Company = response.BasicCustomerInformation.Company
      };

      CustomerName = Helper.GetCustomerName(response.BasicCustomerInformation, true, false);
    }

    private void HandleGetTicketHeadResponse(BaseResponse baseResponse)
    {
      var response = baseResponse as GetTicketHeadResponse;
      if (response == null)
        return;

      TicketHead = response.TicketInfo.ConvertToType<TicketHeadInformation, TicketHeadModel>();
    }

    /// <summary>
    /// Void items are skipped and the rest are added in Sequence order; for sequences 3, 1, 2 with
    /// item 2 void, the collection holds 1 then 3. Each item's validation is requested as soon as
    /// it is added, and Validate requests it again later.
    /// </summary>
    private void HandleTicketItemCollectionResponse(BaseResponse baseResponse)
    {
      var response = baseResponse as GetTicketItemCollectionResponse;
      if (response == null)
        return;

      foreach (var item in response.InformationCollection.Where(t => t.TicketItemStatus != (int)TicketItemStatus.Void).OrderBy(t => t.Sequence))
      {
        var model = item.ConvertToType<TicketItemInformation, TicketItemModel>();

        TicketItemCollection.Add(model);

        _validationRepository.GetGovernmentReportValidationResultsAsync(new GetGovernmentReportValidationResultsRequest() { Type = GovernmentReportValidationType.TicketItem, RefId = item.Id }, HandleTicketItemValidationResultsResponse);
      }
    }

    /// <summary>
    /// Responses whose RefId matches no item in TicketItemCollection are dropped. The item's list
    /// is cleared and refilled with new models for the non-valid results, so a repeated validation
    /// replaces results instead of appending them.
    /// </summary>
    private void HandleTicketItemValidationResultsResponse(BaseResponse baseResponse)
    {
      var response = baseResponse as GetGovernmentReportValidationResultsResponse;
      if (response == null)
        return;

      var ticketItem = TicketItemCollection.FirstOrDefault(i => i.Id == response.RefId);
      if (ticketItem == null)
        return;

      ticketItem.ValidationResultCollection.Clear();

      foreach (var validationResult in response.ResultCollection.Where(r => r.ResultType != GovernmentReportValidationResultType.Valid))
      {
        var model = validationResult.ConvertToType<GovernmentReportValidationResultInformation, GovernmentReportValidationResultModel>();

        // Each new model gets its own handler, and the models removed by the Clear above take
        // their subscriptions with them.
        model.Alert += OnTicketItemAlert;

        ticketItem.ValidationResultCollection.Add(model);
      }

      ticketItem.NotifyChanged(() => ticketItem.ValidationResultCollection);

      if (OnValidate != null)
        OnValidate(this, new EventArgs());
    }

    /// <summary>
    /// Only CorrectValidation alerts lead to a correction; any other alert type is ignored.
    /// </summary>
    private void OnTicketItemAlert(object sender, AlertEventArgs e)
    {
      switch (e.AlertType)
      {
        case AlertType.CorrectValidation:
          var refObj = e.RefObj as GovernmentReportValidationResultModel;
          CorrectValidationIssue(refObj);
          break;
      }
    }

    /// <summary>
    /// Valid results are dropped and the rest are sorted by ResultType enum value before being
    /// wrapped in models whose alerts go to OnTicketHeadInvalidResultAlert.
    /// </summary>
    private void HandleTicketHeadValidationResultsResponse(BaseResponse baseResponse)
    {
      var response = baseResponse as GetGovernmentReportValidationResultsResponse;
      if (response == null)
        return;

      var ticketHeadInvalidResults = response.ResultCollection.Where(r => r.ResultType != GovernmentReportValidationResultType.Valid).OrderBy(r => r.ResultType).ToList();

      TicketHeadInvalidResultCollection = new ObservableCollection<GovernmentReportValidationResultModel>();
      foreach (var result in ticketHeadInvalidResults)
      {
        var model = result.ConvertToType<GovernmentReportValidationResultInformation, GovernmentReportValidationResultModel>();
        model.Alert += OnTicketHeadInvalidResultAlert;
        TicketHeadInvalidResultCollection.Add(model);
      }

      // TicketHeadInvalidResultCollection is an auto-property with no change notification, so the
      // replaced collection is announced here.
      NotifyChanged("TicketHeadInvalidResultCollection");

      if (OnValidate != null)
        OnValidate(this, new EventArgs());
    }

    private void OnTicketHeadInvalidResultAlert(object sender, AlertEventArgs args)
    {
      switch (args.AlertType)
      {
        case AlertType.CorrectValidation:
          var refObj = args.RefObj as GovernmentReportValidationResultModel;
          CorrectValidationIssue(refObj);
          break;
      }
    }

    /// <summary>
    /// The screen type is checked first: Vehicle and VIN open their own screens and return without
    /// looking at the field type. Otherwise String, Date and UserDefinedList each get an editor,
    /// and any other field type does nothing.
    /// </summary>
    private void CorrectValidationIssue(GovernmentReportValidationResultModel model)
    {
      if (model == null)
        return;

      switch ((ValidationScreenType)model.Template.ValidationScreenType)
      {
        case ValidationScreenType.Vehicle:
          GetVehicle();
          return;
        case ValidationScreenType.VIN:
          GetVin();
          return;
      }

      switch ((FieldType)model.Template.FieldType)
      {
        case FieldType.String:
          GetStringValue(model);
          break;
        case FieldType.Date:
          GetDateValue(model);
          break;
        case FieldType.UserDefinedList:
          // A user defined list correction cannot open without a list id, so the user gets a
          // status message instead.
          if (!model.Template.UserDefinedListForValidationId.HasValue)
          {
            StatusMessageHelper.Show("No UserDefinedList assigned for correction.");
            return;
          }
          GetUserDefinedListValueId(model);
          break;
      }
    }

    /// <summary>
    /// The VIN screen is keyed by SelectedTicketItem's Id rather than by the result model, so it
    /// uses whichever item is selected.
    /// </summary>
    private void GetVin()
    {
      var eventSinks = new ViewResultEventSinks();

      eventSinks.ViewClosed += VinEditClose;

      Controller.Action("Buy", "VinEditPaid", new { TicketItemId = SelectedTicketItem.Id }, eventSinks);
    }

    /// <summary>
    /// Nothing is saved here; if the screen was not cancelled, the results are simply requested
    /// again.
    /// </summary>
    private void VinEditClose(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as VehicleIdentificationNumberEditViewModel;
      if (model == null || model.IsCancel)
        return;

      Validate();
    }

    private void GetUserDefinedListValueId(GovernmentReportValidationResultModel model)
    {
      var eventSinks = new ViewResultEventSinks();

      eventSinks.ViewClosed += (s, e) => HandleGetUserDefinedListValueId(model, e);

      // A null current value is sent as Guid.Empty so the screen always gets a Guid.
      Controller.Action("Shared", "UserDefinedListValueChange", new { UserDefinedListId = model.Template.UserDefinedListForValidationId, Value = model.Value ?? Guid.Empty, Title = model.Description }, eventSinks);
    }

    /// <summary>
    /// Cancelled dialogs and values that fail IsValid leave the model untouched. Otherwise the
    /// chosen value is stored on the result and sent to the server, and Validate runs only if the
    /// update succeeds.
    /// </summary>
    private void HandleGetUserDefinedListValueId(GovernmentReportValidationResultModel model, ViewResultEventArgs args)
    {
      var viewModel = args.ViewResult.Model as UserDefinedListValueChangeViewModel;
      if (viewModel == null || viewModel.IsCancel || !viewModel.Value.IsValid())
        return;

      model.Value = viewModel.Value;

      _validationRepository.UpdateGovernmentReportValidationValue(new UpdateGovernmentReportValidationValueRequest
      {
        Information = model.ConvertToType<GovernmentReportValidationResultModel, GovernmentReportValidationResultInformation>()
      }, Validate);
    }

    private void GetDateValue(GovernmentReportValidationResultModel model)
    {
      var eventSinks = new ViewResultEventSinks();

      eventSinks.ViewClosed += (s, e) => HandleGetDateValue(model, e);

      // The date dialog opens on the current date, not on the result's stored value.
      Controller.Action("Shared", "DateChange", new { Date = DateTime.Now, Title = model.Description }, eventSinks);
    }

    private void HandleGetDateValue(GovernmentReportValidationResultModel model, ViewResultEventArgs e)
    {
      var viewModel = e.ViewResult.Model as DateChangeViewModel;
      if (viewModel == null || viewModel.IsCancel)
        return;

      model.Value = viewModel.Value;
      _validationRepository.UpdateGovernmentReportValidationValue(new UpdateGovernmentReportValidationValueRequest
      {
        Information = model.ConvertToType<GovernmentReportValidationResultModel, GovernmentReportValidationResultInformation>()
      }, Validate);
    }

    private void GetStringValue(GovernmentReportValidationResultModel model)
    {
      var eventSinks = new ViewResultEventSinks();

      eventSinks.ViewClosed += (s, e) => HandleGetStringValue(model, e);

      // A null current value is shown as an empty string.
      Controller.Action("Shared", "StringChange", new { Value = model.Value ?? string.Empty, Title = model.Description }, eventSinks);
    }

    private void HandleGetStringValue(GovernmentReportValidationResultModel model, ViewResultEventArgs e)
    {
      var viewModel = e.ViewResult.Model as StringChangeViewModel;
      if (viewModel == null || viewModel.IsCancel)
        return;

      model.Value = viewModel.Value;

      _validationRepository.UpdateGovernmentReportValidationValue(new UpdateGovernmentReportValidationValueRequest
      {
        Information = model.ConvertToType<GovernmentReportValidationResultModel, GovernmentReportValidationResultInformation>()
      }, Validate);
    }

    /// <summary>
    /// Callback for the three value updates: a failed update leaves the shown results as they were,
    /// and a successful one refreshes them all.
    /// </summary>
    private void Validate(BaseResponse baseResponse)
    {
      if (!baseResponse.Success)
        return;

      Validate();
    }

    private void LoadActions()
    {
      // The enlarge command is enabled only when the customer has a non-empty ID image;
      // EnlargeImage repeats the same check before opening the viewer.
      EnlargeImageCommand = new ViewActionLite(o => EnlargeImage(), o => CustomerInformation != null && CustomerInformation.IdImage != null && CustomerInformation.IdImage.Length > 0);
      OpenTicketImagesCommand = new ViewActionLite(o => OpenTicketImages());
      CloseTicketItemCommand = new ViewActionLite(o =>  SelectedTicketItem = null);
      PrintScaleTicketCommand = new ViewActionLite(o => PrintScaleTicket(), text: Labels.PrintScaleTicketLabel);
    }

    /// <summary>
    /// Printing needs a configured scale purchase ticket report; without one, a failure status is
    /// shown and nothing opens. The user seal image is loaded only when UseUserSeal is set and is
    /// otherwise passed as null.
    /// </summary>
    private void PrintScaleTicket()
    {
      var ticketReportId = ComputerSettings.ScalePurchaseTicketReportId;

      if (!ticketReportId.HasValue)
      {
        StatusMessageHelper.Show("No ticket form template configured", ApplicationStatus.Failed);
        return;
      }

      byte[] userSeal = null;
      if (ComputerSettings.UseUserSeal)
        userSeal = Helper.LoadUserSeal();

      var parameters = new List<ReportParameterViewModel>
      {
        new ReportParameterViewModel
        {
          ParameterName = "TicketNumber",
          TextValue = TicketHead.TicketNumber.ToString(CultureInfo.InvariantCulture),
          IsFilter = true,
          ParameterType = ReportParameterControlTypes.DisplayText
        },
        new ReportParameterViewModel
        {
          ParameterName = "TicketHeadId",
          GuidValue = TicketHead.Id,
          IsFilter = true,
          ParameterType = ReportParameterControlTypes.DropDown
        },
        new ReportParameterViewModel
        {
          ParameterName = "MobileSignature",
          BoolValue = ComputerSettings.MobileSignatureEnabled,
          ParameterType = ReportParameterControlTypes.CheckBox
        },
        new ReportParameterViewModel
        {
          ParameterName = "Disclaimer",
          TextValue = "",
          ParameterType = ReportParameterControlTypes.MultiLine
        },
        new ReportParameterViewModel
        {
          ParameterName = "YardMemo",
          TextValue = YardOptions.YardMemo,
          ParameterType = ReportParameterControlTypes.DisplayText
        },
        new ReportParameterViewModel
        {
          ParameterName = "NumberPrintCopies",
          TextValue = ComputerSettings.ScalePurchaseTicketPrintCopies.ToString(),
          ParameterType = ReportParameterControlTypes.DisplayText
        },
        new ReportParameterViewModel
        {
          ParameterName = "UserSeal",
          ImageValue = userSeal,
          ParameterType = ReportParameterControlTypes.DisplayImage
        },
        new ReportParameterViewModel
        {
          ParameterName = "ArePricesIncluded",
          BoolValue = true,
          ParameterType = ReportParameterControlTypes.CheckBox
        }
      };

      // HasValue was checked above, so this cast gives the configured report id.
      Helper.PreviewReportByIdPopUp((Guid)ticketReportId, parameters);
    }

    private void EnlargeImage()
    {
      if (CustomerInformation == null || CustomerInformation.IdImage == null || CustomerInformation.IdImage.Length <= 0)
        return;

      Controller.Action("Shared", "ImageViewer", new {Image = CustomerInformation.IdImage});
    }

    private void OpenTicketImages()
    {
      // The pattern has two placeholders; the arguments after it are an empty string and the
      // ticket number in invariant culture.
      MultiViewer.Open(YardOptions.YardId, "Table=images Field=ticket_nbr Value={0}{1}", string.Empty, TicketHead.TicketNumber.ToString(CultureInfo.InvariantCulture));
    } 
    #endregion
  }
}
