// Stand-in for Telerik's WPF ReportViewer (a report viewer control not served by any registry): a plain control with no rendered report to show.
using System.Windows.Controls;

namespace Telerik.ReportViewer.Wpf
{
    public class ReportViewer : Control
    {
        public void RefreshReport()
        {
        }
    }
}
