/*
 * Exposes read-only text properties for binding, each fetched by Helper.GetTextOptionsText with
 * its own TextBindingName key. Nothing is cached, so every read of a property repeats the lookup
 * and picks up whatever text the helper returns at that moment.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EditBatchReportEmailLabels
    {
        public string Body
        {
            // The key here is EmailBody rather than one named Body, so the property name and its
            // key differ.
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.EmailBody); }
        }

        public string EditBatchReportEmail
        {
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.EditBatchReportEmail); }
        }

        public string EmailLists
        {
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.EmailLists); }
        }

        public string Information
        {
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Information); }
        }

        public string Name
        {
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Name); }
        }

        public string QuickDates
        {
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.QuickDates); }
        }

        public string ReportTemplates
        {
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.ReportTemplates); }
        }

        public string Subject
        {
            get { return Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Subject); }
        }
    }
}
