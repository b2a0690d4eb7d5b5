/*
 * Displays one locked ticket as five text lines taken from the Ticket object each time a getter is
 * read. The multi flag, fixed in the constructor, puts "Ticket #" and the number on line one for a
 * single item, or the yard name on line one and "# " plus the number on line five.
 */
using System.Globalization;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.UnLock
{
    public class LockedTicketDataViewModel : CODE.Framework.Wpf.Mvvm.StandardViewModel
    {
        private readonly bool _multi;

        public LockedTicketDataViewModel(bool multi)
        {
            _multi = multi;

            // An empty record gives the getters something to read before the real ticket arrives.
            Ticket = new TicketUnlockViewerInformation();
        }

        public long Number
        {
            get { return Ticket.TicketNumber; }
        }

        public override string Text1
        {
            get
            {
                return !_multi ? "Ticket #" + Ticket.TicketNumber : Ticket.YardName;
            }
        }

        public override string Text2
        {
            get
            {
                return Ticket.TicketLockedWorkstation;
            }
        }

        public override string Text3
        {
            get
            {
                return Ticket.TicketLockedUser;
            }
        }

        public override string Text4
        {
            get
            {
                // The lock time is rendered with its own default ToString, so its shown format is
                // whatever that default produces.
                return Ticket.TicketLockedOn.ToString();
            }
        }

        public override string Text5
        {
            get
            {
                return _multi ? "# " + Ticket.TicketNumber.ToString(CultureInfo.InvariantCulture) : "";
            }
        }

        /// <summary>
        /// Assigning null here makes every Number and Text getter throw when next read.
        /// </summary>
        public TicketUnlockViewerInformation Ticket { get; set; }
    }
}
