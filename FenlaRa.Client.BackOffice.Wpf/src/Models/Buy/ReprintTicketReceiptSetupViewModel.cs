/*
 * Prints a ticket receipt from Telerik report definitions stored as XML on disk.
 * PrintTicketReceipt picks the header and detail file paths from configuration settings according
 * to the receipt width. LoadReportFromDisk then deserializes both reports and wires them to one
 * TicketReceiptReportModel built for TicketId. The detail report is plugged into the header's
 * "subReport1", and the finished header report is sent to the printer. The InstanceReportSource
 * objects must exist before TicketReport or TicketReportDetail is assigned, because the setters
 * write into them; InitializeComponents creates them in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using CODE.Framework.Core.Configuration;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using Telerik.Reporting;
using Telerik.Reporting.XmlSerialization;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
	public class ReprintTicketReceiptSetupViewModel : ViewModel
	{
        private string _ticketFilePath = string.Empty;
        private Telerik.Reporting.Report _ticketReport = null;
        private ObjectDataSource _ticketDataSource = new ObjectDataSource();
        private Guid _ticketId;
		private TicketReceiptFormat trf;
        private List<ReportParameter> _selectedReportParameters = new List<ReportParameter>();

        private string _ticketFilePathDetail = string.Empty;
        private Telerik.Reporting.Report _ticketReportDetail = null;
        private ObjectDataSource _ticketDetailDataSource = new ObjectDataSource();

        public ReprintTicketReceiptSetupViewModel(Guid ticketId)
        {
            InitializeComponents(ticketId);
            LoadActions();
        }

        public ViewAction PrintTicketReceiptAction { get; set; }

        public Guid Id { get; set; }

        public string TicketFilePath
        {
            get { return _ticketFilePath; }
            set { _ticketFilePath = value; }
        }

        public ObjectDataSource TicketDataSource
        {
            get { return _ticketDataSource; }
            set { _ticketDataSource = value; }
        }

        public InstanceReportSource TicketInstanceReportSource { get; private set; }
        
        public List<ReportParameter> SelectedReportParameters
        {
            get { return _selectedReportParameters; }
            set { _selectedReportParameters = value; }
        }

        public string TicketFilePathDetail
        {
            get { return _ticketFilePathDetail; }
            set { _ticketFilePathDetail = value; }
        }

        public ObjectDataSource TicketDetailDataSource
        {
            get { return _ticketDetailDataSource; }
            set { _ticketDetailDataSource = value; }
        }

        public InstanceReportSource TicketDetailInstanceReportSource
        {
            get;
            private set;
        }

        /// <summary>
        /// Also pushes the report into TicketInstanceReportSource and raises the change for that
        /// source rather than for TicketReport.
        /// </summary>
        public Telerik.Reporting.Report TicketReport
        {
            get { return _ticketReport; }
            set
            {
                _ticketReport = value;
                TicketInstanceReportSource.ReportDocument = value;
                NotifyChanged("TicketInstanceReportSource");
            }
        }

        /// <summary>
        /// Pushes the detail report into TicketDetailInstanceReportSource and raises the change for
        /// that source.
        /// </summary>
        public Telerik.Reporting.Report TicketReportDetail
        {
            get { return _ticketReportDetail; }
            set
            {
                _ticketReportDetail = value;
                TicketDetailInstanceReportSource.ReportDocument = value;
                NotifyChanged("TicketDetailInstanceReportSource");
            }
        }

        public Guid TicketId
        {
            get { return _ticketId; }
            set
            {
                _ticketId = value;
                NotifyChanged("TicketId");
            }
        }

        /// <summary>
        /// Creates both report sources here, before any report is loaded, so the report setters
        /// have a target.
        /// </summary>
        private void InitializeComponents(Guid ticketId)
        {
            TicketId = ticketId;
            TicketInstanceReportSource = new InstanceReportSource();
            TicketDetailInstanceReportSource = new InstanceReportSource();
        }

        private void LoadActions()
        {
            PrintTicketReceiptAction = new ViewAction("Print Ticket", false, (a, o) => PrintTicketReceipt());
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        /// <summary>
        /// Paths and reports are loaded only for the two listed widths; for any other value the
        /// print uses whatever TicketReport already holds. StandardPrintController prints without a
        /// progress dialog, and a new PrinterSettings targets the default printer. Any exception
        /// ends in a retry message.
        /// </summary>
        public void PrintTicketReceipt()
        {
            try
            {
                switch (trf)
                {
                    case TicketReceiptFormat.FourInchWide:
                        TicketFilePath = ConfigurationSettings.Settings["TicketReceiptFourInch"];
                        TicketFilePathDetail = ConfigurationSettings.Settings["TicketReceiptFourInchDetail"];
                        LoadReportFromDisk();
                        break;
                    case TicketReceiptFormat.TwoInchWide:
                        TicketFilePath = ConfigurationSettings.Settings["TicketReceiptTwoInch"];
                        TicketFilePathDetail = ConfigurationSettings.Settings["TicketReceiptTwoInchDetail"];
                        LoadReportFromDisk();
                        break;
                }

                var printerSettings = new System.Drawing.Printing.PrinterSettings();
                var guiPrintController = new System.Drawing.Printing.StandardPrintController();
                var reportProcessor = new Telerik.Reporting.Processing.ReportProcessor();
                reportProcessor.PrintController = guiPrintController;
                var instanceReportSource = new Telerik.Reporting.InstanceReportSource();
                instanceReportSource.ReportDocument = TicketReport;
                reportProcessor.PrintReport(instanceReportSource, printerSettings);
            }
            catch (Exception)
            {
                MessageBoxHelper.Show(
                    "Unable to print. Please retry");
            }
        }

        /// <summary>
        /// The header and detail data sources share one model instance, and each DataMember names
        /// the method it reads. Finding "subReport1" by index throws if the header report has none,
        /// which the catch below absorbs. Every item named "table1" that is a Table is bound to the
        /// header data source.
        /// </summary>
        public void LoadReportFromDisk()
        {
            try
            {
                var readerSettings = new XmlReaderSettings { IgnoreWhitespace = true };

                using (var xmlReader = XmlReader.Create(TicketFilePath, readerSettings))
                {
                    var xmlSerializer = new ReportXmlSerializer();
                    TicketReport = (Telerik.Reporting.Report)xmlSerializer.Deserialize(xmlReader);
                }

                using (var xmlReaderPO = XmlReader.Create(TicketFilePathDetail, readerSettings))
                {
                    var xmlSerializer = new ReportXmlSerializer();
                    TicketReportDetail = (Telerik.Reporting.Report)xmlSerializer.Deserialize(xmlReaderPO);
                }

                TicketDataSource.DataSource = Activator.CreateInstance(typeof(TicketReceiptReportModel), TicketId);
                TicketDataSource.DataMember = "GetTicketHeaderData";
                TicketReport.DataSource = TicketDataSource;

                TicketDetailDataSource.DataSource = TicketDataSource.DataSource;
                TicketDetailDataSource.DataMember = "GetTicketLineItemData";
                TicketReportDetail.DataSource = TicketDetailDataSource;

                ((SubReport)TicketReport.Items.Find("subReport1", true)[0]).ReportSource = TicketReportDetail;

                var tables = TicketReport.Items.Find("table1", true);
                if (tables != null)
                {
                    foreach (ReportItemBase reportItemBase in tables)
                    {
                        var table = reportItemBase as Telerik.Reporting.Table;
                        if (table != null)
                        {
                            table.DataSource = TicketDataSource;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // A message is shown only when a file path is empty; other failures leave the
                // reports as they were, with no message.
                if (string.IsNullOrEmpty(TicketFilePath) || string.IsNullOrEmpty(TicketFilePathDetail))
                {
                    MessageBoxHelper.Show("Cannot Initialize Report File Path for printing. \n Check your configuration settings");
                }
            }
        }
    }
}
