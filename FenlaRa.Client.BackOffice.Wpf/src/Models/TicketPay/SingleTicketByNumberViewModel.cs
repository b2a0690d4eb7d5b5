using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.DrawerMaintenance;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.BackOffice.Wpf.Models.VirtualKeyboard;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketPay
{
    /// <summary>
    /// Pays tickets one after another. It asks for a number on the keypad, checks the ticket and
    /// the user's drawer, opens the payment screen, and after that screen closes it asks again
    /// until the user cancels.
    /// </summary>
    public class SingleTicketByNumberViewModel : ViewModel
    {
        private long _ticketNumber;


        public SingleTicketByNumberViewModel()
        {
            // The keypad is shown as soon as the view opens, so the user never sees an empty
            // screen.
            Opened += GetTicketNumber;
            Actions.Add(new CloseCurrentViewAction(this, "Close", false));
        }

        /// <summary>
        /// Checks the cash drawer status.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static CheckCashDrawerStatusResponse CheckCashDrawerStatus(CheckCashDrawerStatusRequest request)
        {
            // A null or wrong-typed service reply is swapped for a populated failure response, so
            // callers can read Success without a null check.
            CheckCashDrawerStatusResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.CheckCashDrawerStatus(request)) as CheckCashDrawerStatusResponse;
            return response ?? ServiceHelper.PopulateNullResponse<CheckCashDrawerStatusResponse>();
        }

        private void CloseView()
        {
            Controller.CloseViewForModel(this);
        }

        private void GetTicketNumber()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += GetTicketNumberClosed;
            // Each prompt gets a fresh sink, so only one closed-handler is attached per keypad
            // view.
            Controller.Action("VirtualKeyboard", "SelectTicketNumberScale", new { scaleStyle = ScaleStyle.Accurate }, sinks);
        }

        /// <summary>
        /// Called when model is opened.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void GetTicketNumber(object sender, EventArgs args)
        {
            GetTicketNumber();
        }

        /// <summary>
        /// Called when [select ticket number closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void GetTicketNumberClosed(object sender, ViewResultEventArgs args)
        {
            var scaleViewModel = args.ViewResult.Model as ScaleViewModel;

            //Cancel
            if (scaleViewModel == null || scaleViewModel.IsCancel)
            {
                CloseView();
                return;
            }

            // The keypad is a scale view, so the number comes back as a weight and the cast drops
            // any fraction. For example, 1234.9 becomes 1234, and a value below 1 becomes 0.
            _ticketNumber = (long)scaleViewModel.TotalWeight;
            PayTicket();

        }

        /// <summary>
        /// Opens the ticket pay.
        /// </summary>
        private void OpenTicketPay()
        {
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += PayTicketClosed;
            Controller.Action("TicketPay", "PayTicket", new { ticketNumber = _ticketNumber }, sinks);
        }

        /// <summary>
        /// Pays the ticket.
        /// </summary>
        private void PayTicket()
        {
            //Validate number
            if (_ticketNumber == 0)
            {
                // Zero is treated as "no number entered" and the keypad is shown again rather than
                // asking the service.
                StatusMessageHelper.Show("You must provide a valid ticket number", ApplicationStatus.Error);
                GetTicketNumber();
                return;
            }

            //Get the ticket details
            GetTicketHeaderByTicketNumberResponse response = GetTicketHeaderByTicketNumber(new GetTicketHeaderByTicketNumberRequest
            {
                TicketNumber = _ticketNumber.ToString(),
                YardId = YardOptions.YardId
            });

            if (response.Success)
            {
                // TicketHead is read only on success. Tickets awaiting approval are refused and
                // the user is asked for another number.
                if (response.TicketHead.TicketHeaderStatus == TicketHeaderStatus.Awaiting_Approval)
                {
                    StatusMessageHelper.Show("Ticket status is awaiting approval.", ApplicationStatus.Error);
                    GetTicketNumber();
                    return;
                }
            }
            else
            {
                // A failed lookup shows the service's own message as a warning and asks again.
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                GetTicketNumber();
                return;
            }

            //Look in the GLOBAL LIST
            var userdata = LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId);
            if (userdata != null)
            {
                var drawerStatus = CheckCashDrawerStatus(new CheckCashDrawerStatusRequest
                {
                    CashDrawerId = userdata.CashDrawerId
                });

                // A failed status call counts the same as a closed drawer. The stale entry is
                // removed from the shared list, so a drawer must be chosen again when cash drawers
                // are enabled.
                if (!drawerStatus.Success || !drawerStatus.IsOpen)
                {
                    LockScreenDetails.LockedScreenUserList.Remove(userdata);
                    userdata = null;
                }
            }

            //ESTABLISH drawer if not yet set
            if (YardOptions.EnableCashDrawer && userdata == null)
            {
                var sinks = new ViewResultEventSinks();
                sinks.ViewClosed += SelectCashDrawerClosed;
                // Payment continues in SelectCashDrawerClosed once a drawer is chosen.
                Controller.Action("Drawer", "SelectCashierDrawer", null, sinks);
            }
            else if (userdata != null)
            {
                OpenTicketPay();
            }
            else //no drawer in use: register the current user without a drawer
            {
                // An entry with empty drawer ids is added only if the user has none, so repeated
                // tickets never create duplicates.
                if (LockScreenDetails.UserApplicationInfo(FenlaRaPrincipal.CurrentUserId) == null)
                { LockScreenDetails.AddUserDetails(new UserStateDataViewModel {UserId = FenlaRaPrincipal.CurrentUserId, DrawerId = Guid.Empty,
                    CashDrawerId = Guid.Empty, DrawerName = string.Empty}); } 
                OpenTicketPay();
            }
        }

        /// <summary>
        /// Gets the ticket header by ticket number.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static GetTicketHeaderByTicketNumberResponse GetTicketHeaderByTicketNumber(GetTicketHeaderByTicketNumberRequest request)
        {
            GetTicketHeaderByTicketNumberResponse response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketHeaderByTicketNumber(request)) as GetTicketHeaderByTicketNumberResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetTicketHeaderByTicketNumberResponse>();
        }
   
        /// <summary>
        /// Called when [pay ticket closed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void PayTicketClosed(object sender, ViewResultEventArgs args)
        {
            // The next ticket is requested whatever the outcome of the payment screen.
            GetTicketNumber();
        }

        /// <summary>
        /// Selects the cash drawer complete.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="ViewResultEventArgs" /> instance containing the event data.</param>
        private void SelectCashDrawerClosed(object sender, ViewResultEventArgs args)
        {
            var model = args.ViewResult.Model as SelectCashierDrawerViewModel;
            // Any other result model leaves the view open with no further prompt.
            if (model != null)
            {
                
                if (model.IsCancel)
                {
                    // Cancelling drawer selection closes this view instead of asking for another
                    // ticket.
                    CloseView();
                    return;
                }
                
                OpenTicketPay();
            }
        }
    }
}
