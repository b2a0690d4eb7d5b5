/*
 * Email list model that also returns its Name through a read-only Text1 property.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Email.Models;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EmailListTile : EmailListModel
    {

        public string Text1
        {
            get
            {
                return Name;
            }
        }

    }
}
