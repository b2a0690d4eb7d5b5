/*
 * Holds the state behind a batch report email list: a bindable collection of tiles and the
 * selected tile. Each raises a change notification through NotifyChanged when its property is
 * reassigned. BatchReportEmailTile adds three read-only display texts on top of the inherited
 * email information.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice.Information;
using System.Collections.ObjectModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class BatchReportEmailListModel : ViewModelLite
    {
        private ObservableCollection<BatchReportEmailTile> _batchReportEmailList;
        private BatchReportEmailTile _selectedBatchReportInformation;

        public ObservableCollection<BatchReportEmailTile> BatchReportEmailInformationList
        {
            get { return _batchReportEmailList; }
            set
            {
                _batchReportEmailList = value;
                NotifyChanged(() => BatchReportEmailInformationList);
            }
        }

        public BatchReportEmailTile SelectedBatchReportInformation
        {
            get { return _selectedBatchReportInformation; }
            set
            {
                _selectedBatchReportInformation = value;
                NotifyChanged(() => SelectedBatchReportInformation);
            }
        }

        public BatchReportEmailListModel()
        {
            BatchReportEmailInformationList = new ObservableCollection<BatchReportEmailTile>();
            // Starts as an empty tile rather than null, so the view model's null checks on the
            // selection pass until a loaded list leaves nothing selected.
            SelectedBatchReportInformation = new BatchReportEmailTile();
        }


    }

    public class BatchReportEmailTile : BatchReportEmailInformation
    {
        public string Text1 => Name;

        public string Text2 => Subject;

        /// <summary>
        /// ToShortDateString uses the current culture, so this text follows the machine's regional
        /// date format.
        /// </summary>
        public string Text3 => DateCreated.ToShortDateString();
    }
}
