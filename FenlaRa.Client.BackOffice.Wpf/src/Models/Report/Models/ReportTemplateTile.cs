/*
 * Exposes the inherited template Name again under the read-only property Text1.
 */
using FenlaRa.Client.BackOffice.Wpf.Models.Email.Models;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report.Models
{
    public class ReportTemplateTile : ReportTemplateModel
    {
        public string Text1
        {
            get { return Name; }
        }


    }
}
