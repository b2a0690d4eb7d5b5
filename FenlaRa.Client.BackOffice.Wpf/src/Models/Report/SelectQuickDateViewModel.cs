/*
 * Offers quick date choices for a date range: it builds a list of QuickDate entries on
 * construction, holds the chosen StartDate and EndDate, and closes the view on Done. Selection is
 * tracked by moving the IsSelected flag from the old entry to the new one.
 */
using System;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class SelectQuickDateViewModel : ViewModel
    {
        private DateTime _startDate;
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; NotifyChanged("StartDate"); }
        }
        private DateTime _endDate;
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; NotifyChanged("EndDate"); }
        }


        /// <summary>
        /// This auto-property raises no change notice; only LoadQuickDates assigns it.
        /// </summary>
        public ObservableCollection<QuickDate> QuickDates { get; set; }
        private QuickDate _selectedQuickDate;
        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            // The new value is marked selected before notifying;
            // the earlier selection is unmarked.
            set { if (_selectedQuickDate != null) _selectedQuickDate.IsSelected = false; _selectedQuickDate = value; if (_selectedQuickDate != null) _selectedQuickDate.IsSelected = true; NotifyChanged("SelectedQuickDate"); }

        }

        public SelectQuickDateViewModel()
        {
            LoadQuickDates();
            // Done only closes the view and leaves StartDate and EndDate as they are.
            Actions.Add(new ViewAction("Done", false, delegate { Close(); }, brushResourceKey: "CODE.Framework-Icon-ClosePane"));
        }
        public void LoadQuickDates()
        {
            // The list comes from the default list of a Custom-type QuickDate, and this model is
            // passed to both the constructor and GetDefaultList.
            QuickDates =
                new QuickDate(QuickDateType.Custom, this).GetDefaultList(this).ConvertToObservableType();
        
            NotifyChanged("LoadQuickDates");
        }
        private void Close()
        {
            Controller.CloseViewForModel(this);
        }
    }
}
