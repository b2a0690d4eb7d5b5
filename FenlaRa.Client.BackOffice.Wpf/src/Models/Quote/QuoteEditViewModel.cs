/*
 * Drives the quote editing screen. It loads unit codes and yard permissions, then either loads an
 * existing quote or starts a new one for a given customer. It exposes actions to add or remove
 * commodity lines, save and cancel. Each service call goes through a static helper that never
 * returns null, and AsyncWorker runs each call with this model passed in and ModelStatus.Busy. The
 * customer and commodity lookup views, when closed, write the chosen values back into the shared
 * Quote. Quote stays null until yard permissions arrive, so the handlers that touch it check for
 * null first.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Quote
{
    public class QuoteEditViewModel : TouchActionViewModel, IViewModelExtended
    {
        /// <summary>
        /// Null until LoadData runs, which happens only after yard permissions load successfully.
        /// </summary>
        private QuoteDataModel _quote;
        private ObservableCollection<YardListDataViewModel> _yardList = new ObservableCollection<YardListDataViewModel>();

        private ObservableCollection<UserDefinedComboListViewModel> _commodityUnitList = new ObservableCollection<UserDefinedComboListViewModel>();

        /// <summary>
        /// Both loads start at once and neither waits for the other, so the unit list may arrive
        /// before or after the quote. An empty quoteId means a new quote for customerId.
        /// </summary>
        public QuoteEditViewModel(Guid quoteId, Guid customerId)
        {
            LoadUnits();
            LoadYardList(quoteId, customerId);
            InitializeActions();
        }

        /// <summary>
        /// Add Commodity, Remove Commodity, Save and Cancel go into Actions. The customer and
        /// commodity lookups are exposed as separate command properties and are not added to
        /// Actions.
        /// </summary>
        private void InitializeActions()
        {
            Actions.Add(new ViewAction("Add Commodity", false,
                                       (a, o) =>
                                           {
                                               AddQuoteCommodity();
                                           },
                                       null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                       "CODE.Framework-Icon-Add"));

            Actions.Add(new ViewAction("Remove Commodity", false,
                                       (a, o) =>
                                           {
                                               RemoveQuoteCommodity();
                                           },
                                       null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                       "CODE.Framework-Icon-Remove"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) =>
                {
                    Save();
                }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(), null,
                                       "", "", "", 0, false, false, ViewActionSignificance.Normal,
                                       null, "CODE.Framework-Icon-ClosePane"));
            
            GetCustomerCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Customer), false, (a, o) => GetCustomer());

            GetCommodityCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Commodity), false, (a, o) => GetCommodity());
        }

        public string ActiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Active); }
        }
        
        public string InactiveDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Inactive); }
        }
        
        public bool IsCancel { get; set; }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set { _yardList = value; }
        }

        public ViewAction GetPriceCommand { get; set; }

        public ViewAction GetCustomerCommand { get; set; }

        public ViewAction GetCommodityCommand { get; set; }

        public QuoteDataModel Quote
        {
            get { return _quote; }
            // InvalidateAllActions runs after every replacement so that actions depending on the
            // quote are evaluated again against the new instance.
            set
            {
                _quote = value;
                NotifyChanged("Quote");

                InvalidateAllActions();
            }
        }

        public ObservableCollection<UserDefinedComboListViewModel> CommodityUnitList
        {
            get { return _commodityUnitList; }
            set { _commodityUnitList = value; }
        }

        private void AddQuoteCommodity()
        {
            if (Quote == null)
                return;

            // A new line copies the quote's customer and company as they are at that moment.
            // GetCustomerClosed later updates only the quote itself, not lines already added.
            Quote.Commodities.Add(new QuoteCommodityDataModel(Quote.CustomerId, Quote.Company){QuoteId = Quote.Id});
        }

        /// <summary>
        /// Ignored while the quote is still loading or when no commodity line is selected.
        /// </summary>
        private void RemoveQuoteCommodity()
        {
            if (Quote == null || Quote.SelectedQuoteCommodity == null)
                return;

            Quote.Commodities.Remove(Quote.SelectedQuoteCommodity);
        }

        /// <summary>
        /// Each service helper casts the result with as, so a missing or differently typed response
        /// becomes null. That null is replaced by ServiceHelper.PopulateNullResponse, which lets
        /// callbacks read Success without a null check.
        /// </summary>
        private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCustomerListInformation(request)) as GetCustomerListInformationResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
        }

        private static GetQuoteResponse GetQuote(GetQuoteRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetQuote(request)) as GetQuoteResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetQuoteResponse>();
        }

        private static SaveQuoteResponse SaveQuote(SaveQuoteRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SaveQuote(request)) as SaveQuoteResponse;

            return response ?? ServiceHelper.PopulateNullResponse<SaveQuoteResponse>();
        }

        private static GetContractComboListsResponse GetUnits(GetContractComboListsRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetContractComboLists(request)) as GetContractComboListsResponse;

            return response ?? ServiceHelper.PopulateNullResponse<GetContractComboListsResponse>();
        }

        private void GetCustomer()
        {
            var result = new ViewResultEventSinks();
            result.ViewClosed += GetCustomerClosed;
            // Opens the customer lookup with the SameYardPaysOut lookup type. The choice is read
            // in GetCustomerClosed when that view closes.
            Controller.Action("Customer", "CustomerLookupActiveOnly", 
                new {ContactLookupType = ContactLookupType.SameYardPaysOut},result);
        }

        private void GetCustomerClosed(object sender, ViewResultEventArgs args)
        {
            // If the closed view's model is not a CustomerLookupViewModel, or the lookup closed
            // with no selection, the quote is left unchanged.
            var vm = args.ViewResult.Model as CustomerLookupViewModel;

            if (vm == null)
                return;

            var customer = vm.SelectedCustomer;
            if (customer == null || Quote == null)
                return;

            // When Company is null or empty, the display name falls back to first and last name
            // joined by a space, e.g. Ann and Lee give "Ann Lee". LoadData uses the same rule for
            // new quotes.
            Quote.Company = string.IsNullOrEmpty(customer.Company)
                                ? customer.FirstName + " " + customer.LastName
                                : customer.Company;
            Quote.CustomerId = customer.Id;
        }

        private void GetCommodity()
        {
            // The picker fills only the selected line, so it is not opened without a quote and a
            // selected line.
            if (Quote == null || Quote.SelectedQuoteCommodity == null)
                return;

            var result = new ViewResultEventSinks();
            result.ViewClosed += GetCommodityClosed;
            Controller.Action("Buy", "CommodityPicker", null, result);
        }

        private void GetCommodityClosed(object sender, ViewResultEventArgs args)
        {
            var commodityVm = args.ViewResult.Model as Buy.CommodityPickerViewModel;

            // The selected line is checked again here because the selection can differ by the time
            // the picker closes. Quote itself was checked before the picker opened.
            if (commodityVm != null && Quote.SelectedQuoteCommodity!=null &&
                commodityVm.CommodityDetails != null)
            {
                Quote.SelectedQuoteCommodity.CommodityId = commodityVm.CommodityDetails.Id;
                Quote.SelectedQuoteCommodity.Commodity = commodityVm.CommodityDetails.PrintDescription;
                Quote.SelectedQuoteCommodity.Price = commodityVm.CommodityDetails.ScalePrice;
                Quote.SelectedQuoteCommodity.UnitOfMeasure = commodityVm.CommodityDetails.UnitOfMeasure;

                // The commodity's unit code is matched against the loaded unit list. If LoadUnits
                // has not finished or no entry's CodeValue matches, UnitOfMeasureId becomes
                // Guid.Empty. For example, a code X takes the Id of the entry whose CodeValue is
                // X.
                var commodityUnit =
                    CommodityUnitList.FirstOrDefault(
                        cm => cm.CodeValue == commodityVm.CommodityDetails.UnitOfMeasure);

                Quote.SelectedQuoteCommodity.UnitOfMeasureId = commodityUnit == null 
                    ? Guid.Empty : commodityUnit.Id;

                // Both names are raised so that bindings on the quote and on the selected line
                // refresh after the fields above change.
                NotifyChanged("Quote");
                NotifyChanged("SelectedQuoteCommodity");
            }
        }

        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response =
                new ServiceHelper().Call<FenlaRa.Service.Contracts.Security.ISecurityService>(
                    service =>
                    service.GetYardsPermission(request)) as GetYardsPermissionResponse;

            // Follows the same null-substitution pattern as the back-office helpers, but against
            // the security service.
            return response == null
                       ? ServiceHelper
                             .PopulateNullResponse<GetYardsPermissionResponse>()
                       : response;
        }

        private void LoadYardList(Guid id, Guid customerid)
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                   response =>
                   {
                       if (response.Success)
                       {
                           YardList.Clear();
                           // Disabled yards are dropped, and duplicate Ids collapse to their first
                           // occurrence. For example, yards A, A and a disabled B yield a single
                           // A.
                           foreach (var i in response.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(
                               y => y.First()))
                           {
                               var vm = new YardListDataViewModel();
                               Mapper.Map(i, vm);
                               YardList.Add(vm);
                           }
                           // Loading the quote is chained here so it starts only after the yards
                           // load successfully. On failure the error is shown and Quote stays
                           // null, so the quote actions do nothing.
                           LoadData(id, customerid);
                       }
                       else
                       {
                           MessageBoxHelper.ShowError(response.FailureInformation);
                       }
                   }, this, ModelStatus.Busy);
        }

        private void LoadUnits()
        {
            AsyncWorker.Execute(() => GetUnits(new GetContractComboListsRequest{IncludeUnits = true}),
                   response =>
                   {
                       if (response.Success)
                       {
                           // Units are appended without clearing the list, so it is filled once
                           // from the constructor. Each entry keeps only the Id and Code.
                           foreach (var i in response.CommodityUnits)
                           {
                               CommodityUnitList.Add(new UserDefinedComboListViewModel{Id = i.Id, CodeValue= i.Code});
                           }
                           NotifyChanged("CommodityUnitList");
                       }
                       else
                       {
                           MessageBoxHelper.ShowError(response.FailureInformation);
                       }
                   }, this, ModelStatus.Busy);
        }

        private void LoadData(Guid quoteId, Guid customerId)
        {
            // A non-empty quoteId loads that quote. Guid.Empty starts a new quote for customerId
            // and fetches the customer only to fill in the company name.
            if (quoteId != Guid.Empty)
                AsyncWorker.Execute(
                    () => GetQuote(new GetQuoteRequest {QuoteId = quoteId}),
                    response =>
                        {
                            if (response.Success)
                            {
                                // Assigning Quote before mapping fires the setter on an empty
                                // model. NotifyChanged(string.Empty), read by WPF as all
                                // properties changed, then refreshes bindings with the mapped
                                // values. Commodity lines are built after the mapping so they get
                                // the loaded customer and company.
                                Quote = new QuoteDataModel();
                                response.Quote.Map(Quote);
                                foreach (var i in response.Quote.Commodities)
                                {
                                    var vm = new QuoteCommodityDataModel(Quote.CustomerId, Quote.Company);
                                    i.Map(vm);
                                    Quote.Commodities.Add(vm);
                                }
                                NotifyChanged(string.Empty);
                            }
                            else
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                        }, this, ModelStatus.Busy);
            else
            {
                // Quote is set before the customer request so the actions work while the company
                // name is still being fetched.
                Quote = new QuoteDataModel {CustomerId = customerId};
                AsyncWorker.Execute(
                    () => GetCustomerListInformation(new GetCustomerListInformationRequest {Id = Quote.CustomerId}),
                    response =>
                        {
                            if (response.Success)
                            {
                                Quote.Company = string.IsNullOrEmpty(response.Customer.Company) ? response.Customer.FirstName + " " + response.Customer.LastName : response.Customer.Company;
                                NotifyChanged(string.Empty);
                            }
                            else
                            {
                                MessageBoxHelper.ShowError(response.FailureInformation);
                            }
                        }, this, ModelStatus.Busy);
            }
        }

        private void Save()
        {
            if (Quote == null)
                return;

            AsyncWorker.Execute(
                () =>
                    {
                        // The request is built inside the work delegate from the current Quote.
                        // Commodities are assigned after the general mapping so the request
                        // carries QuoteCommodityInformation items converted from the edit models.
                        var request = new SaveQuoteRequest();
                        Quote.Map(request.Quote);
                        request.Quote.Commodities =Quote.Commodities.ConvertListType<QuoteCommodityDataModel, QuoteCommodityInformation>();
                        return SaveQuote(request);
                    },
                response =>
                    {
                        if (response.Success)
                        {
                            // The view closes only when the save succeeds. On failure the error is
                            // shown and the view stays open with the edits intact.
                            Controller.CloseViewForModel(this);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    }, this, ModelStatus.Busy);
        }
    }
}
