/*
 * Wraps a BatchReportEmailModel and exposes tile collections built from its lists, plus a
 * quick-date selection. Assigning the model subscribes OnModelAlert to its Alert event. When the
 * model reports that a list changed, OnModelAlert raises change notifications for the matching
 * tile property, so bindings read it again. Choosing a quick date raises its own notification and
 * then sends a SelectionChanged alert.
 */
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Email.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Report.Models;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EditBatchReportEmailModel : FenlaRa.Client.BackOffice.Wpf.Classes.ViewModelLite
    {
        private BatchReportEmailModel _batchReportEmailModel;
        private ObservableCollection<QuickDate> _quickDates;
        private QuickDate _selectedQuickDate;

        /// <summary>
        /// The model is assigned through the property so the alert handler is attached from the
        /// start. The tile getters dereference BatchReportEmailModel, so it must not be null when
        /// they are read.
        /// </summary>
        public EditBatchReportEmailModel() {BatchReportEmailModel = new BatchReportEmailModel();}

        public BatchReportEmailModel BatchReportEmailModel
        {
            get { return _batchReportEmailModel; }
            set
            {
                // A null value is stored without subscribing anything.
                if (value != null) 
                    value.Alert += OnModelAlert;

                _batchReportEmailModel = value;
                NotifyChanged("BatchReportEmailModel");
            }
        }

        public ObservableCollection<EmailListTile> EmailListTileCollection
        {
            get
            {
                // The conversion runs again on every read, so each notification leads to a fresh
                // conversion of the model's current list.
                return BatchReportEmailModel.EmailListModelList.ConvertToObservableType<EmailListModel, EmailListTile>();
            }
        }

        public ObservableCollection<QuickDate> QuickDates
        {
            get { return _quickDates; }
            set
            {
                _quickDates = value;
                NotifyChanged("QuickDates");
            }
        }

        public ObservableCollection<ReportTemplateTile> ReportTemplateTileCollection
        {
            get 
            { 
                return BatchReportEmailModel.ReportTemplateList.ConvertToObservableType<ReportTemplateModel, ReportTemplateTile>(); 
            }
        }

        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                NotifyChanged("SelectedQuickDate");
               // The alert is sent after the field is set, so alert handlers that read
               // SelectedQuickDate see the new value.
               SendAlert(AlertType.SelectionChanged);
            }
        }

        private void OnModelAlert(object sender, FenlaRa.Client.BackOffice.Wpf.Classes.AlertEventArgs e)
        {
            // Alert types other than these two are ignored.
            switch (e.AlertType)
            {
                case AlertType.ReportTemplateCollectionChanged:
                    NotifyChanged("ReportTemplateTileCollection");
                    break;
                case AlertType.EmailListCollectionChanged:
                    NotifyChanged("EmailListTileCollection");
                    break;
            }
        }
    }
}
