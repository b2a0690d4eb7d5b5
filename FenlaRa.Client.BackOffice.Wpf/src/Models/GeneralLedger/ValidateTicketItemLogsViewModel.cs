/*
 * Checks ticket item logs for a date range against the current ticket items and posts correcting
 * log entries where they disagree. ValidateDateRange stores the range on the model. LoadData then
 * fetches the logs for that range and the ticket items those logs refer to, and ValidateData
 * compares each item's ExtendedAmount with the total of its logs. Each service call goes through
 * ServiceHelper, and a missing reply is replaced through PopulateNullResponse, so callers can
 * always read Success. Failures are reported through OnError, which is invoked without a null
 * check and so must be set before validation runs.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.GeneralLedger
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CODE.Framework.Wpf.Mvvm;
    using Classes;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.Information;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
    using FenlaRa.Client.BackOffice.Wpf.Models.User;
    using System.Threading;

    public class ValidateTicketItemLogsViewModel : ViewModel
    {
        /// <summary>
        /// A public delegate field, not an event. ValidateData calls it directly with a Status
        /// message when a correction cannot be posted.
        /// </summary>
        public EventHandler<ValidateTicketItemLogsEventArgs> OnError;

        public ValidateTicketItemLogsViewModel()
        {
            ValidateTicketItemLogsModel = new ValidateTicketItemLogsModel();
        }

        public ValidateTicketItemLogsModel ValidateTicketItemLogsModel { get; set; }

        /// <summary>
        /// Every call overwrites the model's range and both loaded lists. The result is true both
        /// when nothing needed fixing and when every mismatch was corrected. It is false when no
        /// logs or items were loaded or when a post failed.
        /// </summary>
        public bool ValidateDateRange(DateTime startDate, DateTime endDate)
        {
            ValidateTicketItemLogsModel.StartDate = startDate;
            ValidateTicketItemLogsModel.EndDate = endDate;

            LoadData();
            return ValidateData();
        }

        private static CreateTicketItemLogResponse CreateTicketItemLog(CreateTicketItemLogRequest request)
        {
            var helper = new ServiceHelper();
            // A reply of another type also becomes null under the as cast. Either way the fallback
            // from PopulateNullResponse is used, so this wrapper and the two below never return
            // null.
            var response = helper.Call<IBackOfficeService>(service => service.CreateTicketItemLog(request), false, null) as
                           CreateTicketItemLogResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<CreateTicketItemLogResponse>();
            }

            return response;
        }

        private static GetTicketItemLogsByDateRangeResponse GetTicketItemLogsByDateRange(
            GetTicketItemLogsByDateRangeRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetTicketItemLogsByDateRange(request), false, null) as
                           GetTicketItemLogsByDateRangeResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketItemLogsByDateRangeResponse>();
            }

            return response;
        }

        private static GetTicketItemsByIdListResponse GetTicketItemsByIdList(GetTicketItemsByIdListRequest request)
        {
            var helper = new ServiceHelper();
            var response = helper.Call<IBackOfficeService>(service => service.GetTicketItemsByIdList(request), false, null) as
                           GetTicketItemsByIdListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketItemsByIdListResponse>();
            }

            return response;
        }

        /// <summary>
        /// Takes the ids, commodity, description, price and unit of measure from the ticket line,
        /// and only Action and the five amounts from logInformation. It stamps the record with a
        /// new Guid, the current user and the local time, with Sequence always 1. Returns the
        /// service's Success flag.
        /// </summary>
        private bool CreateTicketItemLog(TicketItemInformation ticketItemInformation,
                                         BasicTicketItemLogInformation logInformation)
        {
            var ticketItemLogInformation = new TicketItemLogInformation
                {
                    Id = Guid.NewGuid(),
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    TicketItemId = ticketItemInformation.Id,
                    TicketHeadId = ticketItemInformation.TicketHeadId,
                    CommodityId = ticketItemInformation.CommodityId,
                    ActionDateTime = DateTime.Now,
                    Action = logInformation.Action,
                    Sequence = 1,
                    PrintDescription = ticketItemInformation.PrintDescription,
                    Price = ticketItemInformation.Price,
                    UnitOfMeasure = ticketItemInformation.UnitOfMeasure,
                    GrossWeight = logInformation.GrossWeight,
                    TareWeight = logInformation.TareWeight,
                    NetWeight = logInformation.NetWeight,
                    ExtendedAmount = logInformation.ExtendedAmount,
                    Quantity = logInformation.Quantity,
                };

            // Each correction entry is its own service call, so reversal and restatement are two
            // separate requests.
            var response = CreateTicketItemLog(new CreateTicketItemLogRequest
                {
                    TicketItemLogInformation = ticketItemLogInformation
                });

            return response.Success;
        }

        /// <summary>
        /// Logs must load first, because the item ids requested next are taken from the loaded
        /// logs.
        /// </summary>
        private void LoadData()
        {
            LoadTicketItemLogInformationList();
            LoadTicketItemInformationList();
        }

        private void LoadTicketItemInformationList()
        {
            // Distinct asks for each ticket item once, even when it has several logs; with no logs
            // the request carries an empty id list.
            var ids = ValidateTicketItemLogsModel.TicketItemLogInformationList.Select(log => log.TicketItemId).Distinct();
            var response = GetTicketItemsByIdList(new GetTicketItemsByIdListRequest { TicketItemIdList = ids.ToList() });

            // On a failed call the list is cleared, so validation finds no data for this range.
            if (response.Success)
            {
                SetTicketItemItems(response.TicketItemInformationList);
            }
            else
            {
                SetTicketItemItems(new List<TicketItemInformation>());
            }
        }

        private void LoadTicketItemLogInformationList()
        {
            var response = GetTicketItemLogsByDateRange(new GetTicketItemLogsByDateRangeRequest
                {
                    StartDate = ValidateTicketItemLogsModel.StartDate,
                    EndDate = ValidateTicketItemLogsModel.EndDate
                });

            // A failed call leaves an empty log list, and ValidateData then returns false without
            // posting anything.
            if (response.Success)
            {
                SetTicketItemLogs(response.TicketItemLogInformationList);
            }
            else
            {
                SetTicketItemLogs(new List<TicketItemLogInformation>());
            }
        }

        private void SetTicketItemItems(IEnumerable<TicketItemInformation> ticketItemInformationList)
        {
            ValidateTicketItemLogsModel.TicketItemInformationList = ticketItemInformationList;
        }

        private void SetTicketItemLogs(IEnumerable<TicketItemLogInformation> ticketItemLogInformationList)
        {
            ValidateTicketItemLogsModel.TicketItemLogInformationList = ticketItemLogInformationList;
        }

        /// <summary>
        /// For each ticket line, compares its ExtendedAmount with the sum of its logged amounts. On
        /// a mismatch it posts a log that negates every logged total, then one that restates the
        /// line's current values, so the logs afterwards sum to the line. Example: logs 30 + 20 =
        /// 50, line 45 gives entries of -50 and +45. Returns false when either list is empty or a
        /// post fails; earlier lines stay corrected.
        /// </summary>
        private bool ValidateData()
        {
            if (ValidateTicketItemLogsModel.TicketItemLogInformationList.Any() &&
                ValidateTicketItemLogsModel.TicketItemInformationList.Any())
            {
                foreach (var ticketItemInformation in ValidateTicketItemLogsModel.TicketItemInformationList)
                {
                    // Void lines are treated as zero, so their logs get reversed down to
                    // nothing. These values are changed on the in-memory objects only.
                    if (ticketItemInformation.TicketItemStatus == (int)TicketItemStatus.Void)
                    {
                        ticketItemInformation.ExtendedAmount = Decimal.Zero;
                        ticketItemInformation.GrossWeight = Decimal.Zero;
                        ticketItemInformation.TareWeight = Decimal.Zero;
                        ticketItemInformation.NetWeight = Decimal.Zero;
                        ticketItemInformation.Quantity = Decimal.Zero;
                    }

                    // A line with no matching logs totals 0 under Sum.
                    var ticketItemLogInformationList = ValidateTicketItemLogsModel.TicketItemLogInformationList.Where(
                        log => log.TicketItemId == ticketItemInformation.Id).ToList();

                    var totalExtendedAmount = ticketItemLogInformationList.Sum(log => log.ExtendedAmount);

                    // Only ExtendedAmount decides a mismatch, so weights and quantity may differ
                    // without a correction; once a correction is posted, they are reversed and
                    // restated as well. Example: a void line whose logs total 25 gets a part 1
                    // entry of -25 and a part 2 entry of 0.
                    if (ticketItemInformation.ExtendedAmount != totalExtendedAmount)
                    {
                        // Part 2 is posted only after part 1 succeeds. If part 2 fails, the issue
                        // is reported and validation stops.
                        if (CreateTicketItemLog(
                            ticketItemInformation,
                            new BasicTicketItemLogInformation
                            {
                                ExtendedAmount = Decimal.MinusOne * totalExtendedAmount,
                                Action = "Validation Reversal Part 1",
                                GrossWeight = Decimal.MinusOne * ticketItemLogInformationList.Sum(log => log.GrossWeight),
                                TareWeight = Decimal.MinusOne * ticketItemLogInformationList.Sum(log => log.TareWeight),
                                NetWeight = Decimal.MinusOne * ticketItemLogInformationList.Sum(log => log.NetWeight),
                                Quantity = Decimal.MinusOne * ticketItemLogInformationList.Sum(log => log.Quantity),
                            }))
                        {
                            // Pauses 5 ms before posting part 2. Both entries take their
                            // ActionDateTime from DateTime.Now when they are built.
                            Thread.Sleep(5);

                            if (!CreateTicketItemLog(
                                ticketItemInformation,
                                new BasicTicketItemLogInformation
                                {
                                    ExtendedAmount = ticketItemInformation.ExtendedAmount,
                                    Action = "Validation Reversal Part 2",
                                    GrossWeight = ticketItemInformation.GrossWeight,
                                    TareWeight = ticketItemInformation.TareWeight,
                                    NetWeight = ticketItemInformation.NetWeight,
                                    Quantity = ticketItemInformation.Quantity
                                }))
                            {
                                OnError(this,
                                        new ValidateTicketItemLogsEventArgs
                                        {
                                            Status =
                                                string.Format(
                                                    "A logging issue was found for item '{0}' but failed to be reversed.",
                                                    ticketItemInformation.PrintDescription)
                                        });

                                // Returning here skips every remaining line in the list.
                                return false;
                            }
                        }
                        else
                        {
                            OnError(this,
                                    new ValidateTicketItemLogsEventArgs
                                    {
                                        Status =
                                            string.Format(
                                                "A logging issue was found for item '{0}' but failed to be reversed.",
                                                ticketItemInformation.PrintDescription)
                                    });

                            return false;
                        }
                    }
                }

                // Reached when every line either matched or was corrected.
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// ValidateData fills only Status; TicketItemInformation is left unset by this view model.
    /// </summary>
    public class ValidateTicketItemLogsEventArgs : EventArgs
    {
        public string Status { get; set; }

        public TicketItemInformation TicketItemInformation { get; set; }
    }

    /// <summary>
    /// StartDate and EndDate both default to the moment of construction and both lists start empty,
    /// so validating a fresh model returns false. Each load replaces a list rather than adding to
    /// it.
    /// </summary>
    public class ValidateTicketItemLogsModel
    {
        public ValidateTicketItemLogsModel()
        {
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            TicketItemInformationList = new List<TicketItemInformation>();
            TicketItemLogInformationList = new List<TicketItemLogInformation>();
        }

        public DateTime EndDate { get; set; }

        public DateTime StartDate { get; set; }

        public IEnumerable<TicketItemInformation> TicketItemInformationList { get; set; }

        public IEnumerable<TicketItemLogInformation> TicketItemLogInformationList { get; set; }
    }

    /// <summary>
    /// Carries the action text and amounts for one new log. CreateTicketItemLog reads only Action
    /// and the five amounts, so Id, CommodityId, ActionDateTime, TicketHeadIt and TicketItemId set
    /// here have no effect there.
    /// </summary>
    public class BasicTicketItemLogInformation
    {
        public string Action { get; set; }

        public DateTime ActionDateTime { get; set; }

        public Guid CommodityId { get; set; }

        public decimal ExtendedAmount { get; set; }

        public decimal GrossWeight { get; set; }

        public Guid Id { get; set; }

        public decimal NetWeight { get; set; }

        public decimal Quantity { get; set; }

        public decimal TareWeight { get; set; }

        public Guid TicketHeadIt { get; set; }

        public Guid TicketItemId { get; set; }
    }
}
