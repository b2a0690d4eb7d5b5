/*
 * Drives a customer merge screen with four actions: two open the customer lookup to fill
 * KeepCustomer or MergeCustomer, one merges and one closes. A pick takes effect when the lookup
 * view closes, and then all bindings and action states refresh. Merge asks a yes/no question and
 * sends a single MergeCustomerRequest only on yes. Success closes this view; failure shows the
 * error and leaves the view open.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    /// <summary>
    /// Merges one customer into another: the customer kept and the one merged into it are each
    /// picked through the customer lookup; merging asks for confirmation first.
    /// </summary>
    public class CustomerMergeViewModel : ViewModel
    {
        public CustomerMergeViewModel()
        {
            Actions.Add(new ViewAction("Customer To Keep", false, (a, o) => PickCustomer(c => KeepCustomer = c)));
            Actions.Add(new ViewAction("Customer To Merge", false, (a, o) => PickCustomer(c => MergeCustomer = c)));
            // Merge is enabled only once both customers are picked and their Ids differ, so a
            // customer can't be merged into itself.
            Actions.Add(new ViewAction("Merge", false, (a, o) => Merge(), (a, o) => KeepCustomer != null && MergeCustomer != null && KeepCustomer.Id != MergeCustomer.Id));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        public CustomerListDataViewModel KeepCustomer { get; set; }

        public CustomerListDataViewModel MergeCustomer { get; set; }

        /// <summary>
        /// The setter is passed in so one lookup flow serves both picks. For example, the keep
        /// action passes c =&gt; KeepCustomer = c.
        /// </summary>
        private void PickCustomer(Action<CustomerListDataViewModel> setCustomer)
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (s, e) =>
            {
                var lookup = e.ViewResult.Model as CustomerLookupViewModel;
                // A cancelled lookup, a lookup with no selection, or a result whose model is not a
                // lookup changes nothing.
                if (lookup == null || lookup.IsCancel || lookup.SelectedCustomer == null) return;
                setCustomer(lookup.SelectedCustomer);
                // The properties raise no notice of their own, so NotifyChanged("") refreshes
                // every binding. InvalidateAllActions then runs the Merge check again.
                NotifyChanged("");
                InvalidateAllActions();
            };
            Controller.Action("Customer", "CustomerLookup", new { contactLookupType = ContactLookupType.Customer }, sinks);
        }

        private void Merge()
        {
            MessageBoxHelper.ShowQuestion(string.Format("Merge {0} into {1}? This can't be undone.", MergeCustomer.Text1, KeepCustomer.Text1), "Merge Customers", r =>
            {
                if (r.ModelMessageBox.Result != MessageBoxResults.Yes) return;
                // KeepCustomer is sent as CustomerId and MergeCustomer as MergeCustomerId,
                // matching the order named in the question.
                var request = new MergeCustomerRequest { CustomerId = KeepCustomer.Id, MergeCustomerId = MergeCustomer.Id };
                var response = new ServiceHelper().Call<IBackOfficeService>(service => service.MergeCustomer(request)) as MergeCustomerResponse ?? ServiceHelper.PopulateNullResponse<MergeCustomerResponse>();
                if (!response.Success)
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                    return;
                }
                Controller.CloseViewForModel(this);
            });
        }
    }
}
