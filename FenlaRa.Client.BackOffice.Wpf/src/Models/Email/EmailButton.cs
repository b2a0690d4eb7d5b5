/*
 * Supplies card text for an email address, once through the dispatch model's Email and once on an
 * EmailInformation itself. Both show the name, or the address when the name is null or empty, and
 * leave the other four text slots blank.
 */
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EmailButton2 : EmailDispatchDataModel
    {
        public EmailButton2(System.Collections.Generic.List<Shared.YardListDataViewModel> yards)
            : base(yards)
        {
        }

        public string Text1
        {
            get
            {
                // Email is created by the base constructor, so this reads a real object unless the
                // property has since been set to null.
                if (string.IsNullOrEmpty(Email.Name)) return Email.Email;

                return Email.Name;
            }
        }

        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        public string Text5
        {
            get { return string.Empty; }
        }
    }
    public class EmailButton: EmailInformation
    {
        public string Text1
        {
            get
            {
                if (string.IsNullOrEmpty(Name)) return Email;

                return Name;
            }
        }

        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }

        public string Text5
        {
            get { return string.Empty; }
        }
    }
}
