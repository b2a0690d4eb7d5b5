/*
 * Shows the packs of one status (void, held or closed) in a filterable, sortable list, loaded from
 * the back-office service either for the current yard or for one inventory. The constructor picks
 * the actions from the status, then starts a load whose callback rebuilds PackList, wraps it in
 * the default collection view as Items and attaches FilterPackList. Typing in FilterString
 * refreshes that view, SelectedSortType rewrites its sort descriptions, and Search asks the
 * service for a single pack by tag. For void lists, selecting a pack recomputes whether it may be
 * restored, and the unvoid action then saves an inventory adjustment and reloads the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class PackListViewModel : ViewModel
    {

        /// <summary>
        /// Returned by the unvoid action's can-execute check; set first from the role permission
        /// and later overwritten by the SelectedPack setter.
        /// </summary>
        private bool _canVoidPack;
        #region Methods
        /// <summary>
        /// Action setup depends on the status: void lists get the unvoid action, only if the
        /// permission is granted at construction, while other statuses get OpenPackCmd, which stays
        /// null for void lists. The load at the end runs asynchronously, so the list is empty when
        /// the constructor returns.
        /// </summary>
        public PackListViewModel(PackStatus status, Guid? inventoryIdFilter = null)
        {
            PackType = status;
            if (PackType == PackStatus.Void)
            {
                // If this is false the unvoid action is never added, so later selections cannot
                // enable it.
                _canVoidPack = Helper.LoadRolePermission(47);

                if (_canVoidPack)
                {
                    Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.UnVoidPack).Text, false, (a, o) => UnvoidPack(),
                             (a, o) => _canVoidPack, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo"));
                }
                
                
            }
            else
            {
                OpenPackCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text, false, (a, o) => OpenPack());    
            }

            AssignViewName();

            if (ComputerSettings.AllowTagPictureAccess)
            {
                // The picture action is added only when the computer setting is on, and its
                // can-execute check reads the same setting again.
                Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackPictures).Text, false, (a, o) => ViewPicture(),
                        (a, o) => ComputerSettings.AllowTagPictureAccess, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Pictures"));
            }

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text, false, (a, o) => Controller.CloseViewForModel(this),
                         null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));

            SearchCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PakSearchCmd).Text, false, (a, o) => Search());
            
            // Set before any load, while Items is still null, so no refresh runs; an empty filter
            // matches every pack because Contains("") is true.
            FilterString = string.Empty;
            LoadSortDescriptions();

            if (inventoryIdFilter == null)
            {
                LoadList();
            }
            else
            {
                LoadListByInventory(inventoryIdFilter.Value);
            }

        }

      


        #region Properties

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text; }
        }

        public Guid CustomerId { get; set; }
        /// <summary>
        /// Reassigned by each load without its own change notification; the loads raise
        /// NotifyChanged("") afterwards so bindings pick up the new view.
        /// </summary>
        public ICollectionView Items { get; set; }
        private List<PackListDataViewModel> _packList = new List<PackListDataViewModel>();

        public List<PackListDataViewModel> PackList
        {
            get { return _packList; }
            set { _packList = value; }
        }

        private PackListDataViewModel _selectedPack;

        public PackListDataViewModel SelectedPack
        {
            get { return _selectedPack; }
            // Selecting a pack re-evaluates whether it may be restored, but only when the pack has
            // a void date; otherwise the previous flag value is kept.
            set
            {
               // The reference is stored even when the checks below return early, so a pack
               // without a void date keeps the previous permission value.
               _selectedPack = value;
                  
               if(_selectedPack == null) return;
               if(_selectedPack.VoidDate == null) return;

               // Builds a "month-01-year" string from the current inventory options and parses it
               // with the invariant culture, giving the first day of the inventory month. With
               // month 7 the string starts "7-01-", which the invariant culture reads as the first
               // of July.
               DateTime invDate = Convert.ToDateTime(YardOptions.CurrentInventoryMonth + "-01-" + YardOptions.CurrentInventoryYear, System.Globalization.CultureInfo.InvariantCulture);

               // A pack voided on or after the first day of the current inventory month can be
               // restored; one voided earlier cannot.
               _canVoidPack = _selectedPack.VoidDate >= invDate;
               // Makes the actions query their can-execute checks again so the unvoid button
               // reflects the new flag.
               InvalidateAllActions();

            }
        }

        public ViewAction SearchCommand { get; set; }
        public ViewAction OpenPackCmd { get; set; }


        public PackStatus PackType { get; set; }

        private string _viewTitle;
        public string ViewTitle
        {
            get { return _viewTitle; }
            set { _viewTitle = value; NotifyChanged("ViewTitle"); }
        }


        private string _filterString;
        public string FilterString
        {
            get { return _filterString; }
            set
            {
                // Null is stored but does not trigger a refresh; any other value re-runs
                // FilterPackList over every item of Items.
                _filterString = value;
                if (value != null)
                    if (Items != null)
                        Items.Refresh();
            }
        }

        public List<string> SortList { get; set; }

        private int _selectedSortType;
        public int SelectedSortType
        {
            get { return _selectedSortType; }
            set
            {
                // The value is an index into SortList, which ApplySortListType maps to a sort
                // description.
                _selectedSortType = value;
                ApplySortListType(value);
                NotifyChanged("SelectedSortType");
            }
        }

        #endregion
        #endregion

        #region Unvoid Pack
        /// <summary>
        /// A null response, or one that is not an UnVoidPackResponse, is replaced by the result of
        /// PopulateNullResponse.
        /// </summary>
        private static UnVoidPackResponse UnVoidPack(UnVoidPackRequest request)
        {
            var response = new ServiceHelper().Call(service => service.UnVoidPack(request)) as UnVoidPackResponse;
            return response ?? ServiceHelper.PopulateNullResponse<UnVoidPackResponse>();
        }
        /// <summary>
        /// Does nothing without a selection. On success it reports the tag number, starts the
        /// inventory adjustment and reloads the list; these calls are not chained, so the reload
        /// does not wait for the adjustment to finish.
        /// </summary>
        private void UnvoidPack()
        {
            if(SelectedPack == null) return;

            AsyncWorker.Execute(()=> UnVoidPack(new UnVoidPackRequest{PackId = SelectedPack.Id}),
            (response) =>
                {
                    if (response.Success)
                    {

                        // The "<#>" placeholder in the first text is replaced by a space and the
                        // tag number, and the unvoided text is appended after another space.
                        StatusMessageHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.PackWasVoid).Text.Replace("<#>", " " + SelectedPack.TagNumber) + " " + 
                        TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Unvoided).Text, ApplicationStatus.Success, DispatcherPriority.ApplicationIdle);
                        SaveInventoryAdjustment(SelectedPack.Id);
                        LoadList();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, "", CODE.Framework.Wpf.Mvvm.MessageBoxButtons.OK, null,15,null, null, DispatcherPriority.ApplicationIdle);
                    }

                }, disableUi: this, modelStatus: ModelStatus.Busy);

        }

        /// <summary>
        /// Runs without disabling the view, and only a failure is reported, as an error status
        /// message rather than a dialog.
        /// </summary>
        private void SaveInventoryAdjustment(Guid packId)
        {
            var request = new SaveAdjustmentFromPackRequest {PackId = packId};
            AsyncWorker.Execute(() => SaveAdjustmentFromPack(request),
            (response) =>
            {
                if (!response.Success)
                {
                    StatusMessageHelper.Show(response.FailureInformation,ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            }

            });
        
        }

        #endregion

        #region SaveAdjustmentFromPack
        
        /// <summary>
        /// Same pattern as the other service wrappers: a null or wrongly typed response is replaced
        /// through PopulateNullResponse.
        /// </summary>
        private static SaveAdjustmentFromPackResponse SaveAdjustmentFromPack(SaveAdjustmentFromPackRequest request)
        {
            var response = new ServiceHelper().Call(service => service.SaveAdjustmentFromPack(request)) as SaveAdjustmentFromPackResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveAdjustmentFromPackResponse>();

        }

        #endregion
        /// <summary>
        /// Matching ignores case and looks at the internal pack number and the print description.
        /// For example, the filter "ab1" matches a pack whose description contains "AB12".
        /// </summary>
        private bool FilterPackList(object item)
        {
            var pack = item as PackListDataViewModel;

            if (pack == null) return false;

            return pack.InternalPackNumber.ToLower().Contains(FilterString.ToLower()) ||
                   pack.PrintDescription.ToLower().Contains(FilterString.ToLower());
        }

        /// <summary>
        /// Only closed and held lists get a title here; void lists leave ViewTitle as it was.
        /// </summary>
        private void AssignViewName()
        {
            if (PackType == PackStatus.Closed)
                ViewTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ActivePackTitle).Text;
            if (PackType == PackStatus.Held)
                ViewTitle = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ProcessedPackTitle).Text;
        }

        /// <summary>
        /// The order of these entries has to match the indexes handled in ApplySortListType.
        /// </summary>
        private void LoadSortDescriptions()
        {
            SortList = new List<string>()
                           {
                               "Sort by date asc",
                               "Sort by date desc",
                               "Sort by tag number asc",
                               "Sort by tag number desc"
                           };
        }

        /// <summary>
        /// Each handled index replaces the whole sort with one description; indexes outside 0 to 3
        /// leave the current sort unchanged. Items must already exist, which is the case only after
        /// a load has completed.
        /// </summary>
        private void ApplySortListType(int index)
        {
            if (index == 0)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("DateCreated", ListSortDirection.Ascending));
            }

            if (index == 1)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("DateCreated", ListSortDirection.Descending));
            }

            if (index == 2)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("TagNumber", ListSortDirection.Ascending));
            }

            if (index == 3)
            {
                Items.SortDescriptions.Clear();
                Items.SortDescriptions.Add(new SortDescription("TagNumber", ListSortDirection.Descending));
            }
        }


        /// <summary>
        /// With a selection this closes the view through the controller; without one nothing
        /// happens.
        /// </summary>
        private void OpenPack()
        {
            if (SelectedPack != null)
            {
                Controller.CloseViewForModel(this);
            }

        }


        private void ViewPicture()
        {

            // Sends the ids of every pack in PackList, including packs hidden by the current
            // filter, not just the selected one.
            Jpegger.ViewPicturesByPackId(PackList.Select(pk=> pk.Id).ToList());
        }

        #region Get pack by tag #

        private static GetPackByTagNumberResponse GetPackByTagNumber(GetPackByTagNumberRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetPackByTagNumber(request)) as GetPackByTagNumberResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetPackByTagNumberResponse>();
        }
        /// <summary>
        /// Splits the filter text at its first dash into a prefix and a number. "AB-1234" gives
        /// prefix "AB" and number 1234, "1234" gives no prefix and 1234, and text that does not
        /// parse leaves the number 0. The whole text is also sent as the internal pack number.
        /// </summary>
        private void Search()
        {
            long number;
            string prefix = null;
            if (FilterString.Contains("-"))
            {
                Int64.TryParse(FilterString.Substring(FilterString.IndexOf('-') + 1), out number);
                prefix = FilterString.Substring(0, (FilterString.IndexOf('-')));
               
            }
            else
            {
                Int64.TryParse(FilterString, out number);
            }

            AsyncWorker.Execute(() => GetPackByTagNumber(new GetPackByTagNumberRequest
                                                             {
                                                                 TagNumber = number, Prefix = prefix,
                                                                 YardId = YardOptions.YardId,
                                                                 InternalPackNumber = FilterString
                                                             }),
         (response) =>
         {
             if (response.Success)
             {
                 // Only a pack whose status matches this list's status is selected and opened;
                 // assigning SelectedPack also runs the void-date check in its setter.
                 if (response.Pack.PackStatus == (int) PackType)
                 {
                     var pack = new PackListDataViewModel();
                     Mapper.Map(response.Pack, pack);
                     SelectedPack = pack;
                     OpenPack();
                 }
                 else
                 {
                     // The status is shown by name by casting the returned integer back to
                     // PackStatus.
                     Controller.Notification("Pack " + response.Pack.TagNumber + " is\r\n" + (PackStatus)response.Pack.PackStatus, "", "", "", null, null, "", null, null);
                 }
             }
             else
             {
                 MessageBoxHelper.ShowError(response.FailureInformation, "", CODE.Framework.Wpf.Mvvm.MessageBoxButtons.OK, null, 15, null, null, DispatcherPriority.ApplicationIdle);
             } 
         }, disableUi: this, modelStatus: ModelStatus.Busy);

        }
        #endregion 
      
        #region Get PackList
        /// <summary>
        /// A null or wrongly typed response is replaced through PopulateNullResponse, so the
        /// callback can always read Success.
        /// </summary>
        private static GetPackListResponse GetPackList(GetPackListRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetPackList(request)) as GetPackListResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetPackListResponse>();
        }

        /// <summary>
        /// Loads every pack of this list's status for the current yard. The callback replaces
        /// PackList with a new list rather than filling the cleared one, so the view it builds
        /// afterwards wraps the new instance.
        /// </summary>
        private void LoadList()
        {
            PackList.Clear();
            AsyncWorker.Execute(() => GetPackList(new GetPackListRequest
                {
                    PackStatus = PackType,
                    YardId =  YardOptions.YardId

                }),
                (response) =>
                {
                    if (response.Success)
                    {

                        PackList = new List<PackListDataViewModel>();
                       
                        foreach (var pk in response.Packs)
                        {
                            var pack = new PackListDataViewModel();
                            Mapper.Map(pk, pack);

                            // Each status shows a different date in Text3: void date for voided
                            // packs, creation date for held (open) packs, closed date for closed
                            // packs.
                            if (PackType == PackStatus.Void)
                            {
                                pack.Text3 = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Void).Text + ": " + pack.VoidDate.ToString();
                            }

                            if (PackType == PackStatus.Held)
                            {
                                pack.Text3 = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Open).Text + ": " + pack.DateCreated.ToString();
                            }

                            if (PackType == PackStatus.Closed)
                            {
                                pack.Text3 = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Closed).Text + ": " + pack.DateClosed.ToString();
                            }
                         

                            // Location and row are joined with a single space.
                            pack.Location = pk.Location + " " + pk.Row;
                            PackList.Add(pack);
                        }

                        // The default view is fetched again for the new list, and the filter has
                        // to be attached again because it belongs to that view.
                        Items = CollectionViewSource.GetDefaultView(PackList);
                        Items.Filter = FilterPackList;
                        
                        // An empty property name tells WPF that every property changed, so
                        // bindings to Items, PackList and the others all refresh.
                        NotifyChanged("");

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, "", CODE.Framework.Wpf.Mvvm.MessageBoxButtons.OK, null, 15, null, null, DispatcherPriority.ApplicationIdle);
                    }
                }, disableUi: this, modelStatus: ModelStatus.Busy);

        }
        #endregion

        #region Get PackListByInventory
        
        /// <summary>
        /// A null or wrongly typed response is replaced through PopulateNullResponse.
        /// </summary>
        private static GetPacksByInventoryIdResponse GetPacksByInventoryId(GetPacksByInventoryIdRequest request)
        {
            var response = new ServiceHelper().Call(service => service.GetPacksByInventoryId(request)) as GetPacksByInventoryIdResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetPacksByInventoryIdResponse>();
        }
        

        /// <summary>
        /// Loads the packs of this list's status that belong to one inventory, sending the status
        /// as an integer. Unlike LoadList, every pack gets the open label with its creation date
        /// and Location is left as mapped.
        /// </summary>
        private void LoadListByInventory(Guid invId)
        {
            PackList.Clear();
            AsyncWorker.Execute(() => GetPacksByInventoryId(new GetPacksByInventoryIdRequest
                                                             {
                                                                 PackStatusFilter = (int)PackType,
                                                                 InventoryId = invId
                                                             }),
                (response) =>
                {
                    if (response.Success)
                    {

                        PackList = new List<PackListDataViewModel>();

                        foreach (var pk in response.Packs)
                        {
                            var pack = new PackListDataViewModel();
                            Mapper.Map(pk, pack);                          
                            pack.Text3 = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Open).Text + ": " + pack.DateCreated.ToString();
                   
                         
                            PackList.Add(pack);
                        }

                        // Rebuilds the filtered view over the new list, as LoadList does, and the
                        // notification below republishes it.
                        Items = CollectionViewSource.GetDefaultView(PackList);
                        Items.Filter = FilterPackList;

                        NotifyChanged("");

                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation, "", CODE.Framework.Wpf.Mvvm.MessageBoxButtons.OK, null, 15, null, null, DispatcherPriority.ApplicationIdle);
                    }
                }, disableUi: this, modelStatus: ModelStatus.Busy);

        }

        #endregion
    }
}
