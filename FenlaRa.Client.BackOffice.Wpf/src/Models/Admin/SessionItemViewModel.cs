/*
 * Wraps one session item for list display, raising change notification whenever the wrapped data
 * is replaced.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class SessionItemViewModel : StandardViewModel
    {
        private SessionItemInformation _sessionData;

        public SessionItemViewModel(SessionItemInformation data)
        {
            SessionData = data;
        }

        public SessionItemInformation SessionData
        {
            get { return _sessionData; }
            set
            {
                _sessionData = value;
                NotifyChanged();
            }
        }

        public override string Text1
        {
            // The numeric SessionItemType is cast to the enum, its name has underscores turned
            // into spaces and the item number is appended: a value named A_B with ItemNumber 7
            // gives "A B 7".
            get { return ((SessionItemType)SessionData.SessionItemType).ToString().Replace("_", " ") + " " + SessionData.ItemNumber; }
        }
    }
}
