/*
 * Edits the shipping ticket view settings for one settings id, keeping one settings object for
 * held and one for closed shipping tickets, each with a button list and a sort list. On
 * construction it fetches the field catalogue from the back office service and splits it into
 * fields usable as display buttons and fields usable as sort keys. It then fetches the saved
 * settings for the settings id; when no saved entry exists for a view style, defaults are seeded
 * by looking up field names in those two lists. The loads are chained, since LoadFieldList's
 * callback starts LoadData, so seeding always runs after the field lists are filled. Save maps
 * both views into one request, then closes the view and reloads computer settings on success.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    public class ShippingEditViewModel : ViewModel
    {
        #region Public Members

        public ObservableCollection<TicketSettingsDataViewModel> TicketCollection;

        #endregion //Public Members

        #region Private Members

        /// <summary>
        /// Fields flagged as shipping buttons, in name order; SetDisplayField searches this list by
        /// name when seeding defaults.
        /// </summary>
        private ObservableCollection<FieldListDataViewModel> _fieldlist = new ObservableCollection<FieldListDataViewModel>();
        /// <summary>
        /// Fields flagged as shipping sort keys, in name order; SetSortByField searches this list
        /// by name when seeding defaults.
        /// </summary>
        private ObservableCollection<FieldListDataViewModel> _sortList = new ObservableCollection<FieldListDataViewModel>();

        /// <summary>
        /// The initializer replaces the InProgress ticket view set by the
        /// TicketSettingsDataViewModel constructor with Shipping. The ShippingClosed style is what
        /// SetTicketSettingsByType matches against saved entries and what Save sends back.
        /// </summary>
        private TicketSettingsDataViewModel _viewclosed = new TicketSettingsDataViewModel
        {
            TicketView = TicketViewType.Shipping,
            ViewStyle = ViewStyleType.ShippingClosed
        };

        private TicketSettingsDataViewModel _viewheld = new TicketSettingsDataViewModel
        {
            TicketView = TicketViewType.Shipping,
            ViewStyle = ViewStyleType.ShippingHeld
        };

        #endregion //Private Members

        #region Constructor

        /// <summary>
        /// Both views share the given settings id, which LoadFieldList later passes to LoadData
        /// through ViewHeld.SettingsId.
        /// </summary>
        public ShippingEditViewModel(Guid settingsid)
        {
            ViewHeld.SettingsId = settingsid;
            ViewClosed.SettingsId = settingsid;

            LoadFieldList();

            // The Save action starts the asynchronous save, and the close action closes this view
            // without saving.
            Actions.Add(new ViewAction("Save", false, (a, o) => Save(), brushResourceKey: "CODE.Framework-Icon-Save"));
            Actions.Add(new CloseCurrentViewAction(this, "Close"));

        }
        #endregion //Constructor

        #region Properties

        /// <summary>
        /// The setter raises no change notification; LoadFieldList fills the existing collection in
        /// place instead of replacing it.
        /// </summary>
        public ObservableCollection<FieldListDataViewModel> FieldList
        {
            get { return _fieldlist; }
            set { _fieldlist = value; }
        }

        public ObservableCollection<FieldListDataViewModel> SortList
        {
            get { return _sortList; }
            set { _sortList = value; }
        }

        /// <summary>
        /// Raises a change notification so bindings pick up a replaced view;
        /// SetTicketSettingsByType modifies the existing object instead.
        /// </summary>
        public TicketSettingsDataViewModel ViewClosed
        {
            get { return _viewclosed; }
            set
            {
                _viewclosed = value;
                NotifyChanged("ViewClosed");
            }
        }

        public TicketSettingsDataViewModel ViewHeld
        {
            get { return _viewheld; }
            set
            {
                _viewheld = value;
                NotifyChanged("ViewHeld");
            }
        }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Runs the service call through AsyncWorker and handles the response in the callback. A
        /// field with both flags set is added to both lists.
        /// </summary>
        public void LoadFieldList()
        {

            AsyncWorker.Execute(() => GetTicketViewFieldList(new GetTicketViewFieldListRequest()), response =>
            {
                if (response.Success)
                {
                    // Sorting by name puts both lists in alphabetical order for the pickers.
                    foreach (var fld in from f in response.Fields orderby f.Name select f)
                    {
                        if (fld.IsShippingButton)
                        {
                            FieldList.Add(new FieldListDataViewModel
                            {
                                Id = fld.Id,
                                Name = fld.Name,
                                Description = fld.Description
                            });
                        }

                        if (fld.IsShippingSort)
                        {
                            SortList.Add(new FieldListDataViewModel
                            {
                                Id = fld.Id,
                                Name = fld.Name,
                                Description = fld.Description
                            });
                        }
                    }
                }
                // LoadData runs even when the field fetch failed. In that case both lists stay
                // empty, so any default seeding adds no buttons or sort rows.
                LoadData(ViewHeld.SettingsId);
            }, this);

        }

        /// <summary>
        /// The request always holds two entries, held first and then closed. Both views are mapped
        /// inside the worker delegate, and ModelStatus.Saving is passed to AsyncWorker for the
        /// duration of the call.
        /// </summary>
        public void Save()
        {
            AsyncWorker.Execute(() =>
            {
                var request = new SaveTicketViewListRequest();

                // Each button and sort row is converted through the static mappers below into the
                // service contract types.
                var headLocalComputerSettingsButtonViewInformation = ViewHeld.ButtonList.Select(GenerateLocalComputerSettingsButtonViewInformation).ToList();
                var headLocalComputerSettingsSortingViewInformation = ViewHeld.SortList.Select(GenerateLocalComputerSettingsSortingViewInformation).ToList();
                request.SettingsTicketView.Add(new LocalComputerSettingsTicketViewInformation
                {
                    Id = ViewHeld.Id,
                    SettingsId = ViewHeld.SettingsId,
                    TicketView = (int)ViewHeld.TicketView,
                    ViewStyle = (int)ViewHeld.ViewStyle,
                    CurrentDateOnly = ViewHeld.CurrentDateOnly,
                    ThisScaleOnly = ViewHeld.ThisScaleOnly,
                    ButtonList = headLocalComputerSettingsButtonViewInformation,
                    SortList = headLocalComputerSettingsSortingViewInformation
                });

                var foodLocalComputerSettingsButtonViewInformation = ViewClosed.ButtonList.Select(GenerateLocalComputerSettingsButtonViewInformation).ToList();
                var foodLocalComputerSettingsSortingViewInformation = ViewClosed.SortList.Select(GenerateLocalComputerSettingsSortingViewInformation).ToList();
                request.SettingsTicketView.Add(new LocalComputerSettingsTicketViewInformation
                {
                    Id = ViewClosed.Id,
                    SettingsId = ViewClosed.SettingsId,
                    TicketView = (int)ViewClosed.TicketView,
                    ViewStyle = (int)ViewClosed.ViewStyle,
                    CurrentDateOnly = ViewClosed.CurrentDateOnly,
                    ThisScaleOnly = ViewClosed.ThisScaleOnly,
                    ButtonList = foodLocalComputerSettingsButtonViewInformation,
                    SortList = foodLocalComputerSettingsSortingViewInformation
                });

                return SaveTicketViewList(request);

            }, response =>
            {
                if (response.Success)
                {
                    // On success the view closes and the shared computer settings are reloaded, so
                    // other screens see the new layout; on failure the service's failure
                    // information is shown and the view stays open.
                    Controller.CloseViewForModel(this);
                    ComputerSettings.LoadSettings(false);
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            },  this, ModelStatus.Saving);
        }

        /// <summary>
        /// Converts one sort row to its contract form, casting the SortOrderType enum to its int
        /// value.
        /// </summary>
        private static LocalComputerSettingsSortingViewInformation GenerateLocalComputerSettingsSortingViewInformation(SortDataViewModel item)
        {
            return new LocalComputerSettingsSortingViewInformation
            {
                Id = item.Id,
                TicketViewListFieldId = item.TicketViewListFieldId,
                SettingsTicketViewListId = item.SettingsTicketViewListId,
                SortOrder = (int)item.SortOrder,
            };
        }

        /// <summary>
        /// Copies the button's TicketViewListFieldId into the contract's TicketListFieldId, which
        /// has a different name.
        /// </summary>
        private static LocalComputerSettingsButtonViewInformation GenerateLocalComputerSettingsButtonViewInformation(ButtonsDataViewModel item)
        {
            return new LocalComputerSettingsButtonViewInformation
            {
                Id = item.Id,
                TicketListFieldId = item.TicketViewListFieldId,
                SettingsTicketViewListId = item.SettingsTicketViewListId,
                Sequence = item.Sequence,
            };
        }

        /// <summary>
        /// The "as" cast yields null both for a null result and for a response of another type.
        /// Either case is replaced with the helper's null-response object, so the callback always
        /// has a response whose Success it can test.
        /// </summary>
        private static GetTicketViewFieldListResponse GetTicketViewFieldList(GetTicketViewFieldListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketViewFieldList(request)) as GetTicketViewFieldListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketViewFieldListResponse>();
            }

            return response;

        }

        /// <summary>
        /// Same null handling as GetTicketViewFieldList, for loading the saved shipping views.
        /// </summary>
        private static GetTicketViewListResponse GetTicketViewList(GetTicketViewListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketViewList(request)) as GetTicketViewListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketViewListResponse>();
            }

            return response;

        }

        /// <summary>
        /// Same null handling as GetTicketViewFieldList, for saving both views.
        /// </summary>
        private static SaveTicketViewListResponse SaveTicketViewList(SaveTicketViewListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicketViewList(request)) as SaveTicketViewListResponse;

            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTicketViewListResponse>();
            }

            return response;

        }

        /// <summary>
        /// Requests the saved Shipping views for the settings id. On failure nothing is applied,
        /// and both views keep their constructor state with empty button and sort lists.
        /// </summary>
        private void LoadData(Guid settingsid)
        {

            AsyncWorker.Execute(() => GetTicketViewList(new GetTicketViewListRequest
            {
                SettingsId = settingsid,
                TicketView = TicketViewType.Shipping
            }), response =>
            {
                if (response.Success)
                {
                    SetTicketSettingsByType(ViewStyleType.ShippingHeld, ViewHeld, response.SettingsTicketView);
                    SetTicketSettingsByType(ViewStyleType.ShippingClosed, ViewClosed, response.SettingsTicketView);
                    NotifyChanged("");
                }
            }, this);

        }

        /// <summary>
        /// Uses the first saved entry whose int ViewStyle equals the requested style. With no match
        /// it seeds defaults: four display fields and one ShipmentNumber sort, ascending for held
        /// and descending with CurrentDateOnly set for closed. With a match it copies the saved
        /// entry onto the model, rebuilds ButtonList padded to four slots, and appends the saved
        /// sort rows.
        /// </summary>
        private void SetTicketSettingsByType(ViewStyleType type, TicketSettingsDataViewModel model, IEnumerable<LocalComputerSettingsTicketViewInformation> settings)
        {
            var view = settings.FirstOrDefault(v => v.ViewStyle == (int)type);
            if (view == null)
            {
                switch (type)
                {
                    case ViewStyleType.ShippingHeld:
                        //ButtonList
                        SetDisplayField(model, "ShipToCompany");
                        SetDisplayField(model, "ContractName");
                        SetDisplayField(model, "ContainerNumber");
                        SetDisplayField(model, "TruckNumber");
                        //SortList
                        SetSortByField(model, "ShipmentNumber", SortOrderType.Ascending);
                        break;
                    case ViewStyleType.ShippingClosed:
                        // Going through the property setter also clears AllDates, so the two flags
                        // stay opposite.
                        model.CurrentDateOnly = true;
                        //ButtonList
                        SetDisplayField(model, "ShipToCompany");
                        SetDisplayField(model, "ContractName");
                        SetDisplayField(model, "ContainerNumber");
                        SetDisplayField(model, "TruckNumber");
                        //SortList
                        SetSortByField(model, "ShipmentNumber", SortOrderType.Descending);
                        break;
                }
            }
            else
            {
                // Copies matching values from the saved entry onto the model; ButtonList is then
                // replaced wholesale by the padded list from GetButtonList.
                Mapper.Map(view, model);
                var buttonsList = model.GetButtonList(view.ButtonList);
                // GetButtonList returns items in input order, so they are re-sorted by Sequence
                // for display; for example, saved sequences 3,1 followed by padding 2,4 become
                // 1,2,3,4.
                model.ButtonList = new ObservableCollection<ButtonsDataViewModel>(buttonsList.OrderBy(b => b.Sequence));
                // Appends to the model's existing SortList rather than replacing it.
                model.BuiltSortList(view.SortList);
            }
        }

        /// <summary>
        /// Matches the name with case-sensitive Equals against SortList entries. An unknown name,
        /// or an empty list after a failed field fetch, adds nothing.
        /// </summary>
        private void SetSortByField(TicketSettingsDataViewModel model, string name, SortOrderType sortType)
        {
            FieldListDataViewModel sort = SortList.FirstOrDefault(x => x.Name.Equals(name));
            if (sort == null)
                return;

            // The sequence is one past the current maximum, or 1 for an empty list, so the first
            // seeded sort gets 1.
            model.SortList.Add(new SortDataViewModel(model)
            {
                TicketViewListFieldId = sort.Id,
                SortOrder = sortType,
                Sequence = model.SortList.Any() ? model.SortList.Select(s => s.Sequence).Max() + 1 : 1
            });
        }

        /// <summary>
        /// Matches the name exactly against FieldList; a missing name adds no button. Seeded lists
        /// are not padded to four, so they hold only the fields that were found.
        /// </summary>
        private void SetDisplayField(TicketSettingsDataViewModel model, string name)
        {
            FieldListDataViewModel field = FieldList.FirstOrDefault(x => x.Name.Equals(name));
            if (field == null)
                return;

            // The sequence is one past the current maximum, or 1 when empty; the four default
            // fields receive 1, 2, 3 and 4 in call order.
            model.ButtonList.Add(new ButtonsDataViewModel
            {
                SettingsTicketViewListId = model.Id,
                TicketViewListFieldId = field.Id,
                Sequence = model.ButtonList.Any() ? model.ButtonList.Select(s => s.Sequence).Max() + 1 : 1
            });
        }

        #endregion //Methods

    }

    /// <summary>
    /// One sort row owned by a TicketSettingsDataViewModel. The parent reference lets the row's
    /// Remove command take the row out of the parent's SortList. The constructor defaults (a new
    /// Id, the parent's Id, an empty field, ascending, sequence 0) are overridden by object
    /// initializers where rows are built from saved data.
    /// </summary>
    public class SortDataViewModel : ViewModel
    {
        private readonly TicketSettingsDataViewModel _parent;

        public SortDataViewModel(TicketSettingsDataViewModel parent)
        {
            Id = Guid.NewGuid();
            // The link id is read from the parent once, at construction; BuiltSortList then
            // overwrites it with the saved value.
            SettingsTicketViewListId = parent.Id;
            TicketViewListFieldId = Guid.Empty;
            SortOrder = SortOrderType.Ascending;
            Sequence = 0;

            //Create local references to parent model
            _parent = parent;

            //Build local commands
            RemoveSortRowCommand = new ViewAction("Remove", false, (a, o) => RemoveSortRow());
        }

        public Guid Id { get; set; }
        public ViewAction RemoveSortRowCommand { get; set; }
        public int Sequence { get; set; }
        public Guid SettingsTicketViewListId { get; set; }
        public SortOrderType SortOrder { get; set; }
        public Guid TicketViewListFieldId { get; set; }

        private void RemoveSortRow()
        {
            // Removes this exact instance from the parent's SortList; if the row is not in that
            // list, nothing changes.
            _parent.SortList.Remove(this);
        }
    }

    /// <summary>
    /// Settings for one ticket view style. The setters keep AllDates opposite to CurrentDateOnly
    /// and AllScales opposite to ThisScaleOnly. GetButtonList pads the button list to four slots
    /// numbered 1 to 4, and AddSortRow allows at most one sort row.
    /// </summary>
    public class TicketSettingsDataViewModel : ViewModel
    {
        #region Members

        private bool _allDates;
        private bool _allScales;
        private bool _currentDateOnly;
        private ObservableCollection<SortDataViewModel> _sortList = new ObservableCollection<SortDataViewModel>();
        private bool _thisScaleOnly;
        private bool _displayCustomerImage;

        #endregion

        public TicketSettingsDataViewModel()
        {
            Id = Guid.NewGuid();
            SettingsId = Guid.Empty;
            TicketView = TicketViewType.InProgress;
            ViewStyle = ViewStyleType.ShippingHeld;
            Sequence = 0;
            // Going through the setters, CurrentDateOnly = false also sets the AllDates backing
            // field to true, and ThisScaleOnly = false sets AllScales to true.
            CurrentDateOnly = false;
            ThisScaleOnly = false;
            ButtonList = new ObservableCollection<ButtonsDataViewModel>();
            SortList = new ObservableCollection<SortDataViewModel>();

            AddSortRowCommand = new ViewAction("Add", false, (a, o) => AddSortRow());
        }

        #region Properties

        public bool DisplayCustomerImage
        {
            get { return _displayCustomerImage; }
            set
            {
                _displayCustomerImage = value;
                NotifyChanged("DisplayCustomerImage");
            }
        }

        public ViewAction AddButtonRowCommand { get; set; }
        public ViewAction AddSortRowCommand { get; set; }

        /// <summary>
        /// Writes the CurrentDateOnly backing field directly instead of calling its setter, which
        /// would write back into _allDates. Notifications for both names are raised here, so
        /// setting AllDates true shows CurrentDateOnly as false.
        /// </summary>
        public bool AllDates
        {
            get { return _allDates; }
            set
            {
                _allDates = value;
                _currentDateOnly = !value;
                NotifyChanged("AllDates");
                NotifyChanged("CurrentDateOnly");
            }
        }

        /// <summary>
        /// Only the AllScales notification is raised here, although ThisScaleOnly also changes.
        /// </summary>
        public bool AllScales
        {
            get { return _allScales; }
            set
            {
                _allScales = value;
                _thisScaleOnly = !value;
                NotifyChanged("AllScales");
            }
        }

        public ObservableCollection<ButtonsDataViewModel> ButtonList { get; set; }

        /// <summary>
        /// Only the CurrentDateOnly notification is raised here, although AllDates also changes.
        /// </summary>
        public bool CurrentDateOnly
        {
            get { return _currentDateOnly; }
            set
            {
                _currentDateOnly = value;
                _allDates = !value;
                NotifyChanged("CurrentDateOnly");
            }
        }

        public Guid Id { get; set; }
        public ViewAction RemoveButtonRowCommand { get; set; }
        public ViewAction RemoveSortRowCommand { get; set; }
        public int Sequence { get; set; }
        public Guid SettingsId { get; set; }

        public ObservableCollection<SortDataViewModel> SortList
        {
            get { return _sortList; }
            set
            {
                _sortList = value;
            }
        }

        /// <summary>
        /// A new binding list is built from the SortOrderType enum on every read.
        /// </summary>
        public List<EnumsForBinding<SortOrderType>> SortOrderList
        {
            get { return EnumSupport.GetEnumForBinding<SortOrderType>(); }
        }

        public bool ThisScaleOnly
        {
            get { return _thisScaleOnly; }
            set
            {
                _thisScaleOnly = value;
                _allScales = !value;
                NotifyChanged("ThisScaleOnly");
            }
        }

        public TicketViewType TicketView { get; set; }
        public ViewStyleType ViewStyle { get; set; }

        #endregion //Properties

        #region Methods

        /// <summary>
        /// Takes at most the first four saved buttons. A saved Sequence of 0 is given the lowest
        /// free number from 1 to 4 among the buttons already taken, and the list is then padded to
        /// four with blank buttons that have no field id. Example: saved sequences 2 and 0 give 2
        /// and 1, and padding adds 3 and 4.
        /// </summary>
        public IEnumerable<ButtonsDataViewModel> GetButtonList(IList<LocalComputerSettingsButtonViewInformation> buttonList)
        {
            var list = new List<ButtonsDataViewModel>();

            for (var i = 0; i < buttonList.Count() && i < 4; i++)
            {
                var item = buttonList[i];

                if (item.Sequence == 0)
                {
                    // The chosen number is also written back into the caller's input item, not
                    // just the new view model.
                    item.Sequence = GetNextAvailableSequenceNumber(list.Select(b => b.Sequence));
                }

                list.Add(new ButtonsDataViewModel
                {
                    Id = item.Id,
                    SettingsTicketViewListId = item.SettingsTicketViewListId,
                    TicketViewListFieldId = item.TicketListFieldId,
                    Sequence = item.Sequence
                });
            }

            var remaining = 4 - list.Count;
            for (var i = 0; i < remaining; i++)
            {
                // Padding buttons use this view's own Id as their link and take the next free
                // sequence number.
                list.Add(new ButtonsDataViewModel
                {
                    Id = Guid.NewGuid(),
                    SettingsTicketViewListId = Id,
                    Sequence = GetNextAvailableSequenceNumber(list.Select(b => b.Sequence))
                });
            }
            return list;
        }

        /// <summary>
        /// Returns the smallest number from 1 to 4 not already present, or 0 when all four are
        /// used; for example, {1, 3} gives 2.
        /// </summary>
        private int GetNextAvailableSequenceNumber(IEnumerable<int> numberList)
        {
            // Materializing once prevents the deferred Select from being re-enumerated on each of
            // the up to four Any checks.
            var existingButtons = numberList as IList<int> ?? numberList.ToList();

            for (var i = 1; i < 5; i++)
			{
                if (!existingButtons.Any(b => b == i))
                {
                    return i;
                }
            }
		    return 0;
        }

        /// <summary>
        /// One row is appended per saved sort, with the stored int order cast back to
        /// SortOrderType. Each row gets this object as its parent so its Remove command works.
        /// </summary>
        public void BuiltSortList(List<LocalComputerSettingsSortingViewInformation> sortList)
        {
            foreach (var item in sortList)
            {
                SortList.Add(new SortDataViewModel(this)
                {
                    Id = item.Id,
                    TicketViewListFieldId = item.TicketViewListFieldId,
                    SettingsTicketViewListId = item.SettingsTicketViewListId,
                    SortOrder = (SortOrderType)item.SortOrder,
                    Sequence = item.Sequence,
                });
            }
        }

        /// <summary>
        /// A row is only added when the list is empty, which caps the list at one sort row;
        /// otherwise a warning status message is shown.
        /// </summary>
        private void AddSortRow()
        {
            if (SortList.Count < 1)
            {
                // Since the guard requires an empty list, this always evaluates to 1 here.
                var newSequence = SortList.Any() ? SortList.Select(s => s.Sequence).Max() + 1 : 1;

                SortList.Add(new SortDataViewModel(this) { Sequence = newSequence });
                return;
            }

            StatusMessageHelper.Show("Only one sort is allowed.", ApplicationStatus.Warning);

        }

        #endregion //Methods

    }
}
