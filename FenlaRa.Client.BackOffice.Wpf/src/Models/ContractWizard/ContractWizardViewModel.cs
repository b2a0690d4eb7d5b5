/*
 * Runs a two-page contract wizard. The constructor builds one shared info model holding contract,
 * shipment and pack list heads, links the shipment and pack list to the contract's id, creates
 * both pages over that model and shows the first. Navigation saves the current page through Update
 * before moving forward and skips any neighbouring page whose CanSkip returns true. Finishing
 * saves, hands off to shipment entry in the shipping controller and closes the view. Cancel voids
 * an already saved contract through the back-office service, and every close unlocks the packs
 * recorded as opened.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;

using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.ContractWizard
{
    public class ContractWizardViewModel : ViewModel
    {
        public ContractWizardViewModel()
        {
            _info = new ContractWizardInfoDataModel
            {
                Contract = new ContractWizardHeadDataModel(),
                Shipment = new ContractWizardShipmentHeadDataModel {CreatedByUserId = FenlaRaPrincipal.CurrentUserId},
                PackList = new PackListHeadDataModel {CreatedByUserId = FenlaRaPrincipal.CurrentUserId}
            };

            // The links take the contract's id as it stands when the wizard opens, before any page
            // has run.
            _info.Shipment.ContractHeadId = _info.Contract.Id;
            _info.PackList.ContractHeadId = _info.Contract.Id;
           
            // Pages must exist before CurrentPage is set, because Pages[0] reads the collection
            // CreatePages builds.
            CreatePages();
            CurrentPage = Pages[0];

            // Captions come from TextOptions.TextList, and First throws if no entry has the
            // binding code, so each code used here must be present.
            HoldCmd = new ViewAction(TextOptions.TextList.First(t=>t.BindingCodeEnum == TextBindingName.BtnHold).Text, false, (a, o) => Hold());
            NextCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnNext).Text, false, (a, o) => MoveToNextPage());
            PreviousCmd = new ViewAction(TextOptions.TextList.First(t=>t.BindingCodeEnum ==TextBindingName.BtnPrevious).Text, false, (a, o) => MoveToPreviousPage());

            CancelCmd = new ViewAction(TextOptions.TextList.First(t=>t.BindingCodeEnum == TextBindingName.BtnCancel).Text, false, (a, o) => Cancel());
            // The close button goes through CloseWizard's confirmation box rather than closing the
            // view directly.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnClose).Text, false, (a, o) => CloseWizard(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));

            // Whatever path closes the view, the opened packs are unlocked afterwards with errors
            // suppressed.
            Closed += (sender, args) => UnlockPacks();
        }

        #region dynamic text

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t=>t.BindingCodeEnum  == TextBindingName.WizardPageViewtitle).Text; }
        }
        public string FinishDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Button5Finish).Text; }
        }

        public string NextDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.BtnNext).Text; }
        }
        public long ContractNumber { get; set; }

        public long ShipmentNumber { get; set; }

        public string ContractDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LblContract).Text; }
        }

        public string ShipmentNumberDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LblShipment).Text + " #"; }
        }
        #endregion //Dynamic text
        #region Command

        public ViewAction HoldCmd { get; set; }
        public ViewAction NextCmd { get; set; }
        public ViewAction PreviousCmd { get; set; }
        public ViewAction CancelCmd { get; set; }
        /// <summary>
        /// Steps back one page, or two when the page just before is skippable. In that case the
        /// jump only happens if the index two back is greater than zero; otherwise CurrentPage
        /// stays as it is.
        /// </summary>
        private void MoveToPreviousPage()
        {
            if (!CanMoveToPreviousPage)
                return;

            if (Pages[CurrentPageIndex - 1].CanSkip())
            {
                if ((CurrentPageIndex - 2) > 0)
                {
                    CurrentPage = Pages[CurrentPageIndex - 2];
                }
            }
            else
                CurrentPage = Pages[CurrentPageIndex - 1];
            // Refresh runs even when no move took place, so the page reloads its data from the
            // shared model either way.
            CurrentPage.Refresh();
        }

        /// <summary>
        /// Saves the current page and closes the view without launching shipment entry. An invalid
        /// page or a failed save keeps the wizard open with a notification.
        /// </summary>
        private void Hold()
        {
            if (CurrentPage.IsValid())
            {
                if(CurrentPage.Update())
                    Controller.CloseViewForModel(this);
                else
                {
                    Controller.Notification(
                        TextOptions.TextList.First(r => r.BindingCodeEnum == TextBindingName.SaveFail).Text);
                }
            }

            else
                Controller.Notification("Must complete\r\nform: " + CurrentPage.DisplayName);
        }
        /// <summary>
        /// With two pages, from index 0 the page is saved, then page 1 is shown unless it can be
        /// skipped. Skipping needs index &lt; Count - 2, which is 0 &lt; 0, so a skippable page 1
        /// leaves the wizard on page 0. On the last page the call finishes the wizard instead.
        /// </summary>
        private void MoveToNextPage()
        {
            if (!CanMoveToNextPage)
            {
                Controller.Notification("Must complete\r\n" + CurrentPage.DisplayName + " step");
                return;
            }
            if (CurrentPageIndex < Pages.Count - 1)
            {
                // A failed save stops here with no notice from this method, leaving the wizard on
                // the current page.
                if(!CurrentPage.Update())
                    return;
                if (Pages[CurrentPageIndex + 1].CanSkip())
                {
                    if ((CurrentPageIndex) < Pages.Count -2)
                    {
                        CurrentPage = Pages[CurrentPageIndex + 2];
                    }
                }
                else
                    CurrentPage = Pages[CurrentPageIndex + 1];
                CurrentPage.Refresh();
            }
            else
            {
                CloseWizardImplementation();
            }
        }
       
        /// <summary>
        /// Loose shipments pass the ids of all contract items plus gross and tare weight. Every
        /// other shipment type passes only the contract id and the type.
        /// </summary>
        private void LaunchShipment()
        {
            if (Info.Shipment.ShipmentType == ContractShipmentType.Loose)
            { 
                Controller.Action("Shipping", "AddShipmentFromWizardLoose", new
                {
                    contractId = Info.Contract.Id,
                    shipType = Info.Shipment.ShipmentType, 
                    idList = Info.Contract.ContractItems.Select(itm => itm.Id).ToList(), Info.Shipment.GrossWeight, Info.Shipment.TareWeight
                });
            }
            else
            {
                Controller.Action("Shipping", "AddShipmentFromWizardPack", new
                {
                    contractId = Info.Contract.Id,
                    shipType = Info.Shipment.ShipmentType
                });
            }
        }
      
        /// <summary>
        /// Offers three choices. Yes saves and hands off through CloseWizardImplementation, Exit No
        /// Change closes without saving, and No does nothing. The message text has its
        /// "&lt;type&gt;" placeholder replaced by the contract label.
        /// </summary>
        private void CloseWizard()
        {
            var closeWithoutConfirmationActions = new List<IViewAction>()
            {
                new MessageBoxViewAction("Yes", false, (a, o) => CloseWizardImplementation()),
                new MessageBoxViewAction("Exit No Change", false, (a, o) => Controller.CloseViewForModel(this)),
                
                new MessageBoxViewAction("No", false, (a, o) => { return; })
            };
            MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MessCloseWizard).Text.Replace("<type>", TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.LblContract).Text), TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.MessConfirmCloseWiz).Text, MessageBoxButtons.OK, MessageBoxImages.Information, null, 15, closeWithoutConfirmationActions);

        }

        /// <summary>
        /// Saves the current page, then hands off to shipment entry, then closes. When the save
        /// fails the wizard stays open and a message is shown.
        /// </summary>
        private void CloseWizardImplementation()
        {
            if (!CurrentPage.Update())
            {
                Controller.Notification(
                    TextOptions.TextList.First(r => r.BindingCodeEnum == TextBindingName.SaveFail).Text);
                return;
            }
            // Shipment entry is started before this view closes; the Closed handler then unlocks
            // the opened packs.
            LaunchShipment();
            Controller.CloseViewForModel(this);
        }


        #endregion // Command
        #region Info

        public ContractWizardInfoDataModel Info
        {
            get { return _info; }
        }

        private ContractWizardInfoDataModel _info;
        #endregion //Info
      
        #region Pages

        public ReadOnlyCollection<ContractWizardPageViewModelBase> Pages { get { return _pages; } }

        /// <summary>
        /// Navigation can only change the page through this private setter, which keeps the
        /// IsCurrentPage flag on the shown page alone.
        /// </summary>
        public ContractWizardPageViewModelBase CurrentPage
        {
            get { return _currentPage; }
            private set
            {
                if (value == _currentPage)
                    return;
                if(_currentPage!=null)
                    _currentPage.IsCurrentPage = false;
                _currentPage = value;
                if (_currentPage != null)
                    _currentPage.IsCurrentPage = true;
                // IsOnLastPage is derived from the current page, so it is announced here too so
                // that bound buttons update.
                NotifyChanged("CurrentPage");
                //Refresh the buttons
                NotifyChanged("IsOnLastPage");
            }
        }

        /// <summary>
        /// False on the first page and also when CurrentPageIndex is -1.
        /// </summary>
        private bool CanMoveToPreviousPage
        {
            get
            {
                return (0 < CurrentPageIndex);
            }
        }

        /// <summary>
        /// Calls the service once per opened pack, synchronously, with errors suppressed so that
        /// closing is not interrupted by message boxes.
        /// </summary>
        private void UnlockPacks()
        {
            if (Info.OpenedPacks == null)
                return;
            foreach (var packId in Info.OpenedPacks.Select(pck=>pck.Id))
            {
               UnlockPack(packId, true);
            }
        }

        /// <summary>
        /// Both pages receive the same Info instance, so data entered on one page is visible to the
        /// other and to this wizard.
        /// </summary>
        private void CreatePages()
        {
            var page1 = new ContractWizardInfoViewModel(Info);
            var page2 = new ContractWizardInventoryItemsMenuViewModel(Info);

            var pageList = new List<ContractWizardPageViewModelBase>
                           {
                              page1,page2
                           };
            _pages = new ReadOnlyCollection<ContractWizardPageViewModelBase>(pageList);

        }

        /// <summary>
        /// A contract that is already saved has to go through the void flow, while an unsaved one
        /// is simply dropped by closing the view.
        /// </summary>
        private void Cancel()
        {
            if(Info.Contract.IsSaved)
                VoidContract();
            else 
                Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// VoidRequest receives VoidData as its callback; the view closes only from VoidData, after
        /// the service reports success.
        /// </summary>
        private void VoidContract()
        {
            VoidRequestHelperViewModel.VoidRequest(new VoidReferenceDataModel
                                                   {
                                                       Id = Info.Contract.Id,
                                                       ReferenceNumber = Info.Contract.ContractNumber.ToString(),
                                                       ReferenceType = VoidType.ContractHead,
                                                       RoleIdentifier = RoleType.Void_Contract 
                                                   }, VoidData, Info.Contract);
        }

        /// <summary>
        /// A null service response is replaced by PopulateNullResponse, so callers can read Success
        /// without a null check.
        /// </summary>
        private static VoidSpotContractResponse VoidSpotContract(VoidSpotContractRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.VoidSpotContract(request)) as VoidSpotContractResponse;
            return response ?? ServiceHelper.PopulateNullResponse<VoidSpotContractResponse>();
        }

        private void VoidData()
        {
            var request = new VoidSpotContractRequest
            {
                ContractId = Info.Contract.Id,
                UserId = FenlaRaPrincipal.CurrentUserId
            };
            // The void reason is optional; when present it is converted to the service's reason
            // type before sending.
            if (Info.Contract.VoidReason != null)
            {
                request.VoidReason = Info.Contract.VoidReason.ConvertToType < VoidReasonDataModel,VoidReasonInformation>();
            }
            var response = VoidSpotContract(request);
            if (!response.Success)
            {
                // On failure the wizard stays open and shows the service's failure text.
                MessageBoxHelper.ShowError(response.FailureInformation);
            } 
            else

                Controller.CloseViewForModel(this);
        }
       
        private static UnlockShipmentResponse UnlockShipment(UnlockShipmentRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockShipment(request)) as UnlockShipmentResponse;
            return response ?? ServiceHelper.PopulateNullResponse<UnlockShipmentResponse>();
        }

        /// <summary>
        /// Runs the service call through AsyncWorker and handles the response in its completion
        /// callback. A failure shows an error unless supressError is true.
        /// </summary>
        private void UnlockShipment(Guid shipmentId, bool supressError = false)
        {
            AsyncWorker.Execute(()=>
                UnlockShipment(new UnlockShipmentRequest
                         {
                             ShipmentId = shipmentId
                         }), response =>
                                 {
                                     if (!response.Success && !supressError)
                                     {
                                         MessageBoxHelper.ShowError(response.FailureInformation);
                                     }
                                 });
        }
        private static UnlockPackResponse UnlockPack(UnlockPackRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.UnlockPack(request)) as UnlockPackResponse;
            return response ?? ServiceHelper.PopulateNullResponse<UnlockPackResponse>();
        }

        /// <summary>
        /// Unlike the shipment variant this call is synchronous. It shows an error only when the
        /// call fails and supressError is false.
        /// </summary>
        private void UnlockPack(Guid packId, bool supressError = false)
        {
            var response =UnlockPack(new UnlockPackRequest{PackId = packId});
            if (response.Success || supressError)
                return;
            MessageBoxHelper.ShowError(response.FailureInformation);
        }
        /// <summary>
        /// Index of the current page
        /// </summary>
        private int CurrentPageIndex
        {
            // Returns -1 when no page is current (logging an error) and also when the page is not
            // in Pages. This lets the navigation checks fail instead of indexing.
            get
            {
                if (CurrentPage == null)
                {
                    LoggingMediator.Log("Current page is null!", LogEventType.Error);
                    return -1;    
                }

                return Pages.IndexOf(CurrentPage);
            }
        }

        /// <summary>
        /// _pages is set once in CreatePages, and _currentPage is changed only through the
        /// CurrentPage setter. IsOnLastPage compares against Count - 1, so with two pages it is
        /// true at index 1.
        /// </summary>
        private ReadOnlyCollection<ContractWizardPageViewModelBase> _pages;
        private ContractWizardPageViewModelBase _currentPage;

        /// <summary>
        /// True if the current page if the last on in this wizard.
        /// </summary>
        public bool IsOnLastPage { get { return CurrentPageIndex == Pages.Count - 1; } }
        /// <summary>
        /// True if the user can go to the next page.
        /// </summary>
        private bool CanMoveToNextPage { get { return CurrentPage != null && CurrentPage.IsValid(); } }

        #endregion Pages
    }
}
