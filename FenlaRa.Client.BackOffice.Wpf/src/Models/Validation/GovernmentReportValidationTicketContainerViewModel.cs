/*
 * Lists a yard's tickets for a date range with their government report validation status, and
 * shows one ticket at a time in a correction view model so it can be fixed. Tickets are loaded
 * once at construction and sorted by ticket number. The first ticket opens automatically, and
 * choosing another one, or moving with Next and Previous, replaces the correction view model. Each
 * time the correction model reports a validation, the list entry's status is updated and stale
 * invalid-field logs are removed. A re-validate action walks a queue of all tickets, moving on
 * after each validation completes or each load fails.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Models.Validation.Model;
using FenlaRa.Client.BackOffice.Wpf.Repositories;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.GovernmentReportInvalidRequiredFieldLog;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Ticket;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
namespace FenlaRa.Client.BackOffice.Wpf.Models.Validation
{
    public class GovernmentReportValidationTicketContainerViewModel : ViewModel, IHaveKeyboardControl
    {
        #region Fields and Properties
        /// <summary>
        /// Ticket Validation Correction ViewModel
        /// </summary>
        GovernmentReportValidationCorrectionViewModel _correctionViewModel;
        /// <summary>
        /// The view model for the ticket being edited. It is replaced whenever another ticket
        /// opens, and the setter's notification lets the view rebind to the new instance.
        /// </summary>
        public GovernmentReportValidationCorrectionViewModel CorrectionViewModel
        {
            get { return _correctionViewModel; }
            set
            {
                _correctionViewModel = value;
                NotifyChanged("CorrectionViewModel");
            }
        }
        /// <summary>
        /// Filter criteria from the constructor, copied unchanged into the ticket list request.
        /// </summary>
        readonly Guid _yardId;
        readonly bool _excludeCustomersExemptFromCity;
        readonly bool _excludeCustomersExemptFromState;
        readonly bool _excludeExemptCommodities;
        readonly DateTime _startDate;
        readonly DateTime _endDate;

        readonly ITicketRepository _ticketRepository;
        readonly IGovernmentReportValidationRepository _validationRepository;

        ObservableCollection<TicketWithValidationStatusModel> _ticketCollection;
        public ObservableCollection<TicketWithValidationStatusModel> TicketCollection
        {
            get { return _ticketCollection; }
            set
            {
                _ticketCollection = value;
                NotifyChanged("TicketCollection");
            }
        }
        string _view;
        public string View
        {
            get { return _view; }
            set
            {
                _view = value;
                NotifyChanged("View");
            }
        }
        TicketWithValidationStatusModel _selectedTicket;
        /// <summary>
        /// Setting a non-null ticket opens it in a new correction view model. Next and Previous
        /// also go through this setter. Setting null only clears the selection and leaves the
        /// current correction view model in place.
        /// </summary>
        public TicketWithValidationStatusModel SelectedTicket
        {
            get { return _selectedTicket; }
            set
            {
                _selectedTicket = value;
                NotifyChanged("SelectedTicket");
                if (_selectedTicket != null)
                    SetModel(SelectedTicket.Id);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Actions are registered before the ticket list is requested. The initial ticket opens
        /// from the response handler, not from here.
        /// </summary>
        public GovernmentReportValidationTicketContainerViewModel(Guid yardId, bool excludeCustomersExemptFromCity, bool excludeCustomersExemptFromState, bool excludeExemptCommodities, DateTime startDate, DateTime endDate, ITicketRepository ticketRepository, IGovernmentReportValidationRepository validationRepository)
        {
            _yardId = yardId;
            _excludeCustomersExemptFromCity = excludeCustomersExemptFromCity;
            _excludeCustomersExemptFromState = excludeCustomersExemptFromState;
            _excludeExemptCommodities = excludeExemptCommodities;
            _startDate = startDate;
            _endDate = endDate;
            _ticketRepository = ticketRepository;
            _validationRepository = validationRepository;
            IsKeyboardButtonVisible = false;
            View = "GovernmentReportValidationCorrection";
            LoadActions();
            LoadData();
        }
        #endregion

        #region Methods

        void LoadData()
        {
            // The repository passes the response to the handler callback rather than returning it.
            _ticketRepository.GetTicketsWithValidationStatusByDateRange(new GetTicketsWithValidationStatusByDateRangeRequest
            {
                YardId = _yardId,
                ExcludeCustomersExemptFromCity = _excludeCustomersExemptFromCity,
                ExcludeCustomersExemptFromState = _excludeCustomersExemptFromState,
                ExcludeExemptCommodities = _excludeExemptCommodities,
                StartDate = _startDate,
                EndDate = _endDate
            }, HandleGetTicketsWithValidationStatusByDateRangeResponse);
        }
        void HandleGetTicketsWithValidationStatusByDateRangeResponse(FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BaseResponse baseResponse)
        {
            // A response of another type is ignored, so the list keeps its previous contents.
            var response = baseResponse as GetTicketsWithValidationStatusByDateRangeResponse;
            if (response == null)
                return;
            TicketCollection = new ObservableCollection<TicketWithValidationStatusModel>();
            var sequence = 0;
            // Sequence numbers follow ticket-number order. For example, tickets 105, 101 and 103
            // get sequences 1, 2 and 3 as 101, 103 and 105.
            foreach (var r in response.InformationCollection.OrderBy(i => i.TicketNumber))
            {
                var t = r.ConvertToType<TicketWithValidationStatusInformation, TicketWithValidationStatusModel>();
                t.Sequence = ++sequence;
                TicketCollection.Add(t);
            }
            NotifyChanged("TicketCollection");
            // The first ticket is opened directly without setting SelectedTicket. With nothing
            // selected, IndexOf returns -1, so the first Next moves to index 0.
            var first = TicketCollection.FirstOrDefault();
            if (first != null)
                SetModel(first.Id);
        }
        /// <summary>
        /// Marks the view as loading until the new correction model raises OnLoadComplete. It then
        /// hooks OnValidate so each validation updates the matching list entry's status.
        /// </summary>
        void SetModel(Guid ticketHeadId)
        {
            IsLoading = true;
            if (CorrectionViewModel != null)
            {
                CorrectionViewModel.OnLoadComplete -= OnLoadComplete();
                CorrectionViewModel.OnValidate -= SetValidation;
            }
            CorrectionViewModel = new GovernmentReportValidationCorrectionViewModel(ticketHeadId, new GovernmentReportValidationRepository(), new TicketRepository(), new CustomerRepository());
            CorrectionViewModel.OnLoadComplete += OnLoadComplete();
            CorrectionViewModel.OnValidate += SetValidation;
        }
        /// <summary>
        /// Builds a new handler on each call. The handler only clears IsLoading.
        /// </summary>
        EventHandler OnLoadComplete()
        {
            return new EventHandler(delegate
            {
                IsLoading = false;
            });
        }

        bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                NotifyChanged("IsLoading");
            }
        }
        void SetValidation(object sender, EventArgs e)
        {
            if (CorrectionViewModel == null || CorrectionViewModel.TicketHead == null) return;
            // The list entry is matched by the correction model's ticket id. If no entry matches,
            // no status is changed and no logs are removed.
            var ticket = TicketCollection.FirstOrDefault(t => t.Id == CorrectionViewModel.TicketHead.Id);
            if (ticket == null) return;
            if (CorrectionViewModel.TicketHeadInvalidResultCollection == null || CorrectionViewModel.TicketItemCollection == null) return;
            // Invalid takes precedence over InvalidButNotRequired, which takes precedence over
            // None. A header result and an item result are treated alike. For example, a header
            // result of InvalidButNotRequired plus one item result of Invalid makes the ticket
            // Invalid, and no logs are removed.
            if (CorrectionViewModel.TicketHeadInvalidResultCollection.Any(r => r.ResultType == FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.Invalid)
                || CorrectionViewModel.TicketItemCollection.SelectMany(i => i.ValidationResultCollection).Any(r => r.ResultType == FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.Invalid))
                ticket.GovernmentReportValidationResultType = (int)FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.Invalid;
            else if (CorrectionViewModel.TicketHeadInvalidResultCollection.Any(r => r.ResultType == FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.InvalidButNotRequired)
                || CorrectionViewModel.TicketItemCollection.SelectMany(i => i.ValidationResultCollection).Any(r => r.ResultType == FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.InvalidButNotRequired))
            {
                ticket.GovernmentReportValidationResultType = (int)FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.InvalidButNotRequired;
                // RemoveAll is false and the result type is Invalid, so this request targets only
                // the ticket's Invalid-type logs.
                _validationRepository.RemoveGovernmentReportInvalidRequiredFieldLogs(new RemoveGovernmentReportInvalidRequiredFieldLogsRequest
                {
                    TicketHeadId = CorrectionViewModel.TicketHead.Id,
                    RemoveAll = false,
                    ResultType = (int)FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.Invalid
                });
            }
            else
            {
                ticket.GovernmentReportValidationResultType = (int)FenlaRa.Service.Contracts.BackOffice.GovernmentReportValidationResultType.None;
                // Only the ticket id is set on this request, in the case where no result is
                // invalid at all.
                _validationRepository.RemoveGovernmentReportInvalidRequiredFieldLogs(new RemoveGovernmentReportInvalidRequiredFieldLogsRequest
                {
                    TicketHeadId = CorrectionViewModel.TicketHead.Id
                });
            }
            // This is raised after the status update. During ReValidateAll the subscribed
            // ValidateComplete handler moves on to the next queued ticket.
            if (CorrectionViewModel.ValidationComplete != null)
                CorrectionViewModel.ValidationComplete(this, new EventArgs());
        }
        /// <summary>
        /// Load Actions
        /// </summary>
        void LoadActions()
        {
            // This action starts ReValidateAll. Its label comes from the text options lookup.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.TAP_HERE_TO_SEE_MORE_OPTIONS), false, delegate (IViewAction a, object o)
            {
                ReValidateAll();
            }));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(FenlaRa.Service.Contracts.BackOffice.TextBindingName.Button_Close), false, delegate (IViewAction a, object o)
            {
                Controller.CloseViewForModel(this);
            }));
            // Next and Previous are exposed as commands for the view to bind.
            NextCommand = new ViewActionLite(o => Next());
            PreviousCommand = new ViewActionLite(o => Previous());
        }
        /// <summary>
        /// Next command
        /// </summary>
        public ViewActionLite NextCommand { get; set; }
        /// <summary>
        /// Previous command
        /// </summary>
        public ViewActionLite PreviousCommand { get; set; }
        /// <summary>
        /// Validate all tickets again, one after another
        /// </summary>
        private void ReValidateAll()
        {
            // With no tickets loaded, nothing is queued and the current correction model stays.
            if (TicketCollection == null || !TicketCollection.Any()) return;
            // Snapshots the list in its current order. Later changes to TicketCollection do not
            // affect the queue.
            _validationQueue = new Queue<TicketWithValidationStatusModel>(TicketCollection);
            var ticketModel = _validationQueue.Dequeue();
            ValidateTicket(ticketModel.Id);
        }
        /// <summary>
        /// Validate single ticket
        /// </summary>
        /// <param name="ticketId"></param>
        private void ValidateTicket(Guid ticketId)
        {
            // Unlike SetModel, this also hooks ValidationComplete and LoadError. Each ticket's
            // validation, or its failed load, therefore advances the queue, and one bad ticket
            // does not halt the run.
            CorrectionViewModel = new GovernmentReportValidationCorrectionViewModel(ticketId, new GovernmentReportValidationRepository(), new TicketRepository(), new CustomerRepository());
            CorrectionViewModel.OnLoadComplete += OnLoadComplete();
            CorrectionViewModel.OnValidate += SetValidation;
            CorrectionViewModel.ValidationComplete += ValidateComplete;
            CorrectionViewModel.LoadError += CorrectionLoadError;
        }
        /// <summary>
        /// Validate Next Ticket
        /// </summary>
        private void CorrectionLoadError(object sender, EventArgs e)
        {
            ValidateNext();
        }
        /// <summary>
        /// Validate Next Ticket
        /// </summary>
        private void ValidateNext()
        {
            // When the queue is empty the run ends by reopening the first ticket. Its correction
            // model is hooked like SetModel's, without the chaining handlers, so later validations
            // no longer advance anything.
            if (_validationQueue == null || !_validationQueue.Any())
            {
                var first = TicketCollection.FirstOrDefault();
                if (first == null) return;
                CorrectionViewModel = new GovernmentReportValidationCorrectionViewModel(first.Id, new GovernmentReportValidationRepository(), new TicketRepository(), new CustomerRepository());
                CorrectionViewModel.OnLoadComplete += OnLoadComplete();
                CorrectionViewModel.OnValidate += SetValidation;
                return;
            }
            var ticketCollection = _validationQueue.Dequeue();
            ValidateTicket(ticketCollection.Id);
        }
        /// <summary>
        /// Handle Validate Complete
        /// </summary>
        private void ValidateComplete(object sender, EventArgs e)
        {
            ValidateNext();
        }
        /// <summary>
        /// Go back to previous ticket
        /// </summary>
        private void Previous()
        {
            // IndexOf returns -1 when nothing is selected, so Previous does nothing until a ticket
            // is selected.
            var index = TicketCollection.IndexOf(SelectedTicket);
            if (index > 0)
            {
                SelectedTicket = TicketCollection[index - 1];
            }
        }
        /// <summary>
        /// Go to next ticket
        /// </summary>
        private void Next()
        {
            var index = TicketCollection.IndexOf(SelectedTicket);
            // This stops at the last ticket. For example, with three tickets at index 2, the check
            // 2 < 2 fails and the selection stays.
            if (index < TicketCollection.Count - 1)
            {
                SelectedTicket = TicketCollection[index + 1];
            }
        }
        /// <summary>
        /// queue of tickets to validated
        /// </summary>
        Queue<TicketWithValidationStatusModel> _validationQueue;
        /// <summary>
        /// Set to false in the constructor. As an auto-property it raises no change notification.
        /// </summary>
        public bool IsKeyboardButtonVisible { get; set; }
        #endregion
    }
}
