/*
 * Lists five wizard pages in declared order, Information at zero.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
    public enum WizardPageType
    {
       Information,
       Items,
       PackList,
       Summary,
       Print
    }
}
