/*
 * Gathers paid transactions from the back-office service and turns each into a state scrap report
 * with seller data, an ID image and camera photos. It then sends the reports that mapped cleanly
 * through the Ohio DPS client, either as a check-only run or as a real filing. SubmitTransactions
 * and RetryLog share one path: CanTransactions gates the start, then transactions are fetched and
 * GetPaidTransactions converts them on a worker thread. Submit errors are then attached back to
 * tickets by receipt number. A filing is recorded as a new log through SaveLog, and a retry
 * rewrites the items of an existing log through UpdateLog. The constructor runs InitializeData
 * before LoadLogs, because the load callback reads the filter list and LastLog that InitializeData
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using BelmeVexService.OhioDps;
using BelmeVexService.OhioDps.Classes;
using BelmeVexService.OhioDps.RnR;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.BelmeVexService;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.User;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    /// <summary>
    /// Backs the screen that collects paid tickets for a receipt, ticket or date range, converts
    /// them into state belmevex reports, and either test-validates them or submits them and
    /// logs the result. The screen shows progress through the Transfer and RetryTransfer events.
    /// The latest log seeds the next range.
    /// </summary>
    public class CurrentTransferViewModel : ViewModelLite
    {
        #region Fields

        /// <summary>
        /// Only InitializeData assigns this in the shown code, always to false. CanTransactions
        /// treats true as an active transfer and refuses to start.
        /// </summary>
        private bool _busyOverlay;
        /// <summary>
        /// The title and message texts are bound to the busy overlay. InitializeData clears them,
        /// and nothing else in this class writes them.
        /// </summary>
        private string _busyOverlayMessage;
        private string _busyOverlayTitle;
        /// <summary>
        /// Upper bound used only when the filter is Date. GetTransactionRequest copies it straight
        /// into the request and rejects a start that is later than it.
        /// </summary>
        private DateTime _endDate;
        /// <summary>
        /// Raw text from the screen. GetTransactionRequest parses it as a long only under the
        /// Receipt_Number filter, and a blank value becomes -1.
        /// </summary>
        private string _endReceiptNumber;
        private string _endTicketNumber;
        /// <summary>
        /// Turned on by LoadLogs when at least one log exists. Only InitializeData turns it off.
        /// </summary>
        private bool _hasLastLog;
        /// <summary>
        /// Holds the newest log with its dates in local time. LoadLogs fills it in place, and
        /// GetNextReceiptNumber reads it.
        /// </summary>
        private BelmeVexServiceLogViewModel _lastLog;
        /// <summary>
        /// This private flag is set by RetryLog for the whole retry chain. It is not exposed as a
        /// property.
        /// </summary>
        private bool _retryLog;
        /// <summary>
        /// Chooses which input pair GetTransactionRequest reads: receipt numbers, ticket numbers or
        /// dates. SaveLog also stores it on the new log.
        /// </summary>
        private BelmeVexServiceFilter _belmeVexServiceFilter;
        /// <summary>
        /// Built once from the enum in InitializeData. LoadLogs looks up a log's filter display
        /// text in it.
        /// </summary>
        private ICollection<EnumsForBinding<BelmeVexServiceFilter>> _belmeVexServiceFilterTypes;
        /// <summary>
        /// Lower bound for the Date filter. LoadLogs sets it to the end date of the newest log.
        /// </summary>
        private DateTime _startDate;
        /// <summary>
        /// Raw text like the end receipt number. LoadLogs fills it with the next seven-digit
        /// receipt number, for example "0001235".
        /// </summary>
        private string _startReceiptNumber;
        /// <summary>
        /// Raw ticket text. LoadLogs sets it to one past the last logged ticket.
        /// </summary>
        private string _startTicketNumber;

        #endregion

        #region Constructor

        /// <summary>
        /// Runs the two setup steps in order. LoadLogs starts asynchronous work, so its values may
        /// replace the defaults after the constructor returns.
        /// </summary>
        public CurrentTransferViewModel()
        {
            InitializeData();
            LoadLogs();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Every notifying property here follows one pattern. An equal value returns before
        /// NotifyChanged, so the change event fires only when the value really changes.
        /// </summary>
        public bool BusyOverlay
        {
            get { return _busyOverlay; }
            set
            {
                if (_busyOverlay == value)
                    return;
                _busyOverlay = value;
                NotifyChanged("BusyOverlay");
            }
        }

        public string BusyOverlayMessage
        {
            get { return _busyOverlayMessage; }
            set
            {
                if (_busyOverlayMessage == value)
                    return;
                _busyOverlayMessage = value;
                NotifyChanged("BusyOverlayMessage");
            }
        }

        public string BusyOverlayTitle
        {
            get { return _busyOverlayTitle; }
            set
            {
                if (_busyOverlayTitle == value)
                    return;
                _busyOverlayTitle = value;
                NotifyChanged("BusyOverlayTitle");
            }
        }

        /// <summary>
        /// Checked against StartDate only when the Date filter is selected.
        /// </summary>
        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                if (_endDate == value)
                    return;
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        public string EndReceiptNumber
        {
            get { return _endReceiptNumber; }
            set
            {
                if (_endReceiptNumber == value)
                    return;
                _endReceiptNumber = value;
                NotifyChanged("EndReceiptNumber");
            }
        }

        public string EndTicketNumber
        {
            get { return _endTicketNumber; }
            set
            {
                if (_endTicketNumber == value)
                    return;
                _endTicketNumber = value;
                NotifyChanged("EndTicketNumber");
            }
        }

        /// <summary>
        /// Stays true once set, because LoadLogs never clears it.
        /// </summary>
        public bool HasLastLog
        {
            get { return _hasLastLog; }
            set
            {
                if (_hasLastLog == value)
                    return;
                _hasLastLog = value;
                NotifyChanged("HasLastLog");
            }
        }

        /// <summary>
        /// Created once in InitializeData. The private setter raises no change event, so the view
        /// must read it after construction.
        /// </summary>
        public CurrentTransferLabels Labels { get; private set; }

        /// <summary>
        /// The setter compares references, so Mapper.Map into the same instance in LoadLogs raises
        /// no LastLog change from this setter.
        /// </summary>
        public BelmeVexServiceLogViewModel LastLog
        {
            get { return _lastLog; }
            set
            {
                if (_lastLog == value)
                    return;
                _lastLog = value;
                NotifyChanged("LastLog");
            }
        }

        /// <summary>
        /// Drives the switch in GetTransactionRequest and is written to the log created by SaveLog.
        /// </summary>
        public BelmeVexServiceFilter BelmeVexServiceFilter
        {
            get { return _belmeVexServiceFilter; }
            set
            {
                if (_belmeVexServiceFilter == value)
                    return;
                _belmeVexServiceFilter = value;
                NotifyChanged("BelmeVexServiceFilter");
            }
        }

        /// <summary>
        /// Replacing the collection raises a change event. InitializeData assigns it once, as an
        /// ObservableCollection of the enum values.
        /// </summary>
        public ICollection<EnumsForBinding<BelmeVexServiceFilter>> BelmeVexServiceFilterTypes
        {
            get { return _belmeVexServiceFilterTypes; }
            set
            {
                if (_belmeVexServiceFilterTypes == value)
                    return;
                _belmeVexServiceFilterTypes = value;
                NotifyChanged("BelmeVexServiceFilterTypes");
            }
        }

        /// <summary>
        /// The default is the current time, and LoadLogs replaces it with the last log's end date.
        /// </summary>
        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                if (_startDate == value)
                    return;
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        /// <summary>
        /// Read as text and parsed later, so any string can be typed here. Invalid text is reported
        /// only when a transfer starts.
        /// </summary>
        public string StartReceiptNumber
        {
            get { return _startReceiptNumber; }
            set
            {
                if (_startReceiptNumber == value)
                    return;
                _startReceiptNumber = value;
                NotifyChanged("StartReceiptNumber");
            }
        }

        /// <summary>
        /// Like the receipt inputs, this is parsed only under its own filter. For example, "5121"
        /// becomes 5121 and blank becomes -1.
        /// </summary>
        public string StartTicketNumber
        {
            get { return _startTicketNumber; }
            set
            {
                if (_startTicketNumber == value)
                    return;
                _startTicketNumber = value;
                NotifyChanged("StartTicketNumber");
            }
        }

        #endregion

        /// <summary>
        /// Both entry points, SubmitTransactions and RetryLog, call this first and stop on false.
        /// The settings are read from YardOptions on every call, so edits made after the screen
        /// opened are used.
        /// </summary>
        private bool CanTransactions()
        {
            // A transfer or retry already in progress blocks a new one silently, without a
            // message.
            if (BusyOverlay || _retryLog)
                return false;

            // Each failed check sets this false but does not return. Checking continues so the
            // single error box can name every problem at once.
            var canTransactions = true;

            var errorMessage = new System.Text.StringBuilder();

            // Only the Ohio service is supported. Each missing setting adds its own line, so one
            // message lists every gap.
            var type = YardOptions.BelmeVexServiceType;
            switch (type)
            {
                case BelmeVexServiceType.Ohio_Dps:
                    if (string.IsNullOrEmpty(YardOptions.BelmeVexServiceUserName))
                    {
                        errorMessage.AppendLine("The username field is empty in the BelmeVex Service settings.");
                        canTransactions = false;
                    }
                    if (string.IsNullOrEmpty(YardOptions.BelmeVexServicePassword))
                    {
                        errorMessage.AppendLine("The password field is empty in the BelmeVex Service settings.");
                        canTransactions = false;
                    }
                    if (string.IsNullOrEmpty(YardOptions.BelmeVexServiceFacilityRegNumber))
                    {
                        errorMessage.AppendLine("The facility registration number field is empty in the BelmeVex Service settings.");
                        canTransactions = false;
                    }
                    if (string.IsNullOrEmpty(YardOptions.BelmeVexServiceUrl))
                    {
                        errorMessage.AppendLine("The url field is empty in the BelmeVex Service settings.");
                        canTransactions = false;
                    }
                    break;
                // Any service type other than Ohio_Dps fails here. This is why later switches on
                // the type only handle Ohio_Dps.
                default:
                    errorMessage.AppendLine("Unsupported BelmeVex Service type selected in the BelmeVex Service settings.");
                    canTransactions = false;
                    break;
            }

            // The box is shown only on a settings failure. The busy and retry refusal above
            // returns before this point and shows nothing.
            if (!canTransactions)
                Helpers.MessageBoxHelper.ShowError(errorMessage.ToString(), "BelmeVex Service Transfer Error");

            return canTransactions;
        }

        /// <summary>
        /// LoadLogs calls this right after mapping the newest log into LastLog. The receipt number
        /// is therefore that log's highest one, treated as a number.
        /// </summary>
        private string GetNextReceiptNumber()
        {
            if (!string.IsNullOrEmpty(LastLog.EndReceiptNumber))
            {
                // Continues from the last logged receipt. For example, "0001234" becomes 1235,
                // which is padded back to "0001235". Numbers already seven digits or longer are
                // left unpadded.
                var nextNumber = Convert.ToInt32(LastLog.EndReceiptNumber) + 1;
                var nextNumberString = nextNumber.ToString();
                if (nextNumberString.Length < 7)
                    nextNumberString = nextNumberString.PadLeft(7, '0');

                return nextNumberString;
            }

            // With no previous receipt, the suggested start is seven zeros, "0000000".
            return string.Empty.PadLeft(7, '0');
        }

        /// <summary>
        /// Conversion runs on a thread-pool task, because each ticket makes a database call and
        /// image queries. It returns exactly one model per input transaction, in input order. A
        /// ticket with at least one mapped item carries TransactionData. A ticket with none becomes
        /// an error row without TransactionData. For example, items "R5" and "S12" fill both
        /// sections, while a ticket whose only item has a blank code becomes an error row.
        /// </summary>
        private Task<List<TransactionDataModel>> GetPaidTransactions(List<BelmeVexServiceTransactionInformation> transactions)
        {
            return Task.Run(() =>
            {
                #region Convert Transactions To Paid Transactions

                var paidTransactions = new List<TransactionDataModel>();
                foreach (var transaction in transactions)
                {
                    // Seller data, including the seller photo query, is built before the items are
                    // examined. That cost is paid even for tickets whose items are all rejected.
                    var transactionData = GetTransactionData(transaction);

                    // Collects one message per rejected item of this ticket. Every rejection path
                    // below adds a message and moves to the next item.
                    var errors = new ObservableCollection<string>();

                    foreach (var item in transaction.Items)
                    {
                        // Items sold by the each ("EA") report their piece count in place of the
                        // net weight.
                        var weight = item.UnitOfMeasure == "EA" ? item.Quantity : item.NetWeight;
                        // IsNullOrEmpty also covers null. Past this point ItemType is known to
                        // have at least one character, so Length and Substring are safe.
                        if (string.IsNullOrEmpty(item.ItemType))
                        {
                            errors.Add(string.Format("{0} has no report code assigned.", item.CommodityPrintDescription));
                            continue;
                        }
                        // A report code is a one-letter category followed by a number. For
                        // example, "S12" gives category "S" and code 12. A single character has no
                        // number part, so it is rejected.
                        if (item.ItemType.Length == 1)
                        {
                            errors.Add(string.Format("{0} has an unsupported report code assigned of {1}.", item.CommodityPrintDescription, item.ItemType.Trim()));
                            continue;
                        }
                        // The category is the first character, compared case-sensitively. For
                        // example, "s12" takes the default branch and is rejected.
                        var type = item.ItemType.Substring(0, 1);

                        int tryInt;
                        // The number part is trimmed before parsing. A non-numeric remainder, such
                        // as "SX", is rejected with the same message.
                        if (!int.TryParse(item.ItemType.Substring(1).Trim(), out tryInt))
                        {
                            errors.Add(string.Format("{0} has an unsupported report code assigned of {1}.", item.CommodityPrintDescription, item.ItemType.Trim()));
                            continue;
                        }

                        // "R" goes to the not-on-list section and "S" goes to the on-list section.
                        // Any other letter is rejected even when its number part parsed.
                        switch (type)
                        {
                            case "R": // Not On List
                                // Not-on-list items carry only code and weight. No photo lookup is
                                // made for them.
                                transactionData.RecycMaterialsNotSpPurchaseInfo.Items.Add(new NonSpecialPurchase
                                {
                                    Code = tryInt,
                                    Weight = Convert.ToDouble(weight)
                                });
                                break;
                            case "S": // On List
                                // Drop a leading zero from the ticket line item sequence number.
                                var tlis = item.TicketLineItemSequenceNumber.ToString().StartsWith("0") ? item.TicketLineItemSequenceNumber.ToString().Substring(1) : item.TicketLineItemSequenceNumber.ToString();

                                // Each on-list item needs its own photo. It is looked up by
                                // receipt and line sequence number, restricted to GROSS events.
                                var itemImage = GetBelmeVexServiceImage(new GetBelmeVexServiceImageRequest
                                {
                                    JpggerTableName = "images_data",
                                    Conditionals = new Dictionary<string, string>
                                    {
                                        { "receipt_nbr", transaction.ReceiptNumber },
                                        { "tare_seq_nbr", tlis }
                                    },
                                    EventCode = "GROSS",
                                    YardId = YardOptions.YardId,
                                    LocationCode = YardOptions.JpeggerUseLocationCode ? YardOptions.JpeggerLocationCode : string.Empty
                                });

                                // A failed or empty lookup still gives a Photo object, so every
                                // on-list entry has one.
                                transactionData.RecycMaterialsSpPurchaseInfo.Items.Add(new SpecialPurchase
                                {
                                    Code = tryInt,
                                    Weight = Convert.ToDouble(weight),
                                    Photo = itemImage.Success ? new Photo { Image = itemImage.Image } : new Photo()
                                });
                                break;
                            default:
                                errors.Add(string.Format("{0} has an unsupported report code assigned {1}.", item.CommodityPrintDescription, item.ItemType.Trim()));
                                continue;
                        }
                    }

                    // A transaction is sent if at least one of its items mapped. Errors from the
                    // items that were skipped are not carried into the model in this branch.
                    if (transactionData.RecycMaterialsNotSpPurchaseInfo.Items.Any() ||
                        transactionData.RecycMaterialsSpPurchaseInfo.Items.Any())
                    {
                        // An empty section is set to null, which leaves it out of the report data.
                        if (!transactionData.RecycMaterialsNotSpPurchaseInfo.Items.Any())
                            transactionData.RecycMaterialsNotSpPurchaseInfo = null;
                        if (!transactionData.RecycMaterialsSpPurchaseInfo.Items.Any())
                            transactionData.RecycMaterialsSpPurchaseInfo = null;

                        // DateClosed is turned into text with its default formatting. SaveLog and
                        // UpdateLog parse that text back with DateTime.TryParse.
                        paidTransactions.Add(new TransactionDataModel
                        {
                            TicketNumber = transaction.TicketNumber.ToString(),
                            ReceiptNumber = transaction.ReceiptNumber,
                            PaidDate = transaction.DateClosed == null ? string.Empty : transaction.DateClosed.ToString(),
                            TransactionData = transactionData
                        });
                    }
                    else
                    {
                        // No reportable items at all: the ticket is kept as an error row so it
                        // still appears in the log and can be retried.
                        paidTransactions.Add(new TransactionDataModel
                        {
                            TicketNumber = transaction.TicketNumber.ToString(),
                            ReceiptNumber = transaction.ReceiptNumber,
                            PaidDate = transaction.DateClosed == null ? string.Empty : transaction.DateClosed.ToString(),
                            HasErrors = true,
                            Errors = errors
                        });
                    }
                }
                // The list includes the error rows. Callers filter on HasErrors to pick what to
                // send, but log every row.
                return paidTransactions;

                #endregion
            });
        }

        /// <summary>
        /// Turns the value into text and doubles each single quote so it stays inside the quoted
        /// literal. For example, "O'Neil" becomes "O''Neil".
        /// </summary>
        private static string EscapeSqlValue(object value)
        {
            var text = Convert.ToString(value);
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Runs synchronously and is called once per ticket for the seller photo and once per
        /// on-list item. It builds a query string, runs it through JpeggerController, and loads the
        /// image of the first row returned.
        /// </summary>
        private static GetBelmeVexServiceImageResponse GetBelmeVexServiceImage(GetBelmeVexServiceImageRequest request)
        {
            try
            {
                var response = new GetBelmeVexServiceImageResponse();
                var strSQL = new System.Text.StringBuilder();

                // Without a table name or a condition no query is built. The returned response has
                // no Success set and no Image.
                if (string.IsNullOrEmpty(request.JpggerTableName) || !request.Conditionals.Any())
                    return new GetBelmeVexServiceImageResponse();

                // Builds, for example: select top 1 blob_id from images_data where receipt_nbr =
                // '...' and (camera_name = 'A' or camera_name = 'B') and event_code like '%GROSS%'
                // ... order by sys_date_time desc. The result is the newest matching image.
                strSQL.Append(string.Format("select top 1 blob_id from {0} ", request.JpggerTableName));
                // The first condition opens the WHERE clause and each later one is joined with
                // AND. The dictionary's enumeration order sets the clause order.
                var isFirst = true;
                foreach (var item in request.Conditionals)
                {
                    if (isFirst)
                    {
                        isFirst = false;
                        strSQL.Append(string.Format("where {0} = '{1}' ", item.Key, EscapeSqlValue(item.Value)));
                    }
                    else
                    {
                        strSQL.Append(string.Format("and {0} = '{1}' ", item.Key, EscapeSqlValue(item.Value)));
                    }
                }
                // The flag is reused for the camera group. The count detects the last name, so the
                // closing parenthesis is written exactly once.
                isFirst = true;
                var count = 0;
                // With no camera names, no camera clause is added and any camera matches.
                foreach (var item in request.CameraNames)
                {
                    count++;
                    if (isFirst)
                    {
                        isFirst = false;
                        strSQL.Append(string.Format("and (camera_name = '{0}' ", EscapeSqlValue(item)));
                    }
                    else
                    {
                        strSQL.Append(string.Format("or camera_name = '{0}' ", EscapeSqlValue(item)));
                    }

                    // Closes the camera group after the last name, so the OR terms stay grouped
                    // inside one AND.
                    if (request.CameraNames.Count == count)
                    {
                        strSQL.Append(string.Format(") "));
                    }
                }

                // The value is wrapped in % wildcards. "GROSS" therefore matches any event code
                // that contains it, not only an exact match.
                if (!string.IsNullOrEmpty(request.EventCode))
                {
                    strSQL.Append(string.Format("and event_code like '%{0}%' ", EscapeSqlValue(request.EventCode)));
                }

                // The yard filter is applied only when the image settings say the yard id is in
                // use.
                if (JpeggerSettings.Instance.GetIsYardIdUsed())
                {
                    // This filter is added even when YardId is empty, as long as the image
                    // settings report that the yard id is used.
                    strSQL.Append(string.Format("and yardid = '{0}' ", EscapeSqlValue(request.YardId)));
                }

                // Callers pass an empty string when the location code option is off, which leaves
                // the clause out.
                if (!string.IsNullOrEmpty(request.LocationCode))
                {
                    strSQL.Append(string.Format("and location = '{0}' ", EscapeSqlValue(request.LocationCode)));
                }

                // Together with "top 1" this ordering picks the newest matching row.
                strSQL.Append("order by sys_date_time desc");

                // A new controller is created for each lookup. Both the query and the image fetch
                // run on the calling thread.
                var jpggerController = new JpeggerController();
                var blobDataModels = jpggerController.Get<JpeggerBlobDataModel>(strSQL.ToString());

                if (blobDataModels.Any())
                {
                    response.Image = jpggerController.GetImage(blobDataModels.First().Blob_Id, false);
                }

                // Success is set even when no blob matched; Image then stays unset. The seller
                // photo checks Image as well as Success, but the item photo checks only Success.
                response.Success = true;

                return response;
            }
            catch (Exception exception)
            {
                // Any failure is logged and turned into a response with FailureInformation and no
                // Image, so a report still goes out without the photo.
                LoggingMediator.Log(exception.Message);
                return new GetBelmeVexServiceImageResponse { FailureInformation = "Unable to Retrieve Image in GetBelmeVexServiceImage" };
            }
        }

        private static GetBelmeVexServiceLogItemsResponse GetBelmeVexServiceLogItems(GetBelmeVexServiceLogItemsRequest request)
        {
            // A null service result is replaced with a populated failure response, so callers can
            // always read Success and FailureInformation. The same applies to the wrappers below.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBelmeVexServiceLogItems(request), false, null) as GetBelmeVexServiceLogItemsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetBelmeVexServiceLogItemsResponse>();
            return response;
        }

        private static GetBelmeVexServiceLogsResponse GetBelmeVexServiceLogs(GetBelmeVexServiceLogsRequest request)
        {
            // Used only by LoadLogs, inside the background half of AsyncWorker.Execute.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBelmeVexServiceLogs(request), false, null) as GetBelmeVexServiceLogsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetBelmeVexServiceLogsResponse>();
            return response;
        }

        private static GetBelmeVexServiceTransactionsResponse GetBelmeVexServiceTransactions(GetBelmeVexServiceTransactionsRequest request)
        {
            // Shared by SubmitTransactions with a range request and by RetryLog with a receipt
            // list request.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetBelmeVexServiceTransactions(request), false, null) as GetBelmeVexServiceTransactionsResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetBelmeVexServiceTransactionsResponse>();
            return response;
        }

        /// <summary>
        /// Builds the report header and seller section. The caller then adds to the two material
        /// sections and may set either one to null.
        /// </summary>
        private TransactionData GetTransactionData(BelmeVexServiceTransactionInformation transaction)
        {
            // False keeps the recorded plate number and plate state in the report.
            var isTransportByWalkUp = false;
            // The walk-in lookup, which needs a database call, runs only when a transport list
            // value is recorded.
            var hasTransportUdlv = transaction.VehicleInfo.TransportUdlvId != null;
            if (hasTransportUdlv)
            {
                // Sellers who came on foot or by bike have no license plate to report.
                isTransportByWalkUp = IsTransportByWalkUp(transaction);
            }

            // The seller photo is the newest image for the receipt from the cameras listed in the
            // belmevex settings. No event-code filter is applied.
            var customerImage = GetBelmeVexServiceImage(new GetBelmeVexServiceImageRequest
            {
                JpggerTableName = "images_data",
                Conditionals = new Dictionary<string, string>
                {
                    { "receipt_nbr", transaction.ReceiptNumber }
                },
                CameraNames = YardOptions.BelmeVexServiceCameraList.Select(x => x.CameraName).ToList(),
                YardId = YardOptions.YardId,
                LocationCode = YardOptions.JpeggerUseLocationCode ? YardOptions.JpeggerLocationCode : string.Empty
            });

            // TranNumber is the receipt number. The submit responses are matched back to their
            // tickets through it.
            return new TransactionData
            {
                FacilityRegNumber = YardOptions.BelmeVexServiceFacilityRegNumber,
                TranNumber = transaction.ReceiptNumber,
                TranDate = string.Format("{0:yyyy-MM-ddTHH:mm}", transaction.DateClosed),
                SellerInfo = new Seller
                {
                    FirstName = transaction.CustomerInfo.FirstName,
                    MiddleName = transaction.CustomerInfo.MiddleName,
                    LastName = transaction.CustomerInfo.LastName,
                    Suffix = transaction.CustomerInfo.Suffix,
                    AddressLine1 = transaction.CustomerInfo.Address1,
                    AddressLine2 = transaction.CustomerInfo.Address2,
                    City = transaction.CustomerInfo.City,
                    State = transaction.CustomerInfo.State,
                    Zip = transaction.CustomerInfo.Zip,
                    IdCardImage = transaction.CustomerInfo.IdImage != null ? new Photo { Image = transaction.CustomerInfo.IdImage } : new Photo(),
                    Photo = customerImage.Success && customerImage.Image != null ? new Photo { Image = customerImage.Image } : new Photo(),
                    LicensePlateNumber = !isTransportByWalkUp ? transaction.VehicleInfo.LicensePlateNumber : "Walk In",
                    LicensePlateIssueState = !isTransportByWalkUp ? transaction.VehicleInfo.LicensePlateIssueState : transaction.CustomerInfo.State
                }
            };
        }

        /// <summary>
        /// Reads only the inputs that belong to the selected filter; the other bounds stay at their
        /// request defaults. For example, with the Ticket_Number filter, "5121" and "" give
        /// StartTicketNumber 5121 and EndTicketNumber -1. A null return tells SubmitTransactions
        /// that an error box was already shown.
        /// </summary>
        private GetBelmeVexServiceTransactionsRequest GetTransactionRequest()
        {
            var transactionRequest = new GetBelmeVexServiceTransactionsRequest
            {
                YardId = YardOptions.YardId,
                FilterType = BelmeVexServiceFilter
            };

            // A blank bound is sent as -1, while text that does not parse cancels the request with
            // a message. For example, "" gives -1, but "12a" shows an error and returns null.
            switch (BelmeVexServiceFilter)
            {
                // The start bound is checked before the end bound. With both bounds invalid, only
                // the start error is shown.
                case BelmeVexServiceFilter.Receipt_Number:
                    long tempReceiptNumber;
                    if (long.TryParse(StartReceiptNumber, out tempReceiptNumber))
                    {
                        transactionRequest.StartReceiptNumber = tempReceiptNumber;
                    }
                    else if (string.IsNullOrEmpty(StartReceiptNumber))
                    {
                        transactionRequest.StartReceiptNumber = -1;
                    }
                    else
                    {
                        Helpers.MessageBoxHelper.ShowError("Unable to read in start receipt number.", "Start Receipt Number Error");
                        return null;
                    }
                    if (long.TryParse(EndReceiptNumber, out tempReceiptNumber))
                    {
                        transactionRequest.EndReceiptNumber = tempReceiptNumber;
                    }
                    else if (string.IsNullOrEmpty(EndReceiptNumber))
                    {
                        transactionRequest.EndReceiptNumber = -1;
                    }
                    else
                    {
                        Helpers.MessageBoxHelper.ShowError("Unable to read in end receipt number.", "End Receipt Number Error");
                        return null;
                    }
                    break;
                // The ticket pair follows the same parse, blank and error rules as the receipt
                // pair.
                case BelmeVexServiceFilter.Ticket_Number:
                    long tempTicketNumber;
                    if (long.TryParse(StartTicketNumber, out tempTicketNumber))
                    {
                        transactionRequest.StartTicketNumber = tempTicketNumber;
                    }
                    else if (string.IsNullOrEmpty(StartTicketNumber))
                    {
                        transactionRequest.StartTicketNumber = -1;
                    }
                    else
                    {
                        Helpers.MessageBoxHelper.ShowError("Unable to read in start ticket number.", "Start Ticket Number Error");
                        return null;
                    }
                    if (long.TryParse(EndTicketNumber, out tempTicketNumber))
                    {
                        transactionRequest.EndTicketNumber = tempTicketNumber;
                    }
                    else if (string.IsNullOrEmpty(EndTicketNumber))
                    {
                        transactionRequest.EndTicketNumber = -1;
                    }
                    else
                    {
                        Helpers.MessageBoxHelper.ShowError("Unable to read in end ticket number.", "End Ticket Number Error");
                        return null;
                    }
                    break;
                // Both dates are copied before the check, but a start after the end still cancels
                // the whole request.
                case BelmeVexServiceFilter.Date:
                    transactionRequest.StartDate = StartDate;
                    transactionRequest.EndDate = EndDate;

                    if (StartDate > EndDate)
                    {
                        Helpers.MessageBoxHelper.ShowError("The start date should be before the end date.", "Date Search Error");
                        return null;
                    }
                    break;
            }

            // For a filter value outside the three cases, no bounds are set and only YardId and
            // FilterType are sent.
            return transactionRequest;
        }

        /// <summary>
        /// LoadLogs calls this to show who made the newest log.
        /// </summary>
        private static GetUserResponse GetUser(GetUserRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetUser(request), false, null) as GetUserResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetUserResponse>();
            return response;
        }

        /// <summary>
        /// Sets every bound property to a known value so the screen never binds to nulls.
        /// </summary>
        private void InitializeData()
        {
            // Fills the filter choices and resets every input. The fields are reset before
            // LoadLogs runs, which may then overwrite them from the latest log.
            BelmeVexServiceFilterTypes = new ObservableCollection<EnumsForBinding<BelmeVexServiceFilter>>(EnumSupport.GetEnumForBinding<BelmeVexServiceFilter>());

            HasLastLog = false;
            // LastLog is never null, so it can be a target for Mapper.Map and GetNextReceiptNumber
            // can read it before any log loads.
            LastLog = new BelmeVexServiceLogViewModel();
            // StartDate is assigned first, so the second DateTime.Now read is not earlier. The
            // default Date range therefore passes the start-after-end check.
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            StartReceiptNumber = string.Empty;
            EndReceiptNumber = string.Empty;
            StartTicketNumber = string.Empty;
            EndTicketNumber = string.Empty;
            BusyOverlay = false;
            BusyOverlayTitle = string.Empty;
            BusyOverlayMessage = string.Empty;

            // Clearing the field directly raises no change notification, which fits because no
            // property exposes it.
            _retryLog = false;

            // Created after the inputs. Nothing else in this class replaces it.
            Labels = new CurrentTransferLabels();
        }

        /// <summary>
        /// Opens its own database context for one lookup and disposes it right away. It checks
        /// TransportUdlvId again, so it returns false by itself when the id is null.
        /// </summary>
        private static bool IsTransportByWalkUp(BelmeVexServiceTransactionInformation transaction)
        {
            using (var context = new FenlaRaEntities())
            {
                if (transaction.VehicleInfo.TransportUdlvId != null)
                {
                    // The transport value counts as walk-in when its trimmed, upper-cased code
                    // contains WALK, BIKE or BICYCLE. For example, " bicycle " matches. A missing
                    // list row counts as not walk-in.
                    var transportUdlv = context.UserDefinedListValues.FirstOrDefault(udlv => udlv.Id == transaction.VehicleInfo.TransportUdlvId.Value);
                    if (transportUdlv != null)
                    {
                        // Trimming and upper-casing make the match case-insensitive.
                        var udlvCodeValue = transportUdlv.CodeValue.Trim().ToUpper();
                        return udlvCodeValue.Contains("WALK") || udlvCodeValue.Contains("BIKE") || udlvCodeValue.Contains("BICYCLE");
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The first delegate fetches the yard's logs; the second works on the result. A failed
        /// response or an empty list leaves the current inputs untouched and shows no message. Each
        /// call that finds a log overwrites all six range inputs.
        /// </summary>
        public void LoadLogs()
        {
            AsyncWorker.Execute(
                /* Gather Services ... */
                () => GetBelmeVexServiceLogs(new GetBelmeVexServiceLogsRequest { YardId = YardOptions.YardId }),

                /* Populate Collection ... */
                logsResponse =>
                {
                    if (logsResponse.Success)
                    {
                        // EndReceiptNumber is a string, so this ordering is textual. It only
                        // follows numeric order while every stored number has the same zero-padded
                        // width, e.g. "0000999" before "0001000". GetNextReceiptNumber pads to
                        // seven digits for that reason.
                        var logs = logsResponse.Logs.OrderByDescending(x => x.EndReceiptNumber);
                        // Empty after ordering means no log yet. HasLastLog then stays false and
                        // the InitializeData defaults stay in place.
                        var lastLog = logs.FirstOrDefault();
                        if (lastLog != null)
                        {
                            HasLastLog = true;

                            // The values are mapped into the existing LastLog instance rather than
                            // replacing it, so bindings to LastLog stay attached.
                            Mapper.Map(lastLog, LastLog);

                            // Gives the log's filter the same display text the filter picker uses.
                            LastLog.BelmeVexServiceFilterDisplay = BelmeVexServiceFilterTypes.FirstOrDefault(x => x.ItemType == lastLog.BelmeVexServiceFilter).Display;
                            // Logs are stored in UTC and shown in local time. UpdateLog converts
                            // them back before saving.
                            LastLog.StartDate = LastLog.StartDate.ToLocalTime();
                            LastLog.EndDate = LastLog.EndDate.ToLocalTime();
                            LastLog.TransferDate = LastLog.TransferDate.ToLocalTime();
                            // This user lookup runs synchronously inside the completion callback.
                            var userResponse = GetUser(new GetUserRequest { UserId = LastLog.UserId });
                            // A failed user lookup leaves the name blank rather than failing the
                            // load.
                            LastLog.UserName = userResponse.Success ? userResponse.User.Username : string.Empty;

                            // The next transfer's default range starts where the last log ended,
                            // and is left open at the top.
                            StartDate = LastLog.EndDate;
                            // The end date resets to now, so the new range reaches up to the
                            // present time.
                            EndDate = DateTime.Now;
                            StartReceiptNumber = GetNextReceiptNumber();
                            EndReceiptNumber = string.Empty;
                            // The next ticket starts one past the last logged ticket. For example,
                            // 5120 gives "5121".
                            StartTicketNumber = (LastLog.EndTicketNumber + 1).ToString();
                            EndTicketNumber = string.Empty;
                        }
                    }
                });
        }

        /// <summary>
        /// Raised with Start, then Completed on every exit of RetryLog. Handlers receive the
        /// message and title to show.
        /// </summary>
        public event EventHandler<BelmeVexServiceTransferEventArgs> RetryTransfer;

        /// <summary>
        /// Three steps are chained: read the log's items, fetch the failed receipts' transactions,
        /// then convert, send and update the same log. Retries always send with Validate false, so
        /// they file for real and never only check.
        /// </summary>
        public void RetryLog(BelmeVexServiceLogViewModel log)
        {
            if (!CanTransactions())
                return;

            // _retryLog makes CanTransactions refuse while a retry runs. Every exit path below
            // must reset it, or the screen stays locked.
            _retryLog = true;

            // Start is raised before any service call, so the screen shows progress while the log
            // items load.
            if (RetryTransfer != null)
                RetryTransfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Start, "Gathering transactions with errors ...", "Retrying Transfer Log"));
            
            AsyncWorker.Execute(
                /* Service For Log Items ... */
                () => GetBelmeVexServiceLogItems(new GetBelmeVexServiceLogItemsRequest { LogId = log.Id }),

                /* With Log Items ... */
                logItemsResponse =>
                {
                    if (logItemsResponse.Success)
                    {
                        // Only the items that failed last time are retried, newest receipt first.
                        var logItems = logItemsResponse.LogItems.Where(x => x.HasErrors).OrderByDescending(x => x.ReceiptNumber);
                        if (!logItems.Any())
                        {
                            _retryLog = false;

                            if (RetryTransfer != null)
                                RetryTransfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed, string.Empty));

                            Helpers.MessageBoxHelper.Show("There are no log items with errors to retry.", "BelmeVex Service Log Items");
                        }
                        else
                        {
                            // Runs only when at least one failed item exists. Its own callback is
                            // async, so the conversion and the submit can be awaited inside it.
                            AsyncWorker.Execute(
                                /* Service For Transactions ... */
                                () => GetBelmeVexServiceTransactions(new GetBelmeVexServiceTransactionsRequest
                                {
                                    YardId = YardOptions.YardId,
                                    BypassFilterWithReceiptList = true,
                                    ReceiptNumbers = logItems.Select(x => x.ReceiptNumber).ToList()
                                }),

                                /* With Transactions ... */
                                async transactionResponse =>
                                {
                                    if (transactionResponse.Success)
                                    {
                                        // Awaiting here keeps the rest of the callback after the
                                        // worker thread finishes conversion.
                                        var paidTransactions = await GetPaidTransactions(transactionResponse.Transactions);

                                        // Tickets that still fail conversion are not sent. They
                                        // reach UpdateLog with their conversion errors.
                                        var validTransactions = paidTransactions.Where(x => !x.HasErrors).ToList();

                                        // If every ticket still fails conversion, sending is
                                        // skipped, but UpdateLog still records the new errors.
                                        if (validTransactions.Any())
                                        {
                                            if (RetryTransfer != null)
                                                RetryTransfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Update, string.Format("Sending {0} Transactions ...", paidTransactions.Count)));

                                            var type = YardOptions.BelmeVexServiceType;
                                            switch (type)
                                            {
                                                case BelmeVexServiceType.Ohio_Dps:
                                                    // One submit request is built per valid ticket from
                                                    // the current settings. The service client sends
                                                    // them in parallel and returns the responses.
                                                    var submissionResponses = await OhioDpsBelmeVexService.ParallelTransactionSubmitAsync(validTransactions.Select(paidTransaction => new TransactionSubmitRequest
                                                    {
                                                        UserName = YardOptions.BelmeVexServiceUserName,
                                                        Password = YardOptions.BelmeVexServicePassword,
                                                        FacilityRegNumber = YardOptions.BelmeVexServiceFacilityRegNumber,
                                                        Url = YardOptions.BelmeVexServiceUrl,
                                                        TransactionData = paidTransaction.TransactionData,
                                                        Validate = false
                                                    }));

                                                    foreach (var submissionResponse in submissionResponses)
                                                    {
                                                        // Responses are matched to tickets by receipt
                                                        // number. Any returned error marks the ticket failed
                                                        // and keeps its messages.
                                                        var paidTransaction = paidTransactions.FirstOrDefault(x => x.TransactionData != null && x.TransactionData.TranNumber == submissionResponse.TranNumber);
                                                        if (paidTransaction != null)
                                                        {
                                                            foreach (var error in submissionResponse.Errors)
                                                            {
                                                                paidTransaction.HasErrors = true;
                                                                paidTransaction.Errors.Add(error.Message);
                                                            }
                                                        }
                                                    }

                                                    break;
                                            }
                                        }

                                        // The outcome is written under the existing log id,
                                        // keeping that log's original ranges and filter. Only the
                                        // transfer date and user are refreshed.
                                        UpdateLog(log, paidTransactions);

                                        // This flag is cleared only after UpdateLog returns, so a
                                        // second retry cannot start while the update is being
                                        // written.
                                        _retryLog = false;

                                        if (RetryTransfer != null)
                                            RetryTransfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed, string.Empty));
                                    }
                                    else
                                    {
                                        // A failed fetch leaves the log as it was. Only the retry
                                        // flag and the progress display are reset.
                                        Helpers.MessageBoxHelper.ShowError("Error gathering transactions from database. \n\n" + transactionResponse.FailureInformation, "BelmeVex Service Transactions Error");

                                        _retryLog = false;

                                        if (RetryTransfer != null)
                                            RetryTransfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed, string.Empty));
                                    }
                                });
                        }
                    }
                    else
                    {
                        Helpers.MessageBoxHelper.ShowError("Error gathering log items. \n\n" + logItemsResponse.FailureInformation, "BelmeVex Service Log Items Error");

                        _retryLog = false;

                        if (RetryTransfer != null)
                            RetryTransfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed, string.Empty));
                    }
                });
        }

        /// <summary>
        /// Builds one log header from the whole batch and one item row per ticket, error rows
        /// included. Dates that fail to parse are null and are skipped by Max and Min; if all are
        /// null, the current UTC time is used. Receipt numbers are compared as text, for example
        /// "0001235" before "0001240". A ticket number that fails to parse counts as 0.
        /// </summary>
        private void SaveLog(List<TransactionDataModel> paidTransactions)
        {
            long ticketNumberParsedValue;
            DateTime dateTimeParsedValue;
            // A fresh log id ties every item row below to this log. SaveLog is only reached with a
            // non-empty list, because the empty case returns earlier in SubmitTransactions. Max
            // and Min would throw on an empty list.
            var logId = Guid.NewGuid();
            // The transfer time is stored in UTC. LoadLogs converts it to local time for display.
            var transferDate = DateTime.UtcNow;
            // Dates and ticket numbers are compared as values, not as text.
            var paidDates = paidTransactions.Select(x => DateTime.TryParse(x.PaidDate, out dateTimeParsedValue) ? (DateTime?)dateTimeParsedValue : null).ToList();
            var ticketNumbers = paidTransactions.Select(x => long.TryParse(x.TicketNumber, out ticketNumberParsedValue) ? ticketNumberParsedValue : 0).ToList();
            var request = new SaveBelmeVexServiceLogRequest
            {
                Log = new BelmeVexServiceLogInformation
                {
                    Id = logId,
                    BelmeVexServiceId = YardOptions.BelmeVexServiceId,
                    EndDate = paidDates.Max() ?? DateTime.UtcNow,
                    StartDate = paidDates.Min() ?? DateTime.UtcNow,
                    EndTicketNumber = ticketNumbers.Max(),
                    StartTicketNumber = ticketNumbers.Min(),
                    EndReceiptNumber = paidTransactions.Max(x => x.ReceiptNumber),
                    StartReceiptNumber = paidTransactions.Min(x => x.ReceiptNumber),
                    TransferDate = transferDate,
                    BelmeVexServiceFilter = BelmeVexServiceFilter,
                    UserId = FenlaRaPrincipal.CurrentUserId
                }
            };
            // Every ticket in the batch gets a log row, so error rows can be found later by
            // RetryLog through HasErrors.
            foreach (var paidTransaction in paidTransactions)
            {
                // Each error message goes on its own line in one text field.
                var errors = new System.Text.StringBuilder();
                foreach (var error in paidTransaction.Errors)
                {
                    errors.AppendLine(error);
                }

                request.LogItems.Add(new BelmeVexServiceLogItemInformation
                {
                    Id = Guid.NewGuid(),
                    BelmeVexServiceLogId = logId,
                    Errors = errors.ToString(),
                    HasErrors = paidTransaction.HasErrors,
                    PaidDate = DateTime.TryParse(paidTransaction.PaidDate, out dateTimeParsedValue) ? dateTimeParsedValue : DateTime.UtcNow,
                    ReceiptNumber = paidTransaction.ReceiptNumber,
                    TicketNumber = long.TryParse(paidTransaction.TicketNumber, out ticketNumberParsedValue) ? ticketNumberParsedValue : 0
                });
            }

            // The save runs synchronously inside the transfer callback, before Completed is
            // raised.
            var response = SaveBelmeVexServiceLog(request);
            if (response.Success)
            {
                // The count message appears only when the save succeeds. A failed save shows
                // nothing here.
                Helpers.MessageBoxHelper.Show(string.Format("{0} of {1} transactions submitted.", paidTransactions.Count(x => !x.HasErrors), paidTransactions.Count), "Transactions Submitted");
            }
        }

        private static SaveBelmeVexServiceLogResponse SaveBelmeVexServiceLog(SaveBelmeVexServiceLogRequest request)
        {
            // Used only by SaveLog.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveBelmeVexServiceLog(request), false, null) as SaveBelmeVexServiceLogResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveBelmeVexServiceLogResponse>();
            return response;
        }

        /// <summary>
        /// Raised with Start and Update during a run. It ends with Completed after a filing, a zero
        /// result or a fetch failure, and with TestCompleted after a test run.
        /// </summary>
        public event EventHandler<BelmeVexServiceTransferEventArgs> Transfer;

        /// <summary>
        /// With isValidating true, the reports are sent for checking, the results are shown, and no
        /// log is written. With false, the reports are filed and a new log is saved.
        /// </summary>
        public void SubmitTransactions(bool isValidating = false)
        {
            if (!CanTransactions())
                return;

            #region Get Transactions And Convert To Ohio Dps RnR.Transaction

            // A null request means input validation already showed its message, so nothing starts.
            var transactionRequest = GetTransactionRequest();
            if (transactionRequest != null)
            {
                // The title tells the screen whether this is a test run or a filing.
                if (Transfer != null)
                    Transfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Start, "Gathering Transactions...", isValidating ? "Testing Transactions" : "Submitting Transactions"));

                AsyncWorker.Execute(
                    /* Service For Transactions ... */
                    () => GetBelmeVexServiceTransactions(transactionRequest),

                    /* With Transactions ... */
                    async transactionResponse =>
                    {
                        if (transactionResponse.Success)
                        {
                            // An empty result warns and ends with Completed. No log is saved, so
                            // the next range stays the same.
                            if (!transactionResponse.Transactions.Any())
                            {
                                Helpers.MessageBoxHelper.ShowWarning("No transactions were found.", "Zero Transactions");

                                if (Transfer != null)
                                    Transfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed, string.Empty));
                            }
                            else
                            {
                                // Conversion is awaited off the UI thread before anything is sent.
                                var paidTransactions = await GetPaidTransactions(transactionResponse.Transactions);

                                #region Send Off Transactions And Save Log

                                // Only tickets without conversion errors are sent. Error rows
                                // still reach the log or the test view.
                                var validTransactions = paidTransactions.Where(x => !x.HasErrors).ToList();

                                // When no ticket converted, nothing is sent, but the batch of
                                // error rows is still logged or shown.
                                if (validTransactions.Any())
                                {
                                    if (Transfer != null)
                                        Transfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Update, string.Format("Sending {0} Transactions ...", paidTransactions.Count)));

                                    var type = YardOptions.BelmeVexServiceType;
                                    switch (type)
                                    {
                                        case BelmeVexServiceType.Ohio_Dps:
                                            // Validate passes through, so a test run asks the
                                            // service to check the reports without filing them.
                                            var submissionResponses = await OhioDpsBelmeVexService.ParallelTransactionSubmitAsync(validTransactions.Select(paidTransaction => new TransactionSubmitRequest
                                            {
                                                UserName = YardOptions.BelmeVexServiceUserName,
                                                Password = YardOptions.BelmeVexServicePassword,
                                                FacilityRegNumber = YardOptions.BelmeVexServiceFacilityRegNumber,
                                                Url = YardOptions.BelmeVexServiceUrl,
                                                TransactionData = paidTransaction.TransactionData,
                                                Validate = isValidating
                                            }));

                                            foreach (var submissionResponse in submissionResponses)
                                            {
                                                // Responses are matched by receipt number. If two
                                                // tickets share one, the first in the list receives
                                                // the errors.
                                                var paidTransaction = paidTransactions.FirstOrDefault(x => x.TransactionData != null && x.TransactionData.TranNumber == submissionResponse.TranNumber);
                                                if (paidTransaction != null)
                                                {
                                                    // HasErrors is set only when the response lists an
                                                    // error. A response with an empty error list leaves
                                                    // the ticket counted as submitted.
                                                    foreach (var error in submissionResponse.Errors)
                                                    {
                                                        paidTransaction.HasErrors = true;
                                                        paidTransaction.Errors.Add(error.Message);
                                                    }
                                                }
                                            }

                                            break;
                                    }
                                }

                                // A test run only shows its results and saves no log, so it does
                                // not move the next range forward.
                                if (isValidating)
                                {
                                    // The test view gets every ticket, including the conversion
                                    // error rows, wrapped in a BusinessEntity.
                                    Controller.Action("BelmeVexController", "ShowTesting", new BusinessEntity<List<TransactionDataModel>>(paidTransactions));
                                }
                                else
                                {
                                    SaveLog(paidTransactions);
                                }

                                #endregion

                                // Test runs end with TestCompleted and filings with Completed, so
                                // the screen can tell the two apart.
                                if (isValidating)
                                {
                                    if (Transfer != null)
                                        Transfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.TestCompleted));
                                }
                                else
                                {
                                    if (Transfer != null)
                                        Transfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed));
                                }
                            }
                        }
                        else
                        {
                            // The fetch failure text from the service is shown with the error. The
                            // run then ends with Completed.
                            Helpers.MessageBoxHelper.ShowError("Error gathering transactions from database. \n\n" + transactionResponse.FailureInformation, "BelmeVex Service Transactions Error");

                            if (Transfer != null)
                                Transfer(this, new BelmeVexServiceTransferEventArgs(BelmeVexServiceTransferEventArgs.BelmeVexServiceTransferEventTypes.Completed, string.Empty));
                        }
                    });
            }

            #endregion
        }

        /// <summary>
        /// Rewrites the log under its existing id, with item rows only for the tickets in this
        /// retry. Each row gets a new id. The range, filter and service id come from the log as it
        /// was loaded.
        /// </summary>
        private void UpdateLog(BelmeVexServiceLogViewModel log, List<TransactionDataModel> paidTransactions)
        {
            // Every retry stamps a new transfer time on the existing log.
            var transferDate = DateTime.UtcNow;
            // The parse outputs are shared across the loop. Each TryParse overwrites them before
            // they are read.
            long ticketParsedNumberValue;
            DateTime dateTimeParsedValue;
            // Same item shape as in SaveLog, but tied to the existing log id.
            var logItems = new List<BelmeVexServiceLogItemInformation>();
            foreach (var paidTransaction in paidTransactions)
            {
                var errors = new System.Text.StringBuilder();
                foreach (var error in paidTransaction.Errors)
                {
                    errors.AppendLine(error);
                }

                logItems.Add(new BelmeVexServiceLogItemInformation
                {
                    Id = Guid.NewGuid(),
                    BelmeVexServiceLogId = log.Id,
                    Errors = errors.ToString(),
                    HasErrors = paidTransaction.HasErrors,
                    PaidDate = DateTime.TryParse(paidTransaction.PaidDate, out dateTimeParsedValue) ? dateTimeParsedValue : DateTime.UtcNow,
                    ReceiptNumber = paidTransaction.ReceiptNumber,
                    TicketNumber = long.TryParse(paidTransaction.TicketNumber, out ticketParsedNumberValue) ? ticketParsedNumberValue : 0
                });
            }

            // The update is sent synchronously from the retry callback. A null service result
            // becomes a failure response and shows no message.
            var response = UpdateBelmeVexServiceLog(new UpdateBelmeVexServiceLogRequest
            {
                Log = new BelmeVexServiceLogInformation
                {
                    Id = log.Id,
                    BelmeVexServiceId = log.BelmeVexServiceId,
                    EndDate = log.EndDate.ToUniversalTime(),
                    StartDate = log.StartDate.ToUniversalTime(),
                    EndTicketNumber = log.EndTicketNumber,
                    StartTicketNumber = log.StartTicketNumber,
                    EndReceiptNumber = log.EndReceiptNumber,
                    StartReceiptNumber = log.StartReceiptNumber,
                    TransferDate = transferDate,
                    BelmeVexServiceFilter = log.BelmeVexServiceFilter,
                    UserId = FenlaRaPrincipal.CurrentUserId
                },
                LogItems = logItems
            });
            // As with SaveLog, the count message appears only after a successful update.
            if (response.Success)
            {
                // The count covers only the retried tickets, not the whole original log.
                Helpers.MessageBoxHelper.Show(string.Format("{0} of {1} transactions submitted.", paidTransactions.Count(x => !x.HasErrors), paidTransactions.Count), "Transactions Submitted");
            }
        }

        private static UpdateBelmeVexServiceLogResponse UpdateBelmeVexServiceLog(UpdateBelmeVexServiceLogRequest request)
        {
            // Used only by UpdateLog.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateBelmeVexServiceLog(request), false, null) as UpdateBelmeVexServiceLogResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<UpdateBelmeVexServiceLogResponse>();
            return response;
        }
    }
}
