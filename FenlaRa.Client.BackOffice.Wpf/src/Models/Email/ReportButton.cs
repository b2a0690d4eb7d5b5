/*
 * A report quick-information record that also exposes its Name as Text1.
 */
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class ReportButton : ReportQuickInformation
    {
        public string Text1 { get { return Name; } }
    }
}
