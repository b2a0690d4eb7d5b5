/*
 * Drives the month-end inventory roll for the selected yard. The roll command checks that the
 * current inventory month has ended and asks for confirmation. It then asks the back-office
 * service to save the roll, and the view closes when the save succeeds. A second path starts with
 * RecalculateInventory: it recalculates the yard, looks for negative inventory in the month, and
 * opens the negatives list. Once that list is closed empty, it offers the roll. All paths read the
 * inherited SelectedYard, CurrentInventoryDateTime and CurrentInventoryMonthEnd values, and each
 * service call runs through AsyncWorker with the model marked WaitingForServer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class InventoryRollMonthViewModel : InventoryModel
    {
        public InventoryRollMonthViewModel()
        {
            if (IsDebugMode)
            {
                // The recalculation test action is added only when IsDebugMode returns true; it
                // opens the GUID prompt in TestPrompt.
                Actions.Add(new ViewAction("Test Recalculate", false, (a, o) => TestPrompt(),
                    null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Sync", ""));
            }
            // Cancel closes this view without sending anything to the service.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Controller.CloseViewForModel(this),
                null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", ""));

            // RollInventoryCommand is kept as a property so the view can bind its roll button to
            // it; running it starts the date check in RollInventoryMonth.
            RollInventoryCommand = new ViewAction("", false, (a, o) => RollInventoryMonth());
        }

        /// <summary>
        /// These label properties have no backing field and fetch their text from Helper on every
        /// read.
        /// </summary>
        public string InventoryRollCurrentMonthLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CurrentMonth); }
        }

        public string InventoryRollNextMonthLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NextMonth); }
        }

        public string CurrentDateLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.CurrentDate); }
        }

        public string CurrentDateDisplay
        {
            // ToShortDateString formats with the current culture, so the displayed order of day
            // and month follows the user's settings.
            get { return CurrentDateTime.ToShortDateString(); }
        }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.InventoryRollMonth); }
        }

        public string RollInventoryViewActionLabel
        {
            get { return Helper.GetTextOptionsText(TextBindingName.RollInventory); }
        }

        public string EndOfMonthDisclaimer { get; set; }

        private string _rollInventoryDisclaimer;
        public string RollInventoryDisclaimer
        {
            get { return _rollInventoryDisclaimer; }
            set
            {
                _rollInventoryDisclaimer = value;
                // The setter stores the value and raises change notification under the name
                // RollInventoryDisclaimerDisplay.
                NotifyChanged("RollInventoryDisclaimerDisplay");
            }
        }

        public string RollDisclaimer
        {
            // The stored text marks line breaks as "<br>"; replacing them with Environment.NewLine
            // lets a plain text element show separate lines.
            get { return Helper.GetTextOptionsText(TextBindingName.PreRollInventoryMessage).Replace("<br>", Environment.NewLine); }
        }

        public ViewAction RollInventoryCommand { get; set; }
        public bool IsDebugMode
        {
            get { return false; }
        }

        private bool _isRoll;

        #region GetInventoryNumberImplementation

        private TextBox _inventoryIdBox { get; set; }

        /// <summary>
        /// Opens the shared inventory lookup filtered to the configured yard; the result arrives
        /// later in GetInventoryClosed.
        /// </summary>
        private void GetInventoryId()
        {
            var viewSinks = new ViewResultEventSinks();
            viewSinks.ViewClosed += GetInventoryClosed;
            Controller.Action("Shared", "InventoryLookupAll", new { id = FenlaRa.Client.BackOffice.Wpf.Classes.YardOptions.YardId }, viewSinks);
        }

        private void GetInventoryClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as InventoryLookupViewModel;
            // Returns quietly when the lookup was closed without a selection, so nothing is
            // pre-rolled.
            if (model == null || model.SelectedInventoryItem == null) return;
            TestPreRoll(model.SelectedInventoryItem.Id);
        }

        /// <summary>
        /// Builds a message box with an embedded text box for a GUID and three buttons: pre-roll,
        /// lookup and close.
        /// </summary>
        private void TestPrompt()
        {
            _inventoryIdBox = new TextBox
            {
                Width = 300,
                Text = ""
            };

            var actions = new List<IViewAction>
            {
                new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.PreRollInventory), false, (a, o) =>
                {
                    var yes = a as MessageBoxViewAction;
                    if (yes != null)
                    {
                        // With an empty text box the pre-roll button does nothing and the box
                        // stays open.
                        if (!string.IsNullOrEmpty(_inventoryIdBox.Text))
                        {
                            if (yes.Model != null)
                            {
                                yes.Model.Result = MessageBoxResults.OK;
                                Controller.CloseViewForModel(yes.Model);
                            }
                            try
                            {
                                // Guid.Parse throws FormatException on text that is not a GUID;
                                // the catch below turns that into the same message as the null
                                // branch.
                                var guidId = !string.IsNullOrEmpty(_inventoryIdBox.Text) ? Guid.Parse(_inventoryIdBox.Text) : (Guid?)null;
                                if (guidId.HasValue)
                                {
                                    TestPreRoll(guidId.Value);
                                }
                                else
                                {
                                    MessageBoxHelper.Show("Guid is invalid!");                                    
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBoxHelper.Show("Guid is invalid!");                                
                            }
                        }
                    }
                }),
                new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Lookup), false, (a, o) =>
                {
                    var mboxvm = a as MessageBoxViewAction;
                    if (mboxvm != null)
                    {
                        if (mboxvm.Model != null)
                        {
                            mboxvm.Model.Result = MessageBoxResults.OK;
                            Controller.CloseViewForModel(mboxvm.Model);
                        }
                        // The box is closed before the lookup view opens, and the chosen item's Id
                        // reaches TestPreRoll through GetInventoryClosed.
                        GetInventoryId();
                    }
                }),
                new MessageBoxViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) =>
                {
                    var no = a as MessageBoxViewAction;
                    if (no != null && no.Model != null)
                    {
                        no.Model.Result = MessageBoxResults.Cancel;
                        Controller.CloseViewForModel(no.Model);
                    }
                })

            };
            MessageBoxHelper.Show("Please enter the GUID ID of the inventory you would like to pre roll or hit lookup to search", "Pre Roll Inventory", MessageBoxButtons.OK, MessageBoxImages.Question, callback: null, timeout: 15, actions: actions, contentControl: _inventoryIdBox);
        }
        /// <summary>
        /// Asks the service to recalculate one inventory item from the start of the current
        /// inventory month, with FullService on and ReturnLock off. It reports success in the
        /// status bar and shows the failure text otherwise.
        /// </summary>
        private void TestPreRoll(Guid id)
        {
            AsyncWorker.Execute(() => RecalculateInventoryById(
                new RecalculateInventoryByIdRequest
                {
                    InventoryId = id,
                    BeginningDate = CurrentInventoryDateTime,
                    FullService = true,
                    ReturnLock = false

                }),
                response =>
                {
                    if (response.Success)
                    {
                        Controller.Status("Item Rolled successfully");
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this, ModelStatus.WaitingForServer
                );
        }

        private static RecalculateInventoryByIdResponse RecalculateInventoryById(RecalculateInventoryByIdRequest request)
        {
            // The "as" cast yields null when the call returns nothing or another type; that case
            // is replaced by a populated response so the callback can read Success directly.
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.RecalculateInventoryById(request), false, null) as RecalculateInventoryByIdResponse;
            if (result == null)
                result = ServiceHelper.PopulateNullResponse<RecalculateInventoryByIdResponse>();

            return result;
        }

        /// <summary>
        /// Opens the yard recalculation view for the selected yard and current inventory month,
        /// then checks for negatives when that view closes.
        /// </summary>
        public void RecalculateInventory()
        {
            var viewSinks = new ViewResultEventSinks();
            viewSinks.ViewClosed += RecalculateInventoryViewClosed;
            Controller.Action("Inventory", "RecalculateYardInventory",
                new { YardId = SelectedYard.Id, Date = CurrentInventoryDateTime, }, viewSinks);
        }

        private void RecalculateInventoryViewClosed(object sender, ViewResultEventArgs viewResultEventArgs)
        {
            var model = viewResultEventArgs.ViewResult.Model as RecalculateYardInventoryViewModel;
            // A cancelled recalculation skips the negatives check.
            if (model == null || model.IsCancel) return;

            // Passing false makes any negatives open the list straight away instead of asking
            // first.
            LoadNegativeInventoryImplementation(false);

        }

        private static GetInventoryNegativesResponse GetInventoryNegatives(GetInventoryNegativesRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetInventoryNegatives(request), false, null) as GetInventoryNegativesResponse;
            if (result == null)
                result = ServiceHelper.PopulateNullResponse<GetInventoryNegativesResponse>();

            return result;
        }

        private void LoadNegativeInventoryImplementation(bool isRoll)
        {
            // Every later step reads SelectedYard.Id, so without a yard the method stops after a
            // notification.
            if (SelectedYard == null)
            {
                Controller.Notification("Please select\r\na yard");
                return;
            }
            // The month's end is built as an en-US "month/day/year" string and parsed with the
            // en-US format, so parsing does not depend on the user's culture. For April,
            // DaysInMonth returns 30 and the string is "4/30/" plus the year.
            var month = CurrentInventoryDateTime.Month;
            var year = CurrentInventoryDateTime.Year;
            AsyncWorker.Execute(() => GetInventoryNegatives(
                new GetInventoryNegativesRequest
                {
                    YardId = SelectedYard.Id,
                    BeginningDate = CurrentInventoryDateTime,
                    EndDate = Convert.ToDateTime(month + "/" + +DateTime.DaysInMonth(year, month) + "/" + year, new CultureInfo("en-US", false).DateTimeFormat),
                }),
                response =>
                {
                    if (response.Success)
                    {
                        // Any negative rows block the roll. In roll mode the user is first asked
                        // whether to fix them; otherwise the negatives list opens at once.
                        if (response.InventoryNegativesList.Any())
                        {
                            if (isRoll)
                            {
                                MessageBoxHelper.Show("Pre roll detected inventory negative issues. Fix issues now?",
                                    "Inventory Problem", MessageBoxButtons.YesNo,
                                    MessageBoxImages.Question, callback: r =>
                                    {
                                        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                                        {
                                            GetInventoryNegatives();
                                        }
                                    });
                            }
                            else
                            {
                                GetInventoryNegatives();
                            }
                        }
                        else
                        {
                            // An empty list means nothing blocks the roll, so only a status
                            // message is shown.
                            StatusMessageHelper.Show("Inventory Month ready to be roll", ApplicationStatus.Ready);
                        }
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this, ModelStatus.WaitingForServer
                );
        }

        private void GetInventoryNegatives()
        {
            var viewSinks = new ViewResultEventSinks();
            viewSinks.ViewClosed += GetInventoryNegativesClosed;
            // The negatives list opens for the current inventory date, and
            // GetInventoryNegativesClosed decides what happens when it closes.
            Controller.Action("Inventory", "InventoryNegativesListForRoll", new { Date = CurrentInventoryDateTime }, viewSinks);
        }

        private void GetInventoryNegativesClosed(object sender, ViewResultEventArgs args)
        {

            var model = args.ViewResult.Model as InventoryNegativesListViewModel;
            // The roll is offered only when the list closes with no negatives left; otherwise the
            // user must run the check again.
            if (model == null || model.NegativesList.Any()) return;

            MessageBoxHelper.Show("Inventory issues corrected. Roll month now?",
            "Inventory Roll", MessageBoxButtons.YesNo,
            MessageBoxImages.Question, callback: r =>
            {
                if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
                {
                    RollInventoryImplementation();
                }
            });

        }

        #endregion GetInventoryNumberImplementation

        #region RollInventoryMonthImplementation

        private void RollInventoryMonth()
        {
            // CurrentInventoryMonthEnd is parsed with the en-US format. If the month has not yet
            // ended relative to CurrentDateTime, the roll stops with a warning.
            if (Convert.ToDateTime(CurrentInventoryMonthEnd, new CultureInfo("en-US", false).DateTimeFormat) > CurrentDateTime)
            {
                StatusMessageHelper.Show("Current inventory month is current", ApplicationStatus.Warning);
                return;
            }
            // Only a Yes answer continues to the save; No or closing the box leaves everything
            // unchanged.
            Action<MessageBoxResult> yesAction = m =>
            {
                var result = m.ModelMessageBox.Result;
                if (result != MessageBoxResults.Yes) return;
                RollInventoryImplementation();
            };

            MessageBoxHelper.ShowQuestion("Have you reviewed the Inventory Evaluation Report and are you comfortable with your inventory position for the month?",
                "Inventory Roll", MessageBoxButtons.YesNo, yesAction);

        }

        private static SaveRollInventoryMonthResponse SaveRollInventoryMonth(SaveRollInventoryMonthRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveRollInventoryMonth(request), false, null) as SaveRollInventoryMonthResponse;
            if (result == null)
                result = ServiceHelper.PopulateNullResponse<SaveRollInventoryMonthResponse>();

            return result;
        }

        private void RollInventoryImplementation()
        {
            AsyncWorker.Execute(() => SaveRollInventoryMonth(
                new SaveRollInventoryMonthRequest
                {
                    YardId = SelectedYard.Id,
                    UserId = FenlaRaPrincipal.CurrentUserId,
                    BeginningDate = CurrentInventoryDateTime,
                    EndDate = Convert.ToDateTime(CurrentInventoryMonthEnd, new CultureInfo("en-US", false).DateTimeFormat).AddHours(24)
                }),
                response =>
                {
                    if (response.Success)
                    {
                        // On success the view closes itself because the month has been rolled; on
                        // failure it stays open and shows the service's failure text.
                        Controller.CloseViewForModel(this);
                        return;
                    }
                    MessageBoxHelper.ShowError(response.FailureInformation);
                },
                this, ModelStatus.WaitingForServer
                );
        }

        #endregion RollInventoryMonthImplementation
    }
}
