using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using System.ComponentModel.DataAnnotations;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Currency
{
    /// <summary>
    /// Edit screen for one currency. Loads other currencies first and then this currency's data,
    /// then saves or deletes through the back-office service. An empty id starts a new currency.
    /// </summary>
    public class CurrencyEditViewModel : ViewModel
    {
        private bool _isActive;
        private bool _isDisabled;
        private bool _canDelete;
        private string _description;
        private ObservableCollection<DenominationDataModel> _denominations = new ObservableCollection<DenominationDataModel>();
        private ObservableCollection<CurrencyConversionDataModel> _conversions = new ObservableCollection<CurrencyConversionDataModel>();
        private ObservableCollection<UserDefinedListValueInformation> _baseCurrencies = new ObservableCollection<UserDefinedListValueInformation>();

        /// <summary>
        /// Initializes a new instance of the <see cref="CurrencyEditViewModel" /> class.
        /// </summary>
        public CurrencyEditViewModel(Guid id)
        {
            LoadBaseCurrencies(id);

            // The delete button's caption is looked up by numeric binding code. First throws if no
            // text has that code, so the view model cannot be built without it. Enabled state
            // follows CanDelete.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 492).Text, false,
                    (action, o) => DeletePrompt(),
                    (action, o) => CanDelete, brushResourceKey: "CODE.Framework-Icon-No"));

            // Save is always enabled. Validation, if any, happens at the service and comes back as
            // FailureInformation.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t=> t.BindingCodeEnum == TextBindingName.CMMN_BN_SAVE).Text, false,
                    (action, o) => Save(), brushResourceKey: "CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CMMN_BN_CLOSE).Text, false,
                    (action, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            AddDenominationCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CMMN_BN_ADD).Text, false,
                    (action, o) => AddDenomination());

            AddConversionCmd = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CMMN_BN_ADD).Text, false,
                    (action, o) => AddConversion());
        }

        /// <summary>
        /// Gets or sets the add denomination command.
        /// </summary>
        /// <value>
        /// The add denomination command.
        /// </value>
        public ViewAction AddDenominationCmd { get; set; }

        /// <summary>
        /// Gets or sets the add conversion command.
        /// </summary>
        /// <value>
        /// The add conversion command.
        /// </value>
        public ViewAction AddConversionCmd { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                // IsActive and IsDisabled are two views of one flag, so each setter writes both
                // fields.
                _isActive = value;
                _isDisabled = !value;
                NotifyChanged("IsActive");
                // InactiveVisible is derived from IsActive, so it must be re-announced whenever
                // IsActive changes.
                NotifyChanged("InactiveVisible");
            }
        }

        /// <summary>
        /// Gets the inactive visible.
        /// </summary>
        /// <value>
        /// The inactive visible.
        /// </value>
        public Visibility InactiveVisible { get { return IsActive == false ? Visibility.Visible : Visibility.Collapsed; } }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is disabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is disabled; otherwise, <c>false</c>.
        /// </value>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                // This setter raises no InactiveVisible or IsActive change. Code that sets
                // IsDisabled and needs the view to follow should go through IsActive.
                _isDisabled = value;
                _isActive = !value;
                NotifyChanged("IsDisabled");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance can delete.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance can delete; otherwise, <c>false</c>.
        /// </value>
        public bool CanDelete
        {
            get { return _canDelete; }
            set
            {
                _canDelete = value;
                // Re-evaluates the can-execute state of the actions, so the delete button enables
                // or disables once the load reports CanDelete.
                InvalidateAllActions();
            }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public string Code { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                NotifyChanged("Description");
            }
        }

        /// <summary>
        /// Gets or sets the denominations.
        /// </summary>
        /// <value>
        /// The denominations.
        /// </value>
        public ObservableCollection<DenominationDataModel> Denominations
        {
            get { return _denominations; }
            set
            {
                _denominations = value;
                NotifyChanged("Denominations");
            }
        }

        /// <summary>
        /// Gets or sets the conversions.
        /// </summary>
        /// <value>
        /// The conversions.
        /// </value>
        public ObservableCollection<CurrencyConversionDataModel> Conversions
        {
            get { return _conversions; }
            set
            {
                _conversions = value;
                NotifyChanged("Conversions");
            }
        }

        /// <summary>
        /// Gets or sets the base currencies.
        /// </summary>
        /// <value>
        /// The base currencies.
        /// </value>
        public ObservableCollection<UserDefinedListValueInformation> BaseCurrencies
        {
            get { return _baseCurrencies; }
            set { _baseCurrencies = value; }
        }

        #region "Translation"

        /// <summary>
        /// Gets the active display.
        /// </summary>
        /// <value>
        /// The active display.
        /// </value>
        public string ActiveDisplay { get { return Helper.GetTextOptionsText(TextBindingName.GRDL_ISACTIVE); } }
        /// <summary>
        /// Gets the inactive display.
        /// </summary>
        /// <value>
        /// The inactive display.
        /// </value>
        public string InactiveDisplay { get { return Helper.GetTextOptionsText(TextBindingName.GRDL_DISABLED); } }
        /// <summary>
        /// Gets the view title.
        /// </summary>
        /// <value>
        /// The view title.
        /// </value>
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.CURRENT_VIEW_TITLE); } }
        /// <summary>
        /// Gets the denominations display.
        /// </summary>
        /// <value>
        /// The denominations display.
        /// </value>
        public string DenominationsDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CURRENT_LABEL_DENOMINATIONS); } }
        /// <summary>
        /// Gets the conversions display.
        /// </summary>
        /// <value>
        /// The conversions display.
        /// </value>
        public string ConversionsDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CURRENT_LABEL_CONVERSIONS); } }
        /// <summary>
        /// Gets the base currency display.
        /// </summary>
        /// <value>
        /// The base currency display.
        /// </value>
        public string BaseCurrencyDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CURRENT_LABEL_BASECURRENCY); } }
        /// <summary>
        /// Gets the factor display.
        /// </summary>
        /// <value>
        /// The factor display.
        /// </value>
        public string FactorDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CURRENT_LABEL_FACTOR); } }
        /// <summary>
        /// Gets the description display.
        /// </summary>
        /// <value>
        /// The description display.
        /// </value>
        public string DescriptionDisplay { get { return Helper.GetTextOptionsText(TextBindingName.GRDL_LABEL_DESCRIPTION); } }
        /// <summary>
        /// Gets the general display.
        /// </summary>
        /// <value>
        /// The general display.
        /// </value>
        public string GeneralDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CURRENT_GN_INFO); } }
        /// <summary>
        /// Gets the code display.
        /// </summary>
        /// <value>
        /// The code display.
        /// </value>
        public string CodeDisplay { get { return Helper.GetTextOptionsText(TextBindingName.GRDL_LABEL_CODE) ; } }
        /// <summary>
        /// Gets the accounting vendor display.
        /// </summary>
        /// <value>
        /// The accounting vendor display.
        /// </value>
        public string AccountingVendorDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CURRENT_EN_VNDR); } }
        #endregion

        #region "Commands"

        /// <summary>
        /// Adds a new denomination line.
        /// </summary>
        private void AddDenomination()
        {
            // Passing this as parent lets the row remove itself from Denominations. The row takes
            // the current Id as its currency.
            Denominations.Add(new DenominationDataModel(this){CurrencyId = Id});
        }

        /// <summary>
        /// Adds a new conversion line.
        /// </summary>
        private void AddConversion()
        {
            // Caps conversion lines at the number of other currencies. With 3 base currencies and
            // 3 lines, 3 + 1 > 3, so a fourth is refused. Duplicates of the same base currency are
            // not checked here.
            if (Conversions.Count() + 1 > BaseCurrencies.Count)
            {
                return;
            }
            // The edited currency is the converted side of each line. The base side is picked in
            // the row.
            Conversions.Add(new CurrencyConversionDataModel(this) { ConvertedCurrencyId = Id });
        }

        #endregion

        #region "Load"

        /// <summary>
        /// Gets the currency list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetCurrencyListResponse.</returns>
        private static GetCurrencyListResponse GetCurrencyList(GetCurrencyListRequest request)
        {
            var handler = new ServiceHelper();
            // A null or wrongly typed service result is replaced by a populated null response, so
            // callers can test Success without a null check.
            var response = handler.Call<IBackOfficeService>(service => service.GetCurrencyList(request)) as GetCurrencyListResponse ??
            ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>();
            return response;
        }

        /// <summary>
        /// Loads the base currencies.
        /// </summary>
        private void LoadBaseCurrencies(Guid id)
        {
            AsyncWorker.Execute(() => GetCurrencyList(new GetCurrencyListRequest { }),
                (GetCurrencyListResponse response) =>
                {
                    if (response.Success)
                    {
                        // Leaves the edited currency out of the list, so it cannot be chosen as
                        // its own base. For a new currency the id is Guid.Empty, so every currency
                        // is listed.
                        foreach (var c in response.CurrencyList.Where(curr => curr.Id != id))
                        {
                            BaseCurrencies.Add(new UserDefinedListValueInformation{CodeValue = c.Code,Id = c.Id,ReportDescription = c.Description});
                        }
                        // The currency is loaded only after the base list is filled, so conversion
                        // rows mapped in LoadData find their base currency in BaseCurrencies. If
                        // the list call fails, LoadData never runs.
                        LoadData(id);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        /// Gets a Currency.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>GetCurrencyResponse.</returns>
        private static GetCurrencyResponse GetCurrency(GetCurrencyRequest request)
        {
            var handler = new ServiceHelper();
            var response = handler.Call<IBackOfficeService>(service => service.GetCurrency(request)) as GetCurrencyResponse ??
            ServiceHelper.PopulateNullResponse<GetCurrencyResponse>();
            return response;
        }
        /// <summary>
        /// Loads the Currency.
        /// </summary>
        private void LoadData(Guid id)
        {
            // Guid.Empty means a new currency. Nothing is fetched and defaults are filled in
            // instead.
            if (id != Guid.Empty)
            {
                AsyncWorker.Execute(() => GetCurrency(new GetCurrencyRequest { CurrencyId = id }),
                    (GetCurrencyResponse response) =>
                    {
                        if (response.Success)
                        {
                            // Mapping sets the header fields directly, including IsDisabled.
                            Mapper.Map(response.Currency, this);
                            // Re-setting the value through IsActive raises the IsActive and
                            // InactiveVisible notifications that the mapped IsDisabled setter does
                            // not.
                            IsActive = !IsDisabled;

                            foreach (var d in response.Currency.Denominations)
                            {
                                // Each row gets this view model as parent so its remove command
                                // works. Mapping then overwrites the row's generated Id and
                                // defaults.
                                var den = new DenominationDataModel(this);
                                Mapper.Map(d, den);
                                Denominations.Add(den);
                            }

                            // Conversions are shown in ascending factor order, not in the order
                            // the service returns them.
                            foreach (var d in response.Currency.Conversions.OrderBy(itm => itm.ConversionFactor))
                            {
                                var conv = new CurrencyConversionDataModel(this);
                                Mapper.Map(d, conv);
                                Conversions.Add(conv);
                            }

                            // Set after the rows are in, so the actions are invalidated once the
                            // load is complete.
                            CanDelete = response.CanDelete;
                            NotifyChanged("");
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
            }
            else
            {
                LoadDefaults();
            }
        }

        /// <summary>
        /// Loads the defaults.
        /// </summary>
        private void LoadDefaults()
        {
            // A new currency gets its id on the client. Denominations and conversions added later
            // copy this Id, so it must be set before rows are added.
            Id = Guid.NewGuid();
            Code = String.Empty;
            Description = String.Empty;
            // Goes through the IsDisabled setter, so IsActive becomes true as well. Re-setting it
            // through IsActive raises the IsActive and InactiveVisible notifications.
            IsDisabled = false;
            IsActive = !IsDisabled;
            // The collections are replaced rather than cleared. The setters notify, so bindings
            // move to the new instances.
            Denominations = new ObservableCollection<DenominationDataModel>();
            Conversions = new ObservableCollection<CurrencyConversionDataModel>();
        }
        #endregion

        #region "Save"

        /// <summary>
        /// Save Currency.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>SaveCurrencyResponse.</returns>
        private static SaveCurrencyResponse SaveCurrency(SaveCurrencyRequest request)
        {
            var handler = new ServiceHelper();
            var response = handler.Call<IBackOfficeService>(service => service.SaveCurrency(request)) as SaveCurrencyResponse ??
            ServiceHelper.PopulateNullResponse<SaveCurrencyResponse>();
            return response;
        }

        /// <summary>
        /// Save the Currency.
        /// </summary>
        private void Save()
        {
            var request = new SaveCurrencyRequest();
            // The header is mapped first. The rows are then copied one by one into the request's
            // lists as service contract types.
            Mapper.Map(this, request.Currency);

            // Every row still in the collection is sent, including ones with an empty description
            // or zero factor.
            foreach (var den in Denominations)
            {
                var denom = new DenominationInformation();
                Mapper.Map(den, denom);
                request.Currency.Denominations.Add(denom);
            }

            foreach (var den in Conversions)
            {
                var conv = new CurrencyConversionInformation();
                Mapper.Map(den, conv);
                request.Currency.Conversions.Add(conv);
            }

            AsyncWorker.Execute(() => SaveCurrency(request),
                (SaveCurrencyResponse response) =>
                {
                    if (response.Success)
                    {
                        // The view closes only on success. On failure it stays open with the edits
                        // intact, and the error is shown.
                        Controller.CloseViewForModel(this);
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(response.FailureInformation);
                    }
                }, this);
        }
        #endregion

        #region "Delete"

        /// <summary>
        /// Shows the delete prompt.
        /// </summary>
        private void DeletePrompt()
        {
            // Asks before deleting. Only a Yes result deletes. Any other answer, or closing the
            // box, does nothing.
            MessageBoxHelper.Show(TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 494).Text, TextOptions.TextList.First(t => (int)t.BindingCodeEnum == 493).Text
                , MessageBoxButtons.YesNo, MessageBoxImages.Question,
                x =>
                {
                    if (x.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        Delete();
                    }
                });

        }


        /// <summary>
        /// Deletes the Currency.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>DeleteCurrencyResponse.</returns>
        private static DeleteCurrencyResponse DeleteCurrency(DeleteCurrencyRequest request)
        {
            var handler = new ServiceHelper();
            var response = handler.Call<IBackOfficeService>(service => service.DeleteCurrency(request)) as DeleteCurrencyResponse ??
            ServiceHelper.PopulateNullResponse<DeleteCurrencyResponse>();
            return response;
        }

        /// <summary>
        /// Deletes this Currency.
        /// </summary>
        private void Delete()
        {
            // Deletes by Id. For a currency that was never saved, this is the Id generated in
            // LoadDefaults.
            AsyncWorker.Execute(() => DeleteCurrency(new DeleteCurrencyRequest { CurrencyId = Id }),
                    (DeleteCurrencyResponse response) =>
                    {
                        if (response.Success)
                        {
                            // Closes the screen only after the service confirms the delete.
                            Controller.CloseViewForModel(this);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this);
        }
        #endregion
    }

    /// <summary>
    /// Class DenominationDataModel.
    /// </summary>
    public class DenominationDataModel : ViewModel
    {
        /// <summary>
        /// The owning view model, needed so the row can remove itself from the owner's
        /// Denominations.
        /// </summary>
        private readonly CurrencyEditViewModel _parent;

        public DenominationDataModel(CurrencyEditViewModel parent)
        {
            _parent = parent;
            // A fresh row gets its own Id and a zero factor. When loading an existing
            // denomination, Mapper overwrites these values.
            Id = Guid.NewGuid();
            CurrencyId = Guid.Empty;
            Description = String.Empty;
            Factor = decimal.Zero;

            RemoveDenominationRowCommand = new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CMMN_BN_REMOVE).Text, false,
                (action, o) => RemoveRow());
            
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the Currency id.
        /// </summary>
        /// <value>The Currency id.</value>
        public Guid CurrencyId { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public String Description { get; set; }
        /// <summary>
        /// Gets or sets the factor.
        /// </summary>
        /// <value>The factor.</value>
        public Decimal Factor { get; set; }

        /// <summary>
        /// Gets or sets the remove denomination row command.
        /// </summary>
        /// <value>
        /// The remove denomination row command.
        /// </value>
        public ViewAction RemoveDenominationRowCommand { get; set; }

        #region "Commands"
        /// <summary>
        /// Removes the row.
        /// </summary>
        private void RemoveRow()
        {
            // Removes the row only from the screen. It disappears on the server only when the next
            // Save sends the remaining rows.
            _parent.Denominations.Remove(this);
        }
        #endregion
    }
}
