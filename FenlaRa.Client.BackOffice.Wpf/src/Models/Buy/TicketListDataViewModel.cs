/*
 * Presents a ticket header as a StandardViewModel list tile. Text1 shows the company, Text2 the
 * creation date, Text3 the status name and Text4 the description, with the ticket image or a
 * default icon as Image1. None of its properties raise change notifications, so a bound tile shows
 * later changes only if it rereads them.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
    public class TicketListDataViewModel : StandardViewModel
    {
        public TicketListDataViewModel()
        {
            Id = Guid.NewGuid();
            // Random Guids give each new instance distinct ids until real values are assigned;
            // CurrencyId instead starts empty.
            CustomerId = Guid.NewGuid();
            CompanyName = string.Empty;
            Description = string.Empty;
            TicketAmount = string.Empty;
            CurrencyId = Guid.Empty;
        }
        public string CompanyName { get; set; }
        public Guid CurrencyId { get; set; }
        public Guid CustomerId { get; set; }
        public DateTime Date { get; set; }
        public DateTime DateCreated { get; set; }
        public string Description { get; set; }
        public Guid Id { get; set; }

        public override Brush Image1
        {
            get
            {
                if(TicketImage == null)
                {
                    return DefaultIcon;
                }
                return new ImageBrush(TicketImage) { Stretch = Stretch.UniformToFill };   
            }
        }
        public override string Number1
        {
            get { return "Ticket # " + TicketNumber; }
        }
        public override string Text1
        {
            get { return CompanyName; }
        }

        public override string Text2
        {
            // Formatted with the current culture's short date pattern; an unset DateCreated shows
            // the date of DateTime.MinValue.
            get { return DateCreated.ToShortDateString(); }
        }

        public override string Text3
        {
            // Shows the enum member's name, or its number if the value is not a defined member.
            get { return TicketStatus.ToString(); }
        }

        public override string Text4
        {
            get { return Description; }
        }

        public string TicketAmount { get; set; }
        public BitmapImage TicketImage { get; set; }
        public long TicketNumber { get; set; }

        public string TicketNumberString
        {
            get { return TicketNumber.ToString();}
        }

        public TicketHeaderStatus TicketStatus { get; set; }

        private Brush DefaultIcon { get { return GetBrushFromResource("CODE.Framework-Icon-Page2"); } }
    }
}
