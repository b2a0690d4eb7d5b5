/*
 * Edits how three buying ticket views (held, closed and paid) are set up, and saves them through
 * the back-office service. The constructor stamps the settings id on all three views and starts
 * LoadFieldList. When the field list arrives, its callback fills the shared field and sort
 * catalogues and then calls LoadData. LoadData maps any saved settings onto each view, or seeds
 * default buttons and sorting from those catalogues. Defaults can only find fields that are
 * already loaded, so this order matters. Save turns the three views back into one request; on
 * success it closes the view and reloads the computer settings.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;

    using CODE.Framework.Core.Utilities;
    using CODE.Framework.Wpf.Mvvm;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    #endregion

    public class ScrapBuyEditViewModel : ViewModel
    {
        /// <summary>
        /// Buying-button fields without DatePaid; SetDisplayField draws every default button except
        /// DatePaid from here.
        /// </summary>
        private ObservableCollection<FieldListDataViewModel> _fieldlist = new ObservableCollection<FieldListDataViewModel>();

        /// <summary>
        /// Every buying-button field, DatePaid included; SetDisplayField reads it only when the
        /// name is "DatePaid".
        /// </summary>
        private ObservableCollection<FieldListDataViewModel> _paidfieldlist = new ObservableCollection<FieldListDataViewModel>();

        /// <summary>
        /// Fields that may be sorted on; SetSortByField looks default sort fields up by name here.
        /// </summary>
        private ObservableCollection<FieldListDataViewModel> _sortList = new ObservableCollection<FieldListDataViewModel>();
        
        public ObservableCollection<TicketSettingsDataViewModel> TicketCollection;
        
        /// <summary>
        /// Each default view has a fixed Buying type and its own style, which
        /// SetTicketSettingsByType matches against saved entries; the constructor fills in
        /// SettingsId.
        /// </summary>
        private TicketSettingsDataViewModel _viewclosed = new TicketSettingsDataViewModel
                                                              {
                                                                  TicketView = TicketViewType.Buying, 
                                                                  ViewStyle = ViewStyleType.BuyingClosed
                                                              };

        private TicketSettingsDataViewModel _viewheld = new TicketSettingsDataViewModel
                                                            {
                                                                TicketView = TicketViewType.Buying, 
                                                                ViewStyle = ViewStyleType.BuyingHeld
                                                            };

        private TicketSettingsDataViewModel _viewpaid = new TicketSettingsDataViewModel
                                                            {
                                                                TicketView = TicketViewType.Buying, 
                                                                ViewStyle = ViewStyleType.BuyingPaid
                                                            };

        /// <summary>
        /// SettingsId must be set on the views before LoadFieldList runs, because its callback
        /// passes ViewHeld.SettingsId on to LoadData.
        /// </summary>
        public ScrapBuyEditViewModel(Guid settingsid)
        {
            this.ViewHeld.SettingsId = settingsid;
            this.ViewClosed.SettingsId = settingsid;
            this.ViewPaid.SettingsId = settingsid;
            this.LoadFieldList();

            this.Actions.Add(
                new ViewAction(
                    "Save", 
                    false, 
                    (action, item) =>
                        {
                            this.Save();
                            return;
                        },
                    brushResourceKey: "CODE.Framework-Icon-Save"));

            this.Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        /// <summary>
        /// The setters of these three collections raise no change notification, so bound views only
        /// see updates made to the existing collection, not a replaced one.
        /// </summary>
        public ObservableCollection<FieldListDataViewModel> FieldList
        {
            get
            {
                return this._fieldlist;
            }

            set
            {
                this._fieldlist = value;
            }
        }

        public ObservableCollection<FieldListDataViewModel> PaidFieldList
        {
            get
            {
                return this._paidfieldlist;
            }

            set
            {
                this._paidfieldlist = value;
            }
        }

        public ObservableCollection<FieldListDataViewModel> SortList
        {
            get
            {
                return this._sortList;
            }

            set
            {
                this._sortList = value;
            }
        }

        public TicketSettingsDataViewModel ViewClosed
        {
            get
            {
                return this._viewclosed;
            }

            set
            {
                this._viewclosed = value;
                NotifyChanged("ViewClosed");
            }
        }

        public TicketSettingsDataViewModel ViewHeld
        {
            get
            {
                return this._viewheld;
            }

            set
            {
                this._viewheld = value;
                NotifyChanged("ViewHeld");
            }
        }

        public TicketSettingsDataViewModel ViewPaid
        {
            get
            {
                return this._viewpaid;
            }

            set
            {
                this._viewpaid = value;
                NotifyChanged("ViewPaid");
            }
        }

        /// <summary>
        /// If the response fails, nothing is assigned and the views keep what their initializers
        /// gave them. An empty property name in NotifyChanged tells WPF bindings that every
        /// property changed, so all three views refresh at once.
        /// </summary>
        public void LoadData(Guid settingsid)
        {
            AsyncWorker.Execute(
                () => GetTicketViewList(new GetTicketViewListRequest { SettingsId = settingsid, TicketView = TicketViewType.Buying }),
                (response) =>
                {
                    if (response.Success)
                    {
                        this.SetTicketSettingsByType(ViewStyleType.BuyingHeld, ViewHeld, response.SettingsTicketView);
                        this.SetTicketSettingsByType(ViewStyleType.BuyingClosed, ViewClosed, response.SettingsTicketView);
                        this.SetTicketSettingsByType(ViewStyleType.BuyingPaid, ViewPaid, response.SettingsTicketView);
                        this.NotifyChanged(string.Empty);
                    }
                }, 
                this);
        }

        /// <summary>
        /// Picks the first saved entry whose stored integer ViewStyle equals the enum value. With
        /// no saved entry, it seeds defaults instead: the customer image, four display buttons and
        /// one descending sort. Only the paid view also limits itself to the current date. Default
        /// buttons are appended to the model's existing lists, so they land after anything already
        /// there.
        /// </summary>
        private void SetTicketSettingsByType(ViewStyleType type, TicketSettingsDataViewModel model,  IEnumerable<LocalComputerSettingsTicketViewInformation> settings)
        {
            LocalComputerSettingsTicketViewInformation item = settings.FirstOrDefault(v => v.ViewStyle == (int)type);
            if (item == null)
            {
                switch (type)
                {
                    case ViewStyleType.BuyingHeld:
                        model.DisplayCustomerImage = true;
                        SetDisplayField(model, "HoldDescription");
                        SetDisplayField(model, "CompanyName");
                        SetDisplayField(model, "DateTimeIn");
                        SetDisplayField(model, "DeliveryVehicle");
                        // A default field whose name is missing from the catalogues is skipped,
                        // and later buttons close the gap. If CompanyName is absent, the held view
                        // gets HoldDescription 1, DateTimeIn 2 and DeliveryVehicle 3.
                        SetSortByField(model, "TicketNumber", SortOrderType.Descending);
                        break;
                    case ViewStyleType.BuyingClosed:
                        model.DisplayCustomerImage = true;
                        SetDisplayField(model, "HoldDescription");
                        SetDisplayField(model, "CompanyName");
                        SetDisplayField(model, "DateTimeOut");
                        SetDisplayField(model, "DeliveryVehicle");
                        SetSortByField(model, "DateTimeOut", SortOrderType.Descending);
                        break;
                    case ViewStyleType.BuyingPaid:
                        model.DisplayCustomerImage = true;
                        model.CurrentDateOnly = true;
                        SetDisplayField(model, "HoldDescription");
                        SetDisplayField(model, "CompanyName");
                        SetDisplayField(model, "DatePaid");
                        SetDisplayField(model, "DeliveryVehicle");
                        SetSortByField(model, "DatePaid", SortOrderType.Descending);
                        break;
                }
                return;
            }

            // A saved entry replaces the button list with a new collection ordered by Sequence.
            // The sort list is rebuilt through the model's own BuiltSortList.
            Mapper.Map(item, model);
            var buttonlist = model.GetButtonList(item.ButtonList);
            model.ButtonList = new ObservableCollection<ButtonsDataViewModel>(buttonlist.OrderBy(b => b.Sequence));
            model.BuiltSortList(item.SortList);
        }

        /// <summary>
        /// Looks the field up by exact, case-sensitive name in SortList and does nothing if it is
        /// absent. The new sort's Sequence is one past the highest existing one, or 1 when the list
        /// is empty. With sequences 1 and 3 present, the new entry gets 4.
        /// </summary>
        private void SetSortByField(TicketSettingsDataViewModel model, string name, SortOrderType sortType)
        {
            FieldListDataViewModel item = this.SortList.FirstOrDefault(x => x.Name.Equals(name));
            if (item == null)
            {
                return;
            }

            model.SortList.Add(
                new SortDataViewModel(model)
                    {
                        TicketViewListFieldId = item.Id, 
                        SortOrder = sortType, 
                        Sequence = model.SortList.Any() ? model.SortList.Select(s => s.Sequence).Max() + 1 : 1
                    });
        }

        /// <summary>
        /// DatePaid is kept out of FieldList, so it can only be found in PaidFieldList. Each button
        /// is linked to the view through model.Id, and its Sequence follows the same rule as in
        /// SetSortByField: highest plus one, or 1 when the list is empty.
        /// </summary>
        private void SetDisplayField(TicketSettingsDataViewModel model, string name)
        {
            FieldListDataViewModel item = name.Equals("DatePaid")
                                              ? this.PaidFieldList.FirstOrDefault(x => x.Name.Equals(name))
                                              : this.FieldList.FirstOrDefault(x => x.Name.Equals(name));

            if (item == null)
            {
                return;
            }

            model.ButtonList.Add(
                new ButtonsDataViewModel
                    {
                        SettingsTicketViewListId = model.Id, 
                        TicketViewListFieldId = item.Id, 
                        Sequence = model.ButtonList.Any() ? model.ButtonList.Select(s => s.Sequence).Max() + 1 : 1
                    });
        }

        /// <summary>
        /// Fields are added in name order, and one field may go into both the button lists and the
        /// sort list. LoadData runs even when this request fails. The catalogues then stay empty,
        /// so any defaults add no buttons or sorts.
        /// </summary>
        public void LoadFieldList()
        {
            AsyncWorker.Execute(() => GetTicketViewFieldList(new GetTicketViewFieldListRequest()), (response) =>
                {
                    if (response.Success)
                    {
                        foreach (LocalComputerSettingsTicketFieldsInformation item in response.Fields.OrderBy(f => f.Name))
                        {
                            if (item.IsBuyingButton)
                            {
                                PaidFieldList.Add(
                                    new FieldListDataViewModel { Id = item.Id, Name = item.Name, Description = item.Description });

                                if (!item.Name.Equals("DatePaid"))
                                {
                                    FieldList.Add(
                                        new FieldListDataViewModel { Id = item.Id, Name = item.Name, Description = item.Description });
                                }
                            }

                            if (item.IsBuyingSort)
                            {
                                SortList.Add(
                                    new FieldListDataViewModel { Id = item.Id, Name = item.Name, Description = item.Description });
                            }
                        }
                    }
                    LoadData(ViewHeld.SettingsId);
                }, 
                this);
        }

        /// <summary>
        /// Builds one request holding the held, closed and paid views in that order. Each view
        /// carries its buttons and sorts converted to service contracts. The model is marked as
        /// saving while the call runs.
        /// </summary>
        public void Save()
        {
            AsyncWorker.Execute(
                () =>
                    {
                        var request = new SaveTicketViewListRequest();

                        var heldButtonList = ViewHeld.ButtonList.Select(GenerateLocalComputerSettingsButtonViewInformation).ToList();
                        var heldSortList = ViewHeld.SortList.Select(GenerateLocalComputerSettingsSortingViewInformation).ToList();
                        request.SettingsTicketView.Add(GenerateLocalComputerSettingsTicketViewInformation(ViewHeld, heldButtonList, heldSortList));

                        var closedButtonList = ViewClosed.ButtonList.Select(GenerateLocalComputerSettingsButtonViewInformation).ToList();
                        var closedSortList = ViewClosed.SortList.Select(GenerateLocalComputerSettingsSortingViewInformation).ToList();
                        request.SettingsTicketView.Add(GenerateLocalComputerSettingsTicketViewInformation(ViewClosed, closedButtonList, closedSortList));

                        var paidButtonList = ViewPaid.ButtonList.Select(GenerateLocalComputerSettingsButtonViewInformation).ToList();
                        var paidSortList = ViewPaid.SortList.Select(GenerateLocalComputerSettingsSortingViewInformation).ToList();
                        request.SettingsTicketView.Add(GenerateLocalComputerSettingsTicketViewInformation(ViewPaid, paidButtonList, paidSortList));

                        return SaveTicketViewList(request);
                    },
                response =>
                {
                    if (response.Success)
                    {
                        // The view is closed and the settings reloaded only after the service
                        // reports success. On failure the view stays open with the edits intact,
                        // and the failure information is shown.
                        Controller.CloseViewForModel(this);
                        ComputerSettings.LoadSettings(false);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, 
                this, 
                ModelStatus.Saving);
        }

        /// <summary>
        /// Enum values are sent as integers, the same form that SetTicketSettingsByType compares
        /// against when loading. The lists passed in are stored as they are.
        /// </summary>
        private LocalComputerSettingsTicketViewInformation GenerateLocalComputerSettingsTicketViewInformation(TicketSettingsDataViewModel settings, List<LocalComputerSettingsButtonViewInformation> buttonList, List<LocalComputerSettingsSortingViewInformation> sortList)
        {
            var saveSettings = new LocalComputerSettingsTicketViewInformation
            {
                Id = settings.Id, 
                SettingsId = settings.SettingsId, 
                TicketView = (int)settings.TicketView, 
                ViewStyle = (int)settings.ViewStyle, 
                CurrentDateOnly = settings.CurrentDateOnly, 
                ThisScaleOnly = settings.ThisScaleOnly, 
                ButtonList = buttonList, 
                SortList = sortList, 
                DisplayCustomerImage = settings.DisplayCustomerImage
            };

            return saveSettings;
        }

        /// <summary>
        /// The model's TicketViewListFieldId goes into the contract's TicketListFieldId.
        /// </summary>
        private static LocalComputerSettingsButtonViewInformation GenerateLocalComputerSettingsButtonViewInformation(ButtonsDataViewModel item)
        {
            LocalComputerSettingsButtonViewInformation saveLocalComputerSettingsButtonViewInformation = new LocalComputerSettingsButtonViewInformation
            {
                Id = item.Id,
                TicketListFieldId = item.TicketViewListFieldId,
                SettingsTicketViewListId = item.SettingsTicketViewListId,
                Sequence = item.Sequence
            };

            return saveLocalComputerSettingsButtonViewInformation;
        }

        /// <summary>
        /// SortOrder is cast to its integer value for the contract.
        /// </summary>
        private static LocalComputerSettingsSortingViewInformation GenerateLocalComputerSettingsSortingViewInformation(SortDataViewModel item)
        {
            LocalComputerSettingsSortingViewInformation savesortitem = new LocalComputerSettingsSortingViewInformation
            {
                Id = item.Id,
                TicketViewListFieldId = item.TicketViewListFieldId,
                SettingsTicketViewListId = item.SettingsTicketViewListId,
                SortOrder = (int)item.SortOrder,
                Sequence = item.Sequence
            };

            return savesortitem;
        }

        /// <summary>
        /// The service result is cast with as, so a null or differently typed result is swapped for
        /// a populated response. The callbacks can then read Success without checking for null.
        /// GetTicketViewList and SaveTicketViewList below follow the same pattern.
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

        private static GetTicketViewListResponse GetTicketViewList(GetTicketViewListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketViewList(request)) as GetTicketViewListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetTicketViewListResponse>();
            }

            return response;
        }

        private static SaveTicketViewListResponse SaveTicketViewList(SaveTicketViewListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicketViewList(request)) as SaveTicketViewListResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<SaveTicketViewListResponse>();
            }

            return response;
        }
    }
}
