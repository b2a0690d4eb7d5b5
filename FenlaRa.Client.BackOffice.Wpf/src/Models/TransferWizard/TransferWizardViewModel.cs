/*
 * Drives a multi-step transfer wizard, keeping one shared TransferWizardInfoDataModel that every
 * page view model reads and edits. It builds five fixed pages and tracks the current one. Next and
 * Previous hop over pages that report CanSkip, and each page is saved with Update before the
 * wizard moves forward. Hold saves and closes. Finishing saves the last page, asks the service for
 * an inventory adjustment, then closes. Cancel sends a saved transfer through the void flow.
 * Whenever the view closes, the Closed handler unlocks the transfer and any opened packs and
 * clears the session. Each service call uses IBackOfficeService and replaces a null response with
 * a populated one.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using CODE.Framework.Core.Utilities;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.TransferWizard
{
    using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    /// <summary>
    ///     This models the data and operations necessary for the transfer wizard
    /// </summary>
    public class TransferWizardViewModel : IdentifiableViewModel
    {
        /// <summary>
        /// Shared state for the whole wizard: CreatePages hands this same instance to every page,
        /// so an edit made on one page is seen by later pages and by the void, unlock and inventory
        /// steps here.
        /// </summary>
        private readonly TransferWizardInfoDataModel _info;

        #region ViewModel Setup (constructor and dispose)

        /// <summary>
        ///     Initializes a new instance of the <see cref="TransferWizardViewModel" /> class.
        /// </summary>
        /// <param name="transferId">The transfer.</param>
        public TransferWizardViewModel(Guid? transferId = null)
        {
            // A new head records the current user. When transferId is given, IsLoad becomes true
            // and LoadedTransferSentHeadId holds the id of the transfer to be loaded.
            _info = new TransferWizardInfoDataModel
            {
                Transfer = new TransferSentHeadDataModel(false)
                {
                    CreatedByUserId = FenlaRaPrincipal.CurrentUserId,
                    LoadedTransferSentHeadId = transferId,
                    IsLoad = transferId.HasValue
                },
                PackList = new TransferPackListHeadDataModel()
                {
                    CreatedByUserId = FenlaRaPrincipal.CurrentUserId

                }

                

            };

            // The unlock permission is only looked up when an existing transfer is opened. For a
            // new transfer, CanUnlockTransfer keeps the model's default.
            if (_info.Transfer.IsLoad)
            {
                LoadRolePermissions();
            }
            // Copies the transfer's current Id into the pack list head. A later change to
            // Transfer.Id is not carried over unless this is assigned again.
            _info.PackList.TransferSentHeadId = _info.Transfer.Id;
            // Pages must exist before CurrentPage is set, and its setter marks Pages[0] (the info
            // page) as current.
            CreatePages();
            CurrentPage = Pages[0];

            // Button captions come from TextOptions by binding code. First throws if a code has no
            // entry, so a missing text stops construction.
            HoldCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Hold).Text, false,
                (a, o) => Hold());
            NextCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Next).Text, false,
                (a, o) => MoveToNextPage());
            PreviousCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Previous).Text,
                false, (a, o) => MoveToPreviousPage());
            CancelCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Cancel).Text, false,
                (a, o) => Cancel());

            // The second delegate is the can-execute check, so Refresh is only enabled while the
            // pack list page is showing.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Refresh).Text,
                false, (a, o) => ReloadPacks(), (a, o) => (CurrentPage.PageType == WizardPageType.PackList), brushResourceKey: "CODE.Framework-Icon-Sync"));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false,
                (a, o) => CloseWizard(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Hold, finish, void and both close paths all end in CloseViewForModel, so Unlock runs
            // after each of them. This is where server-side locks are released.
            Closed += (sender, args) => { Unlock(); };
        }
      
      
        #endregion

        #region Public ViewModel Properties
        public string ViewTitle
        {
            // The caption is looked up again on every read rather than cached.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TransferWizard).Text; }
        }
        public string FinishDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Finish).Text; }
        }
        public string NextDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Next).Text; }
        }
        public long TransferNumber { get; set; }

        public ViewAction HoldCmd { get; set; }
        public ViewAction NextCmd { get; set; }
        public ViewAction PreviousCmd { get; set; }
        public ViewAction CancelCmd { get; set; }

        public string TransferDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Transfer).Text; }
        }
        public string TransferNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Transfer).Text + " #"; }
        }

        public TransferWizardInfoDataModel Info
        {
            get { return _info; }
        }

        /// <summary>
        ///     Gets the pages.
        /// </summary>
        /// <value>The pages.</value>
        public ReadOnlyCollection<TransferWizardPageViewModelBase> Pages
        {
            get { return _pages; }
        }

        private ReadOnlyCollection<TransferWizardPageViewModelBase> _pages;

        /// <summary>
        ///     Gets the current page.
        /// </summary>
        /// <value>The current page.</value>
        public TransferWizardPageViewModelBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                // Returning early on the same page avoids toggling IsCurrentPage and raising
                // change notifications for nothing.
                if (ReferenceEquals(value, _currentPage))
                    // no change
                    return;

                if (_currentPage != null)
                    _currentPage.IsCurrentPage = false;
                _currentPage = value;
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;

                NotifyChanged("CurrentPage");
                // IsOnLastPage is computed from CurrentPage, so its notification has to be raised
                // together with CurrentPage's.
                NotifyChanged("IsOnLastPage");
            }
        }

        private TransferWizardPageViewModelBase _currentPage;

        /// <summary>
        ///     Determines whether this instance [can move to previous page].
        /// </summary>
        /// <returns>
        ///     <c>true</c> if this instance [can move to previous page]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanMoveToPreviousPage
        {
            // CurrentPageIndex is -1 when there is no current page, so this is false both then and
            // on the first page.
            get { return 0 < CurrentPageIndex; }
        }

        /// <summary>
        ///     Moves to next page if it is allowed.
        /// </summary>
        /// <returns></returns>
        private bool CanMoveToNextPage
        {
            // Only checks validation; the save through Update happens in MoveToNextPage.
            get { return CurrentPage != null && CurrentPage.IsValid(); }
        }

        /// <summary>
        ///     Gets the index of the current page.
        /// </summary>
        /// <value>The index of the current page.</value>
        private int CurrentPageIndex
        {
            get
            {
                if (CurrentPage == null)
                {
                    LoggingMediator.Log("Current page is null!", LogEventType.Warning);
                    return -1;
                }

                // IndexOf returns -1 if the current page is not in Pages.
                return Pages.IndexOf(CurrentPage);
            }
        }

        /// <summary>
        ///     Determines whether we are on the final page.
        /// </summary>
        /// <returns>
        ///     <c>true</c> if we are on the final page; otherwise, <c>false</c>.
        /// </returns>
        public bool IsOnLastPage
        {
            // With the five pages built in CreatePages, this is true only at index 4. A null page
            // gives -1, which is never 4.
            get { return CurrentPageIndex == Pages.Count - 1; }
        }
        #endregion

        #region Methods

        private void Hold()
        {
            // A valid page is saved with Update, and the view is closed only if that save
            // succeeds; otherwise the user stays to correct errors.
            if (CurrentPage.IsValid())
            {
                if (CurrentPage.Update())
                {
                    Controller.CloseViewForModel(this);
                }
                else
                {
                    Controller.Notification(
                        TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CorrectErrors).Text);
                }
            }
            else
            {
                Controller.Notification("Must complete\r\nform: " + CurrentPage.DisplayName);
            }
        }


        private void MoveToPreviousPage()
        {
            if (CanMoveToPreviousPage)
            {

                // When the previous page can be skipped, the wizard jumps back two, but only if
                // the target index is above zero. Otherwise CurrentPage stays as it is and is just
                // refreshed below.
                if (Pages[CurrentPageIndex - 1].CanSkip())
                {
                    if (CurrentPageIndex - 2 > 0)
                        CurrentPage = Pages[CurrentPageIndex - 2];
                }
                else
                {
                    CurrentPage = Pages[CurrentPageIndex - 1];
                }

                // The page reloads its data, and then every action's can-execute state is
                // re-evaluated so buttons match the new page.
                CurrentPage.Refresh();

                InvalidateAllActions();
           }
        }

        private void MoveToNextPage()
        {
            if (CanMoveToNextPage)
            {
                //save the pack model data to the modal
                if (CurrentPageIndex < Pages.Count - 1)
                {
                    // Saving comes before moving, so a failed Update keeps the user on the page
                    // with its data.
                    if (!CurrentPage.Update()) // cannot move next
                        return;

                    // A skippable next page is stepped over only if index + 2 still lies within
                    // Pages. For example, with 5 pages at index 2 and page 3 skippable, 2 < 3
                    // holds and the wizard goes to index 4. At index 3 with page 4 skippable,
                    // nothing changes.
                    if (Pages[CurrentPageIndex + 1].CanSkip())
                    {
                        if (CurrentPageIndex < Pages.Count - 2)
                            CurrentPage = Pages[CurrentPageIndex + 2];
                    }
                    else
                    {
                        CurrentPage = Pages[CurrentPageIndex + 1];
                    }
                    CurrentPage.Refresh();
                    InvalidateAllActions();
                }
                else
                {
                    // we're at the end, so we close the wizard
                    CloseWizardImplementation();
                }
            }
            else
            {
                // Shown when CurrentPage.IsValid fails (or there is no page), naming the step to
                // finish.
                Controller.Notification(
                    "Must complete\r\n" + CurrentPage.DisplayName + " step");
            }
        }

        private void CloseWizard()
        {
            // A saved transfer gets three choices. Yes finishes: it saves the current page,
            // adjusts inventory and closes. Exit No Change closes without saving. No keeps the
            // wizard open.
            if (_info.Transfer.IsSaved)
            {
                //need to close the rest of the wizard and refresh
                var messageBoxActions = new List<IViewAction>
                {
                    new MessageBoxViewAction("Yes",  false, (a, o) => CloseWizardImplementation()),
                    new MessageBoxViewAction("Exit No Change",  false, (a, o) => Controller.CloseViewForModel(this)),
                    new MessageBoxViewAction("No",  false, (a, o) => { })
                };

               // The confirmation text carries a <type> placeholder, which is filled with the
               // localized word for Transfer.
               Helpers.MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CloseConfirmation).Text.Replace("<type>", TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Transfer).Text),
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SecurityConfirmationRequired).Text, priority: DispatcherPriority.ApplicationIdle,
                    icon: MessageBoxImages.Exclamation, actions: messageBoxActions);
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
        }

        private void LoadRolePermissions()
        {
            // Only the TransferCreationApprove role is requested. The loop maps each returned
            // RoleIdentifier back to RoleType and copies that role's permission flag.
            var rolIds = new List<int> {(int)RoleType.TransferCreationApprove};
            var roles = Helper.LoadRolesPermissions(rolIds);
            foreach (var rolePermission in roles)
            {
                var item = (RoleType)rolePermission.RoleIdentifier;
                if (item == RoleType.TransferCreationApprove)
                {
                    _info.Transfer.CanUnlockTransfer = rolePermission.RolePermission;
                }
            }
        }

        private void CloseWizardImplementation() //need to close the wizard and refresh
        {
            // A failed save of the last page keeps the wizard open, as Hold does, so inventory is
            // adjusted only for a saved transfer.
            if (!CurrentPage.Update())
            {
                Controller.Notification(
                    TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CorrectErrors).Text);
                return;
            }
            // UpdateInventory passes the service call to AsyncWorker and returns, so the close
            // request below does not wait for the adjustment result.
            UpdateInventory();
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Handler for the info page's OnClose event. It closes without saving, and the Closed
        /// handler still runs Unlock.
        /// </summary>
        private void CloseNoAction(object sender, EventArgs e)
        {
            Controller.CloseViewForModel(this);
        }

        #region Creating/Managing Pages

        private void CreatePages()
        {
            // The order in this list fixes page indexes: info, inventory items menu, pack list
            // editor, summary, print documents. The skip arithmetic in navigation depends on it.
            var baseViewModel = new TransferWizardInfoViewModel(_info);

            //attach event handler
            baseViewModel.OnClose += CloseNoAction;


            var transferWizardListViewModel = new TransferWizardInventoryItemsMenuViewModel(_info);
            var transferWizardSelectPacksViewModel = new TransferWizardEditPackListViewModel(_info);
            var transferWizardSummaryViewModel = new TransferWizardSummaryViewModel(_info);
            var transferWizardPrintDocumentsViewModel = new TransferWizardPrintDocumentsViewModel(_info);

            var pages = new List<TransferWizardPageViewModelBase>
            {
                baseViewModel,
                transferWizardListViewModel,
                transferWizardSelectPacksViewModel,
                transferWizardSummaryViewModel,
                transferWizardPrintDocumentsViewModel
            };

            // Wrapping the list means callers of Pages cannot add, remove or reorder pages.
            _pages = new ReadOnlyCollection<TransferWizardPageViewModelBase>(pages);
        }


        #endregion



        #region Void Transfer

        /// <summary>
        /// Unlocks the transfer sent.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static UnlockTransferSentResponse UnlockTransferSent(UnlockTransferSentRequest request)
        {
            // The result is cast to the expected response type. A null result, or one of another
            // type, is replaced by PopulateNullResponse, so callers can read Success without a
            // null check. The other service wrappers below follow the same pattern.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockTransferSent(request)) as UnlockTransferSentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UnlockTransferSentResponse>();
            }
            return response;
        }

        /// <summary>
        /// Unlocks the transfer.
        /// </summary>
        /// <param name="supressError">if set to <c>true</c> [supress error].</param>
        private void UnlockTransfer(bool supressError = false)
        {
            // An empty Id means the transfer was never saved, so there is no server record to
            // unlock.
            if (_info.Transfer.Id == Guid.Empty)
            {
                return;
            }

            // The request is built inside the lambda, so it reads _info.Transfer.Id when the
            // worker runs it. Silent status keeps the call from showing busy state, and failures
            // are only reported when not suppressed.
            AsyncWorker.Execute(() => UnlockTransferSent(new UnlockTransferSentRequest() { TransferSentId = _info.Transfer.Id }),
               response =>
               {
                   if (!response.Success && !supressError)
                   {
                       Helpers.MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                   }
               }, status: ModelStatus.Silent);
        }

        private void Cancel()
        {
            
            // A saved transfer has to be voided on the server, and that flow closes the view only
            // on success. An unsaved transfer is simply closed.
            if (Info.Transfer.IsSaved)
            {
                VoidTransfer();
            }
            else
            {
                Controller.CloseViewForModel(this);
            }
            
        }

        private void VoidTransfer()
        {
            // VoidData is passed as the callback that does the actual void. It reads
            // Info.Transfer.VoidReason, so a reason set on the passed transfer before it runs is
            // sent along. Void_Transfer names the role tied to this request.
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
            {
                Id = Info.Transfer.Id,
                ReferenceNumber = Info.Transfer.TransferNumber.ToString(),
                ReferenceType = VoidType.TransferSentHead,
                RoleIdentifier = RoleType.Void_Transfer
            }, VoidData, Info.Transfer);
        }

        private static VoidTransferSentResponse VoidTransferSent(VoidTransferSentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidTransferSent(request)) as VoidTransferSentResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<VoidTransferSentResponse>();
            }
            return response;
        }

        private void VoidData()
        {
            // The session is processed against the transfer Id, and VoidExistingTicket is always
            // requested.
            var voidRequest = new VoidTransferSentRequest
            {
                TransferId = Info.Transfer.Id,
                VoidExistingTicket = true,
                CurrentSession =
                    SessionHelper.ProcessSession(CurrentSession, Info.Transfer.Id, this, 0)
            };
            if (Info.Transfer.VoidReason != null)
            {
                // Converts the client void reason into the service contract type. The field is
                // left unset when there is no reason.
                voidRequest.VoidReason = Info.Transfer.VoidReason.ConvertToType<VoidReasonDataModel, VoidReasonInformation>(); ;
            }

            var response = VoidTransferSent(voidRequest);
            // A failure flagged SuppressMessage shows no error and falls through to close, the
            // same as a success.
            if (!response.Success && !response.SuppressMessage)
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
                return;
            }

            Controller.CloseViewForModel(this);
        }
        #endregion

        #region Unlock Pack

        private static UnlockPackResponse UnlockPack(UnlockPackRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockPack(request)) as UnlockPackResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<UnlockPackResponse>();
            }
            return response;
        }

        private void UnlockPack(Guid packId, bool supressError = false)
        {
            // Runs synchronously. Callers that pass supressError true ignore failures.
            var response = UnlockPack(new UnlockPackRequest() { PackId = packId });
            if (!response.Success && !supressError)
            {
                Helpers.MessageBoxHelper.ShowError(response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
            }
        }

        #endregion

        #region Inventory Manipulation
        private static SaveInventoryAdjustmentFromTransferItemResponse SaveInventoryAdjustmentFromTransferItem(SaveInventoryAdjustmentFromTransferItemRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveInventoryAdjustmentFromTransferItem(request)) as SaveInventoryAdjustmentFromTransferItemResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveInventoryAdjustmentFromTransferItemResponse>();
            }
            return response;
        }

        private void UpdateInventory()
        {
            // Nothing is sent while the transfer is Pending, or when the yard has inventory
            // updates turned off.
            if (Info.Transfer.TransferStatus == TransferSentStatus.Pending || !YardOptions.InventoryUpdate)
            {
                return;
            }

           
            // Every item Id on the transfer is sent. VoidExisting is true only when the transfer's
            // status is Void.
            AsyncWorker.Execute(() => SaveInventoryAdjustmentFromTransferItem(new SaveInventoryAdjustmentFromTransferItemRequest
            {
                TransferItemIds = Info.Transfer.Items.Select(item => item.Id).ToList(), VoidExisting = Info.Transfer.TransferStatus == TransferSentStatus.Void
            }),

                    response =>
                    {
                        // Even a successful response shows its message if FailureInformation holds
                        // text, with each '#' turned into a line break.
                        if (!response.Success || !string.IsNullOrEmpty(response.FailureInformation))
                        {
                            Helpers.MessageBoxHelper.Show(response.FailureInformation.Replace("#","\r\n"), priority: DispatcherPriority.ApplicationIdle, icon: MessageBoxImages.Error);
                        }
                    }, status: ModelStatus.Silent);
        }
        #endregion

        private void ReloadPacks()
        {
            // Guards both on page type and on the cast, since the action may run while another
            // page is showing or the page may be of another class.
            if (CurrentPage.PageType != WizardPageType.PackList)
            {
                return;
            }

          
            var page = CurrentPage as TransferWizardEditPackListViewModel;
            if (page == null)
            {
                return;
            }

            // Each pack locked during editing is released quietly, and the list is cleared so the
            // reload starts with no recorded locks. The page then reloads its packs.
            if (Info.OpenedPacks != null)
            {
                foreach (var pack in Info.OpenedPacks)
                {
                    UnlockPack(pack.Id, true);
                }
                Info.OpenedPacks.Clear();
            }

            
            page.Refresh();
        }

        /// <summary>
        /// Unlocks this instance.
        /// </summary>
        private void Unlock() // unlock any packs and the pack head record
        {
            // Releases the transfer lock in the background with errors hidden, then each opened
            // pack synchronously. OpenedPacks is not cleared here.
            UnlockTransfer(true);
            if (Info.OpenedPacks != null)
            {
                foreach (var pack in Info.OpenedPacks)
                {
                    UnlockPack(pack.Id, true);
                }
            }
            // The request only carries the processed session, which is passed with the model and
            // session ids so the server-side session is cleared.
            var request = new SaveTransferSentRequest()
            {
                CurrentSession = SessionHelper.ProcessSession(CurrentSession, CurrentSession.ItemIds, this, 0)
            };
            SessionHelper.PostServiceClearSession(request, CurrentSession.ModelId, CurrentSession.SessionId);
        }

        #endregion
    }
}
