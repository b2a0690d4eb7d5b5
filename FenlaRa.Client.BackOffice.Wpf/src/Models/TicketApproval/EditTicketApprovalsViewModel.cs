/*
 * Lets a user step through a given set of tickets one at a time, approve or edit the selected one,
 * or close the view. The constructor fetches each ticket by id, swaps in amounts in the assigned
 * currency where they are non-zero, and selects a ticket. Previous and Next move the selection
 * within Tickets and update HasPreviousItem and HasNextItem. Approve saves on a worker thread. On
 * success it drops the ticket from both the id list and Tickets, closes the view when no ids
 * remain, and reloads. Edit opens the BuyModal action and reloads every ticket when that view
 * closes. _loadedTickets is the shared id list that drives every reload.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.TicketHead;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
    public class EditTicketApprovalsViewModel : StandardViewModel
    {
        private List<Guid> _loadedTickets;
        private BasicTicketHeadInformation _selectedTicket;
        private bool _hasPreviousItem;
        private bool _hasNextItem;
        private bool _isLoading;

        public EditTicketApprovalsViewModel(List<Guid> selectedTickets)
        {
            // selectedTickets must not be null. Next is enabled only when there are at least two
            // ids, and HasPreviousItem stays false because the first ticket starts selected.
            if (selectedTickets.Count > 1)
                HasNextItem = true;
            Tickets = new List<BasicTicketHeadInformation>();
            // This keeps a reference to the caller's list, not a copy, so the removals in Refresh
            // also change the list the caller passed in.
            _loadedTickets = selectedTickets;
            LoadTickets();
            LoadActions();
        }

        public string SelectedTicketTotal
        {
            // Sums ExtendedAmount over the selected ticket's items, which LoadTickets has already
            // switched to the assigned currency. It is formatted with the current culture's
            // currency format, so items of 10.00 and 2.50 give "$12.50" under en-US. With no
            // selection it returns "0.00".
            get{return SelectedTicket != null ? string.Format("{0:C}", SelectedTicket.TicketItemCollection.Sum(itm => itm.ExtendedAmount)) : "0.00"; }
        }

        public List<BasicTicketHeadInformation> Tickets { get; set; }
        public BasicTicketHeadInformation SelectedTicket
        {
            get { return _selectedTicket; }
            set { _selectedTicket = value;
                NotifyChanged("SelectedTicket");
                // The total is derived from SelectedTicket, so it is announced here as well;
                // without this, a bound total would keep showing the previous ticket's sum.
                NotifyChanged("SelectedTicketTotal");
            }
        }
        public ViewAction PreviousCommand { get; set; }
        public ViewAction NextCommand { get; set; }

        /// <summary>
        /// IndexOf returns -1 when there is no selection, which makes the check pass and selects
        /// index 0. With 3 tickets and index 1, the check is 2 &gt; 1, so index 2 is selected and
        /// HasNextItem becomes false.
        /// </summary>
        private void LoadNext()
        {
            var index = Tickets.IndexOf(SelectedTicket);
            if (Tickets.Count() - 1 > index)
            {
                SetNavigationButtonStatus(index + 1);
                SelectedTicket = Tickets[index + 1];
            }
        }

        public bool HasPreviousItem
        {
            get { return _hasPreviousItem; }
            set
            { 
                _hasPreviousItem = value;
                NotifyChanged("HasPreviousItem");
            }
        }
        public bool HasNextItem
        {
            get { return _hasNextItem; }
            set
            { 
                _hasNextItem = value;
                NotifyChanged("HasNextItem");
            }
        }
        public bool IsLoading
        {
            get { return _isLoading; }
            set
            {
                _isLoading = value;
                NotifyChanged("IsLoading");
            }
        }

        /// <summary>
        /// An index of 0 or -1 leaves the selection unchanged.
        /// </summary>
        private void LoadPrevious()
        {
            var index = Tickets.IndexOf(SelectedTicket);
            if (index > 0)
            {
                SetNavigationButtonStatus(index - 1);
                SelectedTicket = Tickets[index - 1];
            }
        }

        /// <summary>
        /// With 3 tickets: index 0 gives Previous false and Next true, index 1 enables both, and
        /// index 2 gives Previous true and Next false.
        /// </summary>
        private void SetNavigationButtonStatus(int index)
        {
            HasPreviousItem = (index > 0);
            HasNextItem = index < (Tickets.Count() - 1);
        }
        
        /// <summary>
        /// Rebuilds Tickets from _loadedTickets with one service call per id, made in list order.
        /// </summary>
        private void LoadTickets()
        {
            Tickets = new List<BasicTicketHeadInformation>();
            Guid? selected = null;
            if (SelectedTicket != null)
                selected = _loadedTickets.Cast<Guid?>().FirstOrDefault(t => t == SelectedTicket.Id);
            foreach (var tktId in _loadedTickets)
            {
                var tkt = Helper.GetBasicTicketHead(tktId);
                tkt.TicketItemCollection.ToList().ForEach(t =>
                {
                    // A non-zero assigned-currency price replaces Price; zero keeps the original.
                    // For example, Price 100 with an assigned price of 85 gives 85, and an
                    // assigned price of 0 leaves 100.
                    t.Price = t.PriceInAssignedCurrency.Equals(decimal.Zero) ? t.Price : t.PriceInAssignedCurrency;
                });
                tkt.TicketItemCollection.ToList().ForEach(t =>
                {
                    // Uses the same rule for the extended amount, which is the value
                    // SelectedTicketTotal sums.
                    t.ExtendedAmount = t.ExtendedAmountInAssignedCurrency.Equals(decimal.Zero) ? t.ExtendedAmount : t.ExtendedAmountInAssignedCurrency;
                });
                Tickets.Add(tkt);
            }
            if (selected != null)
            {
                SelectedTicket = Tickets.FirstOrDefault(tkt => tkt.Id == selected);
            }
            else
            {
                SelectedTicket = Tickets.FirstOrDefault();
            }
            // Tickets is a plain auto-property that raises nothing when assigned, so the
            // notification is sent here.
            NotifyChanged("Tickets");
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ApproveButton), (a, o) => ApproveTicket()) { ActionImage = "CODE.Framework-Icon-Yes", AccessDelay = 10000 });
            
            Actions.Add(new ViewAction(string.Format("{0}/{1}", Helper.GetTextOptionsText(TextBindingName.Edit),Helper.GetTextOptionsText(TextBindingName.Ticket)	), (a, o) => EditTicket()) { ActionImage = "CODE.Framework-Icon-Edit", AccessDelay = 10000 });
            
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), (a, o) => Controller.CloseViewForModel(this)) { ActionImage = "CODE.Framework-Icon-ClosePane", AccessDelay = 10000 });
            // Previous and Next are exposed as their own properties instead of being added to
            // Actions.
            PreviousCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Previous), (a, o) => LoadPrevious()) { AccessDelay = 10000 };
            NextCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Next), (a, o) => LoadNext()) { AccessDelay = 10000 };
        }

        private void ApproveTicket()
        {
            if (SelectedTicket == null)
                return;
            // Captures the ticket in a local, so the response handler works on the ticket that was
            // sent even if the selection moves while the call runs.
            var approved = SelectedTicket;
            AsyncWorker.Execute(() =>
            {
                // The first delegate makes the service call; the second receives its response.
                return SaveTicketApprovalByTicketHeadId(new SaveTicketApprovalByTicketHeadIdRequest
                {
                    TicketHeadIds = new List<Guid> { approved.Id }
                });
            },
            (SaveTicketApprovalByTicketHeadIdResponse response) =>
            {
                if (response.Success)
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.AddOrUpdateMessage), ApplicationStatus.Ready, DispatcherPriority.ApplicationIdle);
                    // Re-selects the approved ticket so that Refresh removes that ticket rather
                    // than whatever is selected now. First throws if the ticket is no longer in
                    // Tickets.
                    SelectedTicket = Tickets.First(t => t.Id == approved.Id);
                    Refresh(true);
                }
                else
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning, DispatcherPriority.ApplicationIdle);
            },
            this);
        }

        private void EditTicket()
        {
            if (SelectedTicket == null)
                return;
            var ep = new ViewResultEventSinks();
            ep.ViewClosed += (s, e) =>
            {
                Refresh(false);
            };
            // Refresh(false) keeps the selected id in _loadedTickets, so after the reload the
            // edited ticket is selected again with fresh data.
            Controller.Action("Buy", "BuyModal", new { id = SelectedTicket.Id }, ep);
        }

        private void Refresh(bool excludeSelected)
        {
            
            if (excludeSelected)
            {
                // Removes every occurrence of the id, so duplicate ids are dropped together. An
                // empty list closes the view, but LoadTickets below still runs and leaves
                // SelectedTicket null.
                _loadedTickets.RemoveAll(tkt => tkt == SelectedTicket.Id);
                var index = Tickets.IndexOf(SelectedTicket);
                Tickets.RemoveAt(index);
                if (!_loadedTickets.Any())
                    Controller.CloseViewForModel(this);
            }
            LoadTickets();
        }

        private static SaveTicketApprovalByTicketHeadIdResponse SaveTicketApprovalByTicketHeadId(SaveTicketApprovalByTicketHeadIdRequest request)
        {
            var returnVal = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTicketApprovalByTicketHeadId(request)) as SaveTicketApprovalByTicketHeadIdResponse;
            // If the call returns null or an object of another type, the cast yields null, and the
            // result of PopulateNullResponse is returned instead.
            return returnVal ?? ServiceHelper.PopulateNullResponse<SaveTicketApprovalByTicketHeadIdResponse>();
        }
    }
}
