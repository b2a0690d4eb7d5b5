/*
 * Holds one quote row for a list view and feeds its fields into the Number1 and Text1 to Text5
 * display slots inherited from StandardViewModel. The constructor sets defaults, with Expiration
 * set to the current local time. For example, 3 assigned commodities shows "# of Commodities 3".
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Quote
{
    public class QuoteListDataModel : StandardViewModel
    {
        public QuoteListDataModel()
        {
            Id = Guid.Empty;
            CommoditiesAssigned = 0;
            Expiration = DateTime.Now;
            QuoteNumber = 0;
            Description = string.Empty;
            IsReviewed = false;
        }

        public int CommoditiesAssigned { get; set; }

        public string Description { get; set; }

        public DateTime Expiration { get; set; }

        public Guid Id { get; set; }

        public bool IsDisabled { get; set; }

        public bool IsReviewed { get; set; }

        public override string Number1
        {
            get { return QuoteNumber.ToString(); }
        }

        public long QuoteNumber { get; set; }

        public override string Text1
        {
            get { return Description; }
        }

        public override string Text2
        {
            get { return "# of Commodities " + CommoditiesAssigned; }
        }

        public override string Text3
        {
            get { return "Expires " + Expiration.ToShortDateString(); }
        }

        public override string Text4
        {
            // Appends T when IsDisabled is true and F otherwise to the localized IsActive caption,
            // so a disabled quote shows T.
            get { return Helper.GetTextOptionsText(TextBindingName.IsActive) + " " + (IsDisabled ? "T" : "F"); }
        }

        public override string Text5
        {
            get { return "Reviewed :" + (IsReviewed ? "Y" : "N"); }
        }
    }
}
