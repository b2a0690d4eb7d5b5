/*
 * Holds a report's parameter list and announces replacements of it.
 */
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report.Models
{
    public class ViewReportParameterModel : ViewModelLite
    {
        ObservableCollection<ReportParameterViewModel> _parameters;
        public ObservableCollection<ReportParameterViewModel> Parameters
        {
            get { return _parameters; }
            // Only assigning a new collection raises the notification and sends the
            // ReportParameter alert; adding to or removing from the current list does neither.
            set { _parameters = value; NotifyChanged("Parameters"); SendAlert(AlertType.ReportParameter); }
        }
    }
}
