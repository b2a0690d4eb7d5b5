/*
 * Presents the sales taxes that apply to an amount for a customer, as InvoiceTaxDataViewModel rows
 * that carry computed tax amounts. The constructor stores the amount and then starts the customer
 * tax load, because the load callback computes the amounts from TaxedAmount. It then adds two
 * actions, one that closes the view and one that cancels it. LoadCustomerTaxes and
 * LoadAvailableTaxes each run a back-office service call through AsyncWorker and fill
 * InvoiceTaxList in the callback. The first replaces the list with the customer's eligible taxes,
 * marked selected; the second appends the yard's collectable taxes that are not yet in the list. A
 * failed response shows its failure information in an error box.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    public class SelectSalesTaxViewModel : CODE.Framework.Wpf.Mvvm.ViewModel, IViewModelExtended
    {
        private decimal _taxedAmount;
        private ObservableCollection<InvoiceTaxDataViewModel> _invoiceTaxList = new ObservableCollection<InvoiceTaxDataViewModel>();

        public SelectSalesTaxViewModel(decimal amountToBeTaxed,Guid customerId)
        {
            // Assigned before the load starts, so the callback computes the tax amounts from this
            // amount.
            TaxedAmount = amountToBeTaxed;
            LoadCustomerTaxes(customerId);

            // TextList.First throws if no text entry matches the binding code, and this applies to
            // every caption lookup in the class. This action closes the view through the
            // controller and leaves InvoiceTaxList as it was filled.
            Actions.Add(new ViewAction
            {
                DisplayName = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContinueWizard).Text,
                Action = (action, o) => Controller.CloseViewForModel(this),
                EnlargedDisplayName = "",
                IconName = "CODE.Framework-Icon-ClosePane",
                SmallIconName = "",
                MediumIconName = "",
                Priority = 10000
            });

            // This action goes through the base view model's Cancel instead of closing through the
            // controller.
            Actions.Add(new ViewAction
            {
                DisplayName = TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Close).Text,
                Action = (action, o) => this.Cancel(null),
                EnlargedDisplayName = "",
                IconName = "CODE.Framework-Icon-ClosePane",
                SmallIconName = "",
                MediumIconName = "",
                Priority = 10000
            });
        }

        public string AmountTaxedDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AmountTaxed).Text; }
        }

        public string ApplyTaxDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Apply).Text; }
        }

        public ObservableCollection<InvoiceTaxDataViewModel> InvoiceTaxList
        {
            get { return _invoiceTaxList; }
            set { _invoiceTaxList = value; }
        }

        public bool IsCancel { get; set; }

        public string PercentageDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Percentage).Text; }
        }

        public string TaxAmountDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TaxAmount).Text; }
        }

        public string TaxDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Tax).Text; }
        }

        /// <summary>
        /// Changing the amount later does not recompute the TaxAmount of rows already in
        /// InvoiceTaxList. Those amounts are fixed when a load callback builds the rows.
        /// </summary>
        public decimal TaxedAmount
        {
            get { return _taxedAmount; }
            set
            {
                _taxedAmount = value;
                NotifyChanged("TaxedAmount");
            }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.SelectTax).Text; }
        }

        public void LoadAvailableTaxes()
        {
            // The request carries only the current yard id, not the customer.
            AsyncWorker.Execute<GetSalesTaxListResponse>(
            () => GetSalesTaxList(new GetSalesTaxListRequest
            {
                YardId = YardOptions.YardId
            }),
            response =>
            {
                if (response.Success)
                {
                    // Only taxes with CollectTax set are turned into rows.
                    foreach (var tx in response.SalesTaxes.Where(tx => tx.CollectTax))
                    {
                        // The amount is the percent of TaxedAmount rounded to two places, so 7.25
                        // percent of 200.00 gives 14.50. Unlike customer taxes, these rows are not
                        // marked selected.
                        var tax = new InvoiceTaxDataViewModel
                        {
                            SalesTaxId = tx.Id,
                            TaxPercent = tx.TaxPercent,
                            TaxAmount = Math.Round(tx.TaxPercent / 100 * TaxedAmount, 2),
                            TaxName = tx.TaxName
                        };
                        // Skips any tax whose SalesTaxId is already listed. Run after
                        // LoadCustomerTaxes, this adds only the taxes the customer list lacks, and
                        // repeated calls add no duplicates.
                        if (InvoiceTaxList.FirstOrDefault(it => it.SalesTaxId == tax.SalesTaxId) == null)
                        {
                            InvoiceTaxList.Add(tax);
                        }
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }

            }, this);
        }

        public void LoadCustomerTaxes(Guid custId)
        {
            // The list is cleared at once, before the service call, so the view shows it empty
            // until the callback fills it.
            InvoiceTaxList.Clear();
            AsyncWorker.Execute<GetCustomerTaxesResponse>(
                () => GetCustomerTaxes(new GetCustomerTaxesRequest
                    {
                        CustomerId = custId,
                        IsBuy = false,
                        YardId = YardOptions.YardId
                    }),
                response =>
                    {
                        if (response.Success)
                        {
                            foreach (
                                var tx in
                                    response.Taxes.Where(
                                        tx => tx.IsTaxEligible))
                            {
                                // A nonzero OverrideTaxRate is used directly as the tax amount,
                                // without percent math or rounding. Zero falls back to the
                                // percent: 6 percent of 150 gives 9.00, but an override of 5 gives
                                // 5.
                                var itax = new InvoiceTaxDataViewModel
                                    {
                                        TaxName = tx.TaxName,
                                        SalesTaxId = tx.SalesTaxId,
                                        TaxPercent = tx.TaxPercent,
                                        TaxAmount = tx.OverrideTaxRate == 0 ? Math.Round(tx.TaxPercent / 100 * TaxedAmount, 2) : tx.OverrideTaxRate,
                                        IsSelected = true
                                    };

                                InvoiceTaxList.Add(itax);
                            }
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(response.FailureInformation);
                        }
                    },this);
        }

        /// <summary>
        /// The call's result is cast with as. If it comes back null or of another type,
        /// PopulateNullResponse supplies the response the callback checks for Success.
        /// </summary>
        private static GetCustomerTaxesResponse GetCustomerTaxes(GetCustomerTaxesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(svc => svc.GetCustomerTaxes(request)) as GetCustomerTaxesResponse;
            if (response == null)
            {
                return ServiceHelper.PopulateNullResponse<GetCustomerTaxesResponse>();
            }
            return response;
        }

        /// <summary>
        /// Handles the result the same way as GetCustomerTaxes, for the yard tax list.
        /// </summary>
        private static GetSalesTaxListResponse GetSalesTaxList(GetSalesTaxListRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(svc => svc.GetSalesTaxList(request)) as GetSalesTaxListResponse;
            if (response == null)
            {
                return ServiceHelper.PopulateNullResponse<GetSalesTaxListResponse>();
            }
            return response;
        }
    }
}
