/*
 * Holds the available report template tiles and the subset the user has picked. ToggledTile is the
 * single entry point for changing that subset.
 */
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Email.Models;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report.Models
{
    public class ReportTemplateLookupModel : ViewModelLite
    {
        private ObservableCollection<ReportTemplateTile> _reportTemplateTileList;
        private ObservableCollection<ReportTemplateTile> _selectedReportTemplateTileList;

        public ReportTemplateLookupModel()
        {
            ReportTemplateTileList = new ObservableCollection<ReportTemplateTile>();
            SelectedReportTemplateTileList = new ObservableCollection<ReportTemplateTile>();
        }

        public ObservableCollection<ReportTemplateTile> ReportTemplateTileList
        {
            get { return _reportTemplateTileList; }
            set { _reportTemplateTileList = value; NotifyChanged("ReportTemplateTileList"); }
        }
        public ObservableCollection<ReportTemplateTile> SelectedReportTemplateTileList
        {
            get { return _selectedReportTemplateTileList; }
            set { _selectedReportTemplateTileList = value; NotifyChanged("SelectedReportTemplateTileList"); }
        }

        // The tile picked in the view's list: picking a tile selects it, picking a selected tile drops it.
        public ReportTemplateTile ToggledTile
        {
            // Always reads as null, so a binding never holds on to a tile, and picking the same
            // tile again arrives as a new value.
            get { return null; }
            set
            {
                if (value == null) return;
                // Remove returns false when the tile is not in the list, and the tile is then
                // added. When it is already there, removing it is the whole change.
                if (!SelectedReportTemplateTileList.Remove(value)) SelectedReportTemplateTileList.Add(value);
                NotifyChanged("ToggledTile");
            }
        }
    }
}
