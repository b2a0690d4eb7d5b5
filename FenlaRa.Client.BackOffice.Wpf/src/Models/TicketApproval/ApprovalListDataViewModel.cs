/*
 * Holds one approval list as a grid row. The constructor sets a new id, an empty name and
 * description, the current date from DateHelper, an enabled state and empty user and customer
 * lists. The overridden Number1 and Text1 to Text5 properties turn those values into column
 * strings: a localized active label with Y or N, the name, the description, the short creation
 * date, and counts of users and customers.
 */
using FenlaRa.Service.Contracts.BackOffice;
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;


namespace FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval
{
    public class ApprovalListDataViewModel : StandardViewModel
    {
        public ApprovalListDataViewModel()
        {
            Id = Guid.NewGuid();
            Name = string.Empty;
            Description = string.Empty;
            DateCreated = DateHelper.Now();
            IsDisabled = false;

            // The lists start empty, so Text4 and Text5 show a count of 0 instead of reading Count
            // on null.
            Users = new List<UserDefinedListValueInformation>();
            Customers = new List<UserDefinedListValueInformation>();

        }
        public bool IsDisabled { get; set; }
        public DateTime DateCreated { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public Guid Id { get; set; }

        public List<UserDefinedListValueInformation> Users { get; set; }
        public List<UserDefinedListValueInformation> Customers { get; set; }

        #region GridView column heading

        public override string Number1
        {
            get
            {
                // With IsDisabled false this gives the localized active label, a space, then Y; a
                // disabled list ends in N.
                return string.Format("{0}{1}{2}", Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.lcFIsActive), " ", (IsDisabled? "N" : "Y"));
            }
        }

        public override string Text1
        {
            get
            {
                return Name;
            }
        }

        public override string Text2
        {
            get
            {
                return Description;
            }
        }

        public override string Text3
        {
            get
            {
                return DateCreated.ToShortDateString();
            }
        }

        public override string Text4
        {
            get
            {
                // Gives "# ", the localized users label, ": " and the count, so three users read
                // as "# <label>: 3".
                return string.Format("{0}{1}{2}{3}", "# ", Helper.GetTextOptionsText(TextBindingName.lcFUsers), ": ", Users.Count);
            }
        }
        public override string Text5
        {
            get
            {
                return string.Format("{0}{1}{2}{3}", "# ", Helper.GetTextOptionsText(TextBindingName.lcFCustomers), ": ", Customers.Count);
            }
        }
        #endregion
    }
}
