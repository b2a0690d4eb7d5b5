/*
 * Loads the payable line items for a set of tickets and pays the selected ones by write-off, one
 * payee at a time. The constructor fixes the payment method, starts an async load and adds the
 * toolbar actions. Paying groups the selection by PayToId into groupedPayments. Each batch then
 * becomes the selection and its payee the customer, followed by a cash-drawer load, validation and
 * payment. The save-response handler drops the finished batch and starts the next, closing the
 * view after the last, so these callbacks share groupedPayments and must run in that order.
 * Printing opens a closed-tickets report filtered by MassTicketWriteOffDataModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Windows;

using CODE.Framework.Wpf.Mvvm;

using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using System.Collections.Specialized;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using CODE.Framework.Services.Client;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Currency;
using FenlaRa.Client.Helpers.Extensions;

using CODE.Framework.Wpf.Layout;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    public class MassTicketWriteOffViewModel : BatchPaymentBaseViewModel
    {
        private ObservableCollection<TicketListInformation> _tickets = new ObservableCollection<TicketListInformation>();
        private MassTicketWriteOffDataModel _userData;
        private List<Guid> _tktIds;
        /// <summary>
        /// Per-payee batches still to be paid during a write-off run. The first element is the
        /// batch currently loaded into SelectedApLineItems, and it is removed only when its save
        /// response arrives.
        /// </summary>
        private List<ObservableCollection<ApLineItemPayModel>> groupedPayments;

        public MassTicketWriteOffViewModel(List<Guid> tktIds, MassTicketWriteOffDataModel userData)
        {
            _tktIds = tktIds;
            _userData = userData;

            // Save responses are routed to HandleSavePaymentBatchResponse, which is what moves a
            // run on to the next payee batch.
            HandleSavePaymentBatchResponseAction = HandleSavePaymentBatchResponse;
            // Attached to the collection instance present at construction; it keeps the total text
            // and payment options current as items are added or removed.
            SelectedApLineItems.CollectionChanged += SelectedApLineItems_CollectionChanged;
            // The payment method is set once here and nothing in this class changes it.
            SelectedPaymentMethod = new PaymentMethodModel { PaymentMethod = Service.Contracts.BackOffice.PaymentMethod.WriteOff };
            // LoadData returns at once and the line items arrive in the async callback, so both
            // collections are empty until then.
            LoadData(tktIds);

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.GeneralPrint), false, a => OpenReport(), null, "", "", "", 0, false,
                        false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Page"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.GeneralClear), false, a => ClearAllTickets(), null, "", "", "", 0, false,
                        false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Undo"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectAll), false, a => SelectAllTickets(), null, "", "", "", 0, false,
                        false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-SelectAll"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.PayByWriteOff), false, a => PayByWriteOff(), null, "", "", "", 0, false,
                        false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Yes"));

            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        public string ViewTitle
        {
            get
            {
                return Helper.GetTextOptionsText(TextBindingName.TitlePayTickets);
            }
        }

        public string TotalAmountSelectedDisplay2
        {
            get
            {
                if (SelectedApLineItems == null)
                    return "";

                // For example, three items of 10, 20.50 and 4.50 give "Selected 3 tickets totaling
                // $35.00" under an en-US culture, since "C2" uses the current culture's currency
                // format.
                var totalAmount = SelectedApLineItems.Sum(x => x.AmountDueInAssignedCurrency);
                return string.Format(
                    "Selected {0} tickets totaling {1}", SelectedApLineItems.Count, totalAmount.ToString("C2"));
            }
        }

        public ObservableCollection<TicketListInformation> Tickets
        {
            get { return _tickets; }
            set { _tickets = value; }
        }

        private void SelectAllTickets()
        {
            // Clearing before adding every loaded item means pressing Select All twice does not
            // add duplicates.
            if (SelectedApLineItems == null)
                SelectedApLineItems = new ObservableCollection<ApLineItemPayModel>();
            else
                SelectedApLineItems.Clear();
            SelectedApLineItems.AddRange(ApLineItemCollection);
        }

        /// <summary>
        /// Reuses the existing collection when there is one, so the CollectionChanged handler stays
        /// attached; the total is also refreshed by hand here.
        /// </summary>
        private void ClearAllTickets()
        {
            if (SelectedApLineItems == null)
                SelectedApLineItems = new ObservableCollection<ApLineItemPayModel>();
            else
                SelectedApLineItems.Clear();
            NotifyChanged("TotalAmountSelectedDisplay2");
        }

        private void OpenReport()
        {
            var parameter = Guid.Empty;

            // A null lookup and an empty report id both leave parameter at Guid.Empty, which ends
            // in the no-report error box.
            var reportId = Helper.LoadInternalReport("TicketsClosedorPaidExtended");
            if (reportId != null)
            {
                if (reportId.ReportId != Guid.Empty)
                    parameter = reportId.ReportId;
            }

            if(parameter == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoReport), "", MessageBoxButtons.Ok, MessageBoxImages.Error);
                return;
            }

            ObservableCollection<ReportParameterOptionViewModel> custList = new ObservableCollection<ReportParameterOptionViewModel>();
            // Each customer id becomes one option of the multi-entity Customer filter; with no ids
            // the filter gets an empty option list.
            foreach(var item in _userData.CustomerIds)
            {
                custList.Add(new ReportParameterOptionViewModel
                {
                    GuidValue = item
                });
            }
            List<ReportParameterViewModel> itemParams = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel
                {
                    ParameterName = "YesNo ClosedTickets",
                    BoolValue = true,
                    IsFilter = true,
                    ParameterType = ReportParameterControlTypes.Bool
                },
                new ReportParameterViewModel
                {
                    ParameterName = "StartDate",                    
                    IsFilter = true,
                    DateValue= _userData.StartDate,
                    ParameterType = ReportParameterControlTypes.ActualDate
                },
                new ReportParameterViewModel
                {
                    ParameterName = "EndDate",                    
                    IsFilter = true,
                    DateValue= _userData.EndDate,
                    ParameterType = ReportParameterControlTypes.ActualEndDate
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Customer",
                    IsFilter = true,
                    AvailableOptions = custList,
                    ParameterType = ReportParameterControlTypes.ActualMultipleEntities
                },
                new ReportParameterViewModel
                {
                    ParameterName = "ShowDetails",
                    IsFilter = true,
                    BoolValue = true,
                    ParameterType = ReportParameterControlTypes.Bool
                },
                new ReportParameterViewModel
                {
                    ParameterName = "Yard",
                    IsFilter = true,
                    GuidValue = YardOptions.YardId,
                    ParameterType = ReportParameterControlTypes.Yard
                }
            };

            Helper.PreviewReportByIdPopUp(parameter, itemParams);
        }

        private void PayByWriteOff()
        {
            // The count is read when the box opens; only a Yes answer starts the write-off, and
            // any other answer does nothing.
            MessageBoxHelper.Show($"Are you sure you want to pay {SelectedApLineItems.Count} item(s) by Write Off?", Helper.GetTextOptionsText(TextBindingName.CustomerWriteOffReason),
                MessageBoxButtons.YesNo, MessageBoxImages.Warning, m =>
                {
                    if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                    {
                        PayByWriteOffImplementation();
                    }
                });
        }

        private void PayByWriteOffImplementation()
        {
            // When LockScreenHelper reports it cannot run, the method stops with a busy status and
            // nothing is grouped or paid.
            if (!LockScreenHelper.CanExecute())
            {
                StatusMessageHelper.Show("Payment Screen Locked", ApplicationStatus.Busy);
                return;
            }

            groupedPayments = new List<ObservableCollection<ApLineItemPayModel>>();

            // GroupBy keeps first-appearance order, so items paid to A, A, B, C, B become batches
            // [A, A], [B, B], [C], paid in that order with one save each.
            foreach (var group in SelectedApLineItems.GroupBy(p => p.PayToId, (key, g) => new { PayToId = key, Items = g.ToList() }))
            {
                groupedPayments.Add(new ObservableCollection<ApLineItemPayModel>(group.Items));
            }

            // An empty selection yields no batches, so nothing is paid and the screen state is
            // left as it is.
            if (!groupedPayments.Any())
                return;

            // The selection is narrowed to the first batch and SelectedCustomer set to its payee
            // before the drawer load that leads to payment.
            SelectedApLineItems = groupedPayments.First();
            var payToId = groupedPayments.First().First().PayToId;

            SelectedCustomer = Helper.GetCustomerListInfo(payToId).ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
            PreparePayment();
        }

        private void SelectedApLineItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SelectedApLineItems = SelectedApLineItems; // this raises refresh events allowing viewmodel to update payment options
            NotifyChanged("TotalAmountSelectedDisplay2");
        }

        private void UnlockPayments()
        {
            LockScreenHelper.UnlockScreen();
            StatusMessageHelper.Show("Screen Unlocked", ApplicationStatus.Idle);
        }



        private void PreparePayment()
        {
            // Falls back to the yard's default currency when none is selected; the drawer result
            // continues in HandleLoadCashDrawerResponse.
            var currentId = (SelectedCurrency != null ? SelectedCurrency.Id : YardOptions.CurrencyId);

            DrawerHelper.LoadCashDrawer(HandleLoadCashDrawerResponse, currentId);
        }


        /// <summary>
        /// If the drawer fails to load, the run stops and the screen is unlocked. An invalid
        /// selection unlocks the screen so the user is not left locked out.
        /// </summary>
        private void HandleLoadCashDrawerResponse(bool success)
        {
            if (!success)
            {
                LockScreenHelper.UnlockScreen();
                return;
            }

            // Both unlock branches leave the unpaid batches in groupedPayments; the next run
            // rebuilds that list from the current selection.
            if (IsValidSelection())
                PaySelected();
            else
                LockScreenHelper.UnlockScreen();
        }



        private void HandleSavePaymentBatchResponse(SavePaymentBatchResponse response)
        {
            JpeggerMap();
            // Remove matches by reference, since ObservableCollection does not override Equals. It
            // finds the finished batch only while SelectedApLineItems is still the instance taken
            // from groupedPayments.
            groupedPayments.Remove(SelectedApLineItems);

            if (!groupedPayments.Any())
            {
                HandleSavePaymentBatchResponsePost();
                return;
            }

            // The next batch and its payee are set up as in PayByWriteOffImplementation, and
            // PreparePayment starts its drawer load and payment.
            SelectedApLineItems = groupedPayments.First();

            var payToId = groupedPayments.First().First().PayToId;

            SelectedCustomer = Helper.GetCustomerListInfo(payToId).ConvertToType<CustomerListInformation, CustomerListDataViewModel>();
            PreparePayment();
        }



        private void HandleSavePaymentBatchResponsePost()
        {
            // Reached only once groupedPayments is empty, so tickets are unlocked and the view
            // closes after every payee batch has passed through the save response.
            UnlockTickets();

            ApLineItemCollection.SafeClear();
            SelectedApLineItems.SafeClear();

            Controller.CloseViewForModel(this);
        }

        private static GetApLineItemsByTicketIdsResponse GetApLineItemsByTicketIds(GetApLineItemsByTicketIdsRequest request)
        {
            // A null result is replaced with a populated response, so LoadData can read Success
            // and SuppressMessage without a null check.
            var response = (new ServiceHelper()).Call<IBackOfficeService>(service => service.GetApLineItemsByTicketIds(request)) as GetApLineItemsByTicketIdsResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetApLineItemsByTicketIdsResponse>();
            return response;
        }

        private void LoadData(List<Guid> tktIds)
        {
            // Tickets are unlocked and both collections emptied before fetching, so earlier line
            // items are gone before the new ones arrive.
            UnlockTickets();
            SelectedApLineItems.SafeClear();
            ApLineItemCollection.SafeClear();
            AsyncWorker.Execute(() =>
            {
                var request = new GetApLineItemsByTicketIdsRequest
                {
                    TicketIds = tktIds,
                    CurrencyId = null,
                    CurrentSession = SessionHelper.ProcessSession(CurrentSession, tktIds, this)
                };
                return GetApLineItemsByTicketIds(request);
            }, response =>
            {
                if (response.Success)
                {
                    SessionHelper.UpdateSessionOnServiceValidation(CurrentSession, response.CurrentSession);
                    // SetPayables receives both the payable lines and the list the server marked
                    // as not accepted.
                    SetPayables(response.ApPayList, response.NotAcceptedList);

                }
                else if (!response.SuppressMessage)
                {
                    // A failure shows the server's message unless the response asks for it to be
                    // suppressed.
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this);
        }

        /// <summary>
        /// Empty override: calling this on this view model leaves the loaded line items untouched.
        /// </summary>
        protected override void ClearApLineItems()
        {
        }

        /// <summary>
        /// Empty override: a currency change has no effect on the loaded line items or the
        /// selection here.
        /// </summary>
        public override void HandleCurrencyChange(CurrencyModel currency)
        {
        }
    }

    public class MassTicketWriteOffDataModel
    {
        public List<Guid> CustomerIds;
        public DateTime StartDate;
        public DateTime EndDate;
        public List<Guid> CustomerGroups;

        /// <summary>
        /// Both dates start at the creation instant, and the empty lists let OpenReport walk
        /// CustomerIds without a null check.
        /// </summary>
        public MassTicketWriteOffDataModel()
        {
            StartDate = DateTime.Now;
            EndDate = DateTime.Now;
            CustomerIds = new List<Guid>();
            CustomerGroups = new List<Guid>();
        }
    }
}
