/*
 * Holds one button of a ticket view: a fresh Id, its position in the view, the view it belongs to
 * and the field it shows, with both links empty until set.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models
{
    using System;

    using CODE.Framework.Wpf.Mvvm;

    public class ButtonsDataViewModel : ViewModel
    {
        public ButtonsDataViewModel()
        {
            this.Id = Guid.NewGuid();
            this.SettingsTicketViewListId = Guid.Empty;
            this.TicketViewListFieldId = Guid.Empty;
            this.Sequence = 0;
        }

        public Guid Id { get; set; }

        public int Sequence { get; set; }

        public Guid SettingsTicketViewListId { get; set; }

        public Guid TicketViewListFieldId { get; set; }
    }
}
