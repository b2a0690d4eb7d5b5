/*
 * Backs a window that lists the packs of one inventory. The constructor stores the packs, then
 * InitializeData fetches the yard name for the first pack and fills each pack's PackType through a
 * user-defined list lookup. It then wraps Packs in a sorted, filtered collection view, and only
 * after that does LoadActions create the commands. PacksViewFilter reads the search string and the
 * selected filter field; changing the field clears the search string, and that refreshes the view.
 * SortCommand receives a column's property name and either flips that column's sort and promotes
 * it to the primary key, or appends it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.UserDefinedListValue;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Inventory
{
    public class AvailablePacksDetailsViewModel : ViewModel
    {
        private string _inventoryCode;
  
        private ICollectionView _packsView;
       
        private string _packsViewSearchString;
      
        /// <summary>
        /// This holds the enum entries offered for choosing which pack field the search text is
        /// matched against.
        /// </summary>
        private ICollection<EnumsForBinding<PacksDetailsAvailableSearchFilter>> _searchFilterTypes;
      
        private PacksDetailsAvailableSearchFilter _selectedSearchFilter;
    
        private string _yardName;

     
        
        /// <summary>
        /// Packs must be non-null because InitializeData calls Packs.Any() straight away. Data is
        /// loaded before LoadActions runs, so the view and labels exist before any command does.
        /// </summary>
        public AvailablePacksDetailsViewModel(List<PackDataViewModel> packs)
        {
            Packs = packs;
            InitializeData();
            LoadActions();
        }

        public string InventoryCode
        {
            get { return _inventoryCode; }
            set
            {
                _inventoryCode = value;
                NotifyChanged("InventoryCode");
            }
        }

       

        public AvailablePacksDetailsLabels Labels { get; set; }

        /// <summary>
        /// This is the same list that the collection view is built over. Replacing it later neither
        /// rebuilds PacksView nor raises a change notice.
        /// </summary>
        public IEnumerable<PackDataViewModel> Packs { get; set; }

        public ICollectionView PacksView
        {
            get { return _packsView; }
            set
            {
                _packsView = value;
                NotifyChanged("PacksView");
            }
        }

        public ViewActionLite PacksViewClearSearchCommand { get; set; }

        public string PacksViewSearchString
        {
            get { return _packsViewSearchString; }
            set
            {
                // The equality guard skips the refresh when the text is unchanged. Otherwise
                // Refresh re-runs PacksViewFilter for every pack.
                if (_packsViewSearchString == value) return;

                _packsViewSearchString = value;
                NotifyChanged("PacksViewSearchString");
                // PacksView is null until InitializeData assigns it.
                if (PacksView != null)
                    PacksView.Refresh();
            }
        }

        public ICollection<EnumsForBinding<PacksDetailsAvailableSearchFilter>> SearchFilterTypes
        {
            get { return _searchFilterTypes; }
            set
            {
                _searchFilterTypes = value;
                NotifyChanged("SearchFilterTypes");
            }
        }

        public PacksDetailsAvailableSearchFilter SelectedSearchFilter
        {
            get { return _selectedSearchFilter; }
            set
            {
                // When the field changes, the search text is cleared so that old text is not
                // matched against the new field. If the text is already empty, that setter's guard
                // skips the refresh.
                if (_selectedSearchFilter == value) return;

                _selectedSearchFilter = value;
                NotifyChanged("SelectedSearchFilter");
                PacksViewSearchString = string.Empty;
            }
        }

        public ViewActionLite SortCommand { get; set; }

        public string YardName
        {
            get { return _yardName; }
            set
            {
                _yardName = value;
                NotifyChanged("YardName");
            }
        }

        /// <summary>
        /// Calls the back-office service through ServiceHelper. A null reply, or one of another
        /// type (which the 'as' cast turns into null), is replaced by PopulateNullResponse's
        /// object, so callers test Success rather than null.
        /// </summary>
        private static GetUserDefinedListValueResponse GetUserDefinedListValue(GetUserDefinedListValueRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetUserDefinedListValue(request)) as GetUserDefinedListValueResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetUserDefinedListValueResponse>();
        }

        /// <summary>
        /// This follows the same pattern as GetUserDefinedListValue, but for the yard lookup.
        /// </summary>
        private static GetYardResponse GetYard(GetYardRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetYard(request)) as GetYardResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetYardResponse>();
        }

        private void InitializeData()
        {
            Labels = new AvailablePacksDetailsLabels();
            // With an empty list, all service calls are skipped and YardName and InventoryCode
            // stay null, but the view, sorts and filter are still set up.
            if (Packs.Any())
            {
                // The yard and the inventory code come from the first pack only; no other pack's
                // YardId or InventoryCode is read here.
                var pack = Packs.First();
                var getYardRequest = new GetYardRequest {Id = pack.YardId};
                // This flag is set only on the yard request; the pack type requests below keep its
                // default value.
                getYardRequest.SkipSessionValidation = true;
                var yardResponse = GetYard(getYardRequest);
                YardName = yardResponse.Success ? yardResponse.Yard.Name : string.Empty;
                InventoryCode = pack.InventoryCode;
                // This makes one service call per pack. A failed lookup leaves that pack's
                // PackType as it was.
                foreach (PackDataViewModel model in Packs)
                {
                    var getUserDefinedListValueRequest = new GetUserDefinedListValueRequest
                    {
                        Id = model.PackTypeUdlvId
                    };
                    var getUserDefinedListValueResponse =
                        GetUserDefinedListValue(getUserDefinedListValueRequest);
                    if (getUserDefinedListValueResponse.Success)
                        model.PackType = getUserDefinedListValueResponse.UserDefinedListValueInformation.CodeValue;
                }
            }
            // WPF returns the same default view for the same list, so these sorts and this filter
            // also apply to any other binding made directly to Packs.
            PacksView = CollectionViewSource.GetDefaultView(Packs);
            // There are seven ascending keys in priority order: TagNumber decides first, and each
            // later key only breaks ties. SortPacksView reorders and extends this list.
            PacksView.SortDescriptions.Add(new SortDescription("TagNumber", ListSortDirection.Ascending));
            PacksView.SortDescriptions.Add(new SortDescription("PrintDescription", ListSortDirection.Ascending));
            PacksView.SortDescriptions.Add(new SortDescription("PackType", ListSortDirection.Ascending));
            PacksView.SortDescriptions.Add(new SortDescription("Quantity", ListSortDirection.Ascending));
            PacksView.SortDescriptions.Add(new SortDescription("GrossWeight", ListSortDirection.Ascending));
            PacksView.SortDescriptions.Add(new SortDescription("TareWeight", ListSortDirection.Ascending));
            PacksView.SortDescriptions.Add(new SortDescription("NetWeight", ListSortDirection.Ascending));
            PacksView.Filter = PacksViewFilter;
            SearchFilterTypes = new ObservableCollection<EnumsForBinding<PacksDetailsAvailableSearchFilter>>(
                EnumSupport.GetEnumForBinding<PacksDetailsAvailableSearchFilter>());
            // This is set last so the search starts on tag number once the filter is attached. The
            // setter also clears the search text.
            SelectedSearchFilter = PacksDetailsAvailableSearchFilter.Tag_Number;
        }

        private void LoadActions()
        {
            // The Close action asks the controller to close the view that shows this model.
            Actions.Add(new ViewAction(
                Helper.GetTextOptionsText(TextBindingName.Close),
                true,
                (a, o) => Controller.CloseViewForModel(this),
                null,
                "",
                image: "CODE.Framework-Icon-ClosePane"));
           
            // The command parameter is expected to be the property name of the clicked column
            // header.
            SortCommand = new ViewActionLite(SortPacksView);
            // The clear command empties the search text, whose setter then refreshes the view.
            PacksViewClearSearchCommand = new ViewActionLite(
                o => PacksViewSearchString = string.Empty,
                text: Helper.GetTextOptionsText(TextBindingName.ClearSearchTextLabel));
        }
        /// <summary>
        /// Matching is a case-insensitive substring test made by upper-casing both sides; for
        /// example, the search "45" keeps tag 10452, and "bx" keeps pack type "BOX". Empty text
        /// shows every pack, items that are not packs are hidden, and any unhandled filter value
        /// hides everything.
        /// </summary>
        private bool PacksViewFilter(object item)
        {
            if (string.IsNullOrEmpty(PacksViewSearchString))
                return true;

            var pack = item as PackDataViewModel;
            if (pack == null)
                return false;


            switch (SelectedSearchFilter)
            {
                case PacksDetailsAvailableSearchFilter.Tag_Number:
                    return pack.TagNumber.ToString().ToUpper().Contains(PacksViewSearchString.ToUpper());
                case PacksDetailsAvailableSearchFilter.Print_Description:
                    return pack.PrintDescription.ToUpper().Contains(PacksViewSearchString.ToUpper());
                case PacksDetailsAvailableSearchFilter.Pack_Type:
                    // A pack whose PackType is null never matches a non-empty search.
                    return pack.PackType != null && pack.PackType.ToUpper().Contains(PacksViewSearchString.ToUpper());
                default:
                    return false;
            }
        }

        /// <summary>
        /// A parameter that is not a string does nothing. If the property is already sorted, its
        /// direction flips and it moves to index 0 to become the primary key; for example,
        /// "Quantity" gives Quantity descending, then TagNumber, PrintDescription, PackType,
        /// GrossWeight, TareWeight and NetWeight, all ascending. An unsorted property is appended
        /// ascending as the lowest key.
        /// </summary>
        private void SortPacksView(object obj)
        {

            var header = obj as string;

            if (header == null)
                return;

            // string.Equals is ordinal, so the header must match the property name's case exactly.
            if (PacksView.SortDescriptions.Count(item => item.PropertyName.Equals(header)) > 0)
            {
                var sortDescription = PacksView.SortDescriptions.First(item => item.PropertyName.Equals(header));
                var sortDirection = sortDescription.Direction == ListSortDirection.Ascending
                    ? ListSortDirection.Descending
                    : ListSortDirection.Ascending;
                PacksView.SortDescriptions.Remove(sortDescription);
                // Removing the entry before inserting it keeps only one entry per property.
                PacksView.SortDescriptions.Insert(0, new SortDescription(header, sortDirection));
                PacksView.Refresh();
            }
            else
            {
                PacksView.SortDescriptions.Add(new SortDescription(header, ListSortDirection.Ascending));
                PacksView.Refresh();
            }
        }
    }

    /// <summary>
    /// Captions for the pack details grid, each looked up by a TextBindingName key on every read.
    /// The title uses Packs_For_Inventory_Label.
    /// </summary>
    public class AvailablePacksDetailsLabels
    {
        public string GrossWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.GrossWeightLabel); }
        }

        public string InventoryCodeLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Inventory_Code_Label); }
        }

        public string NetWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.NetWeightLabel); }
        }



        public string PackTypeLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.PackType); }
        }

        public string PrintDescriptionLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.PrintDescriptionLabel); }
        }

        public string QuantityLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.QuantityLabel); }
        }

        public string TagNumberLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.TagNumberLabel); }
        }

        public string TareWeightLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.TareWeightLabel); }
        }

        public string ViewTitle
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.Packs_For_Inventory_Label); }
        }

        public string YardLabel
        {
            get { return Classes.Helper.GetTextOptionsText(TextBindingName.YardLabel); }
        }
    }
}
