/*
 * Empty model class with only a parameterless constructor and no members.
 */
using System.Windows.Controls;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email.Models
{
    public class EmailListLookupModel
    {
        public EmailListLookupModel()
        {
        }
    }
}
