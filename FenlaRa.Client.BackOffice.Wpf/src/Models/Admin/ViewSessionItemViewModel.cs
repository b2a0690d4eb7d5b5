/*
 * Backs a view listing the items of one session. The constructor wraps each of the session's items
 * in a SessionItemViewModel and adds a close action.
 */
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class ViewSessionItemViewModel : ViewModel
    {
        public ViewSessionItemViewModel(SessionViewModel session)
        {
            Session = session;

            LoadSessionItemsCollection();

            Actions.Add(new CloseCurrentViewAction(this));
        }

        public string ViewTitle { get; set; }

        public SessionViewModel Session { get; set; }

        public ObservableCollection<SessionItemViewModel> SessionItems { get; set; }

        private void LoadSessionItemsCollection()
        {
            // The collection is built once here, so items added to
            // Session.SessionData.SessionItems later are not picked up.
            SessionItems = new ObservableCollection<SessionItemViewModel>();

            foreach (var sessionItem in Session.SessionData.SessionItems)
            {
                SessionItems.Add(new SessionItemViewModel(sessionItem));
            }

            NotifyChanged();
        }
    }
}
