/*
 * Presents one session as a tile with five text lines: an item summary, the creating user and
 * workstation, and the last-active and expiry times. The summary is built once in the constructor,
 * so a later change to SessionData does not update Text1.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    #region Namespace Imports

    using System.Linq;
    using CODE.Framework.Wpf.Mvvm;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.Information.Session;

    #endregion

    public class SessionViewModel : StandardViewModel
    {
        private SessionInformation _sessionData;
        private string description;

        public SessionViewModel(SessionInformation data)
        {
            this.SessionData = data;
            // One item shows as its type name, with underscores turned to spaces, followed by its
            // item number; any other count, including zero, shows as a count, for example three
            // items give "3 Items".
            description = this.SessionData.SessionItems.Count == 1
                ? ((SessionItemType)this.SessionData.SessionItems.First().SessionItemType).ToString().Replace("_", " ") + " " + this.SessionData.SessionItems.First().ItemNumber
                : this.SessionData.SessionItems.Count + " Items";
        }

        public SessionInformation SessionData
        {
            get
            {
                return this._sessionData;
            }

            set
            {
                this._sessionData = value;
                // An empty property name is passed, which under the usual property-change
                // convention means all properties changed, so every bound text line refreshes.
                NotifyChanged("");
            }
        }

        public override string Text2
        {
            get
            {
                // First and last names are joined with no space between them.
                return this.SessionData.CreatedByUser.FirstName + this.SessionData.CreatedByUser.LastName;
            }
        }

        public override string Text3
        {
            get
            {
                return this.SessionData.CreatedByWorkstation;
            }
        }

        public override string Text4
        {
            get
            {
                // The invariant culture keeps the month/day hour:minute format fixed regardless of
                // the user's locale.
                return "Last Active: " + this.SessionData.DateLastActive.ToString("MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override string Text5
        {
            get
            {
                return string.Format("{0}: {1}", Helper.GetTextOptionsText(TextBindingName.Text_Expires), this.SessionData.ExpirationDate.ToString("MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public override string Text1
        {
            get
            {
                return description;
            }
        }
    }
}
