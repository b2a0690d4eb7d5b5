using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Xml;
using Microsoft.Win32;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Core.Utilities.Extensions;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Controls;
using CODE.Framework.Wpf.Mvvm;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Telerik.ReportViewer.Wpf;
using Telerik.Reporting.XmlSerialization;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Client.Helpers;
using Excel = Microsoft.Office.Interop.Excel;


namespace FenlaRa.Client.BackOffice.Wpf.Models.Buy
{
	using Report = Telerik.Reporting.Report;

	public partial class ReprintTicketSetupViewModel : ViewModel
	{

		/// <summary>
		/// This is the business information for the Instant Ticket and Regular Ticket
		/// </summary>
		private Report _ticketReport;

		//This is the detail information for the Instant Ticket and Regular Ticket
		private Report _ticketReportDetail;
		private int _numberOfCopies;
		private string _selectedPrinter;
		private string _legalMessage;
		private string _customerMessage;
		private Guid _ticketId;

		/// <summary>
		/// Constructor
		/// </summary>
		public ReprintTicketSetupViewModel(Guid ticketId)
		{
			// Order matters: the report sources are created here before anything can set
			// TicketReport or TicketReportDetail, whose setters dereference them.
			InitializeComponents(ticketId);
			LoadPrinters();
			LoadActions();
		}


		#region Additional properties

		/// <summary>
		/// Gets or sets the print ticket action.
		/// </summary>
		/// <value>The print ticket action.</value>
		public ViewAction PrintTicketAction { get; set; }

		/// <summary>
		/// Gets or sets the report can execute.
		/// </summary>
		/// <value>The report can execute.</value>
		public ViewAction ReportCanExecute { get; set; }
		#endregion

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		/// <value>The id.</value>
		public Guid Id { get; set; }


		/// <summary>
		/// the report path of the main business portion of the ticket. This is for regular tickets and Instant tickets
		/// </summary>
		/// <value>The ticket report path.</value>
		private string _ticketFilePath = "Reports\\TicketReprint.trdx";

		public string TicketFilePath
		{
			get { return _ticketFilePath; }
			set { _ticketFilePath = value; }
		}

		/// <summary>
		/// the datasource of the ticket file path
		/// </summary>
		/// <value>The ticket data source.</value>
		private ObjectDataSource _ticketDataSource = new ObjectDataSource();

		public ObjectDataSource TicketDataSource
		{
			get { return _ticketDataSource; }
			set { _ticketDataSource = value; }
		}

		/// <summary>
		/// used to hold the actual report source. This is assigned to the report source in the xaml file
		/// </summary>
		/// <value>The ticket instance report source.</value>
		public InstanceReportSource TicketInstanceReportSource { get; private set; }


		///parameters for the report
		private List<ReportParameter> _selectedReportParameters = new List<ReportParameter>();

		public List<ReportParameter> SelectedReportParameters
		{
			get { return _selectedReportParameters; }
			set { _selectedReportParameters = value; }
		}

		/// <summary>
		/// file path of the ticket detail
		/// </summary>
		/// <value>The ticket file path.</value>
		private string _ticketFilePathDetail = "Reports\\TicketReprintDetail.trdx";

		public string TicketFilePathDetail
		{
			get { return _ticketFilePathDetail; }
			set { _ticketFilePathDetail = value; }
		}

		/// <summary>
		/// Gets or sets the ticket detail data source.
		/// used when the buy is all or partial ticket. if its just cash, no data is passed. 
		/// </summary>
		/// <value>The ticket detail data source.</value>
		private ObjectDataSource _ticketDetailDataSource = new ObjectDataSource();

		public ObjectDataSource TicketDetailDataSource
		{
			get { return _ticketDetailDataSource; }
			set { _ticketDetailDataSource = value; }
		}

		/// <summary>
		/// Gets or sets the ticket detail instance report source.
		/// </summary>
		/// <value>The ticket detail instance report source.</value>
		public InstanceReportSource TicketDetailInstanceReportSource { get; private set; }


		///this if to get a handle to the report viwer, so its not redrawn everytime its changed
		public static ReportViewer CurrentReportViewer { get; set; }

		//business main ticket information. all tickets have this.(regular or instant ticket)
		public Report TicketReport
		{
			get { return _ticketReport; }
			set
			{
				_ticketReport = value;

				// TicketInstanceReportSource must already exist, since the setter writes through
				// to it; InitializeComponents creates it before any report is assigned.
				TicketInstanceReportSource.ReportDocument = value;
				NotifyChanged("TicketInstanceReportSource");
			}
		}


		public Report TicketReportDetail
		{
			get { return _ticketReportDetail; }
			set
			{
				_ticketReportDetail = value;
				TicketDetailInstanceReportSource.ReportDocument = value;
				NotifyChanged("TicketDetailInstanceReportSource");
			}
		}

		public int NumberOfCopies
		{
			get { return _numberOfCopies; }
			set
			{
				_numberOfCopies = value;
				NotifyChanged("NumberOfCopies");
			}
		}

		///what printers does the user have
		private List<string> _printerList = new List<string>();

		public List<string> PrinterList
		{
			get { return _printerList; }
			set
			{
				_printerList = value;
				NotifyChanged("PrinterList");
			}
		}

		///what printer did the user select
		public string SelectedPrinter
		{
			get { return _selectedPrinter; }
			set
			{
				_selectedPrinter = value;
				NotifyChanged("SelectedPrinter");
			}
		}


		public string LegalMessage
		{
			get { return _legalMessage; }
			set
			{
				_legalMessage = value;
				NotifyChanged("LegalMessage");
			}
		}

		public string CustomerMessage
		{
			get { return _customerMessage; }
			set
			{
				_customerMessage = value;
				NotifyChanged("CustomerMessage");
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


		#region Private Methods

		private void InitializeComponents(Guid ticketId)
		{
			TicketId = ticketId;
			TicketInstanceReportSource = new InstanceReportSource();
			TicketDetailInstanceReportSource = new InstanceReportSource();
		}


		private void LoadActions()
		{
			// Not added to Actions, so this action only runs where the view binds to it, passing
			// the viewer as the event sender.
			ReportCanExecute = new ViewAction("Print Ticket", false, (a, o) => CanTheReportExecute(o));

			// Also not added to Actions; the view must bind to it directly.
			PrintTicketAction = new ViewAction("Print Ticket", false, (a, o) => PrintTicket(),
					brushResourceKey: "CODE.Framework-Icon-Page");

			Actions.Add(new ViewAction("Excel", false, (a, o) => SaveReportAsExcelFile(),
					brushResourceKey: "CODE.Framework-Icon-ShowResults"));

			Actions.Add(new ViewAction("Preview Ticket", false, (a, o) => PreviewTicket(),
					brushResourceKey: "CODE.Framework-Icon-PreviewLink"));

			Actions.Add(new CloseCurrentViewAction(this, "Close", true));
		}


		private void CanTheReportExecute(object o)
		{
			var args = o as EventCommandParameters;
			if (args != null)
				CurrentReportViewer = args.Sender as ReportViewer;
			// The viewer is captured from the event sender the first time the action fires and
			// kept in a static, so every instance of this view model refreshes the same viewer.
			if ((CurrentReportViewer != null) && (TicketDataSource != null))
				CurrentReportViewer.RefreshReport();
		}

		///save as an Excel File with the reporting grid
		private void SaveReportAsExcelFile()
		{
			var saveFile = LoadSaveFileDialogForReport("xls");
			LoadReportFromDisk();
			// The dialog's result is not checked; a cancelled dialog leaves FileName empty, and
			// this test is what skips the save. The report is still loaded from disk either way.
			if (!String.IsNullOrEmpty(saveFile.FileName))
			{
				SaveExcelReport(saveFile.FileName);
				Controller.Notification("Report was saved at \n" + saveFile.FileName, "", "", "");
			}
		}


		private void SaveExcelReport(string fileName)
		{
			var reportProcessor = new ReportProcessor();
			// Reassigned before rendering so the export uses whatever TicketReport currently
			// holds.
			TicketInstanceReportSource.ReportDocument = TicketReport;
			// Rendered as "XLS" bytes whatever extension the user picks; the filter also offers
			// .csv, which would then hold XLS content.
			var renderingResult = reportProcessor.RenderReport("XLS", TicketInstanceReportSource, null);
			// FileMode.Create overwrites an existing file of the same name without asking.
			using (var fs = new FileStream(fileName, FileMode.Create))
			{
				fs.Write(renderingResult.DocumentBytes, 0, renderingResult.DocumentBytes.Length);
			}
			// Saving closes the view, so the notification that follows is raised after the view is
			// gone.
			Controller.CloseViewForModel(this);
		}


		private static SaveFileDialog LoadSaveFileDialogForReport(string extension)
		{
			var saveFile = new SaveFileDialog
			{
				Title = "Save a Report",
				InitialDirectory = @"C:\Temp",
				Filter = "Excel Worksheets|*.xls;*.csv",
				DefaultExt = extension
			};
			saveFile.ShowDialog();
			return saveFile;
		}


		/// <summary>
		/// Loads both report definitions from their files and binds them to the ticket: the header
		/// feeds the main report and the line items feed the detail sub report.
		/// </summary>
		private void LoadReportFromDisk()
		{
			try
			{
				var readerSettings = new XmlReaderSettings { IgnoreWhitespace = true };
				using (var xmlReader = XmlReader.Create(TicketFilePath, readerSettings))
					TicketReport = (Report)new ReportXmlSerializer().Deserialize(xmlReader);
				using (var xmlReader = XmlReader.Create(TicketFilePathDetail, readerSettings))
					TicketReportDetail = (Report)new ReportXmlSerializer().Deserialize(xmlReader);

				TicketDataSource.DataSource = new TicketReprintReportModel(TicketId);
				TicketDataSource.DataMember = "GetTicketHeaderData";
				TicketReport.DataSource = TicketDataSource;

				TicketDetailDataSource.DataSource = TicketDataSource.DataSource;
				TicketDetailDataSource.DataMember = "GetTicketLineItemData";
				TicketReportDetail.DataSource = TicketDetailDataSource;

				((SubReport)TicketReport.Items.Find("subReport1", true)[0]).ReportSource = TicketReportDetail;
			}
			catch (Exception)
			{
				if (string.IsNullOrEmpty(TicketFilePath) || string.IsNullOrEmpty(TicketFilePathDetail))
					MessageBoxHelper.Show("Cannot Initialize Report File Path for printing. \n Check your configuration settings");
			}
		}

		private void LoadPrinters()
		{
			// Printer names are read once at construction; printers added later will not appear
			// until the view is reopened.
			foreach (var printer in PrinterSettings.InstalledPrinters)
				PrinterList.Add(printer.ToString());
		}

		public void PreviewTicket()
		{
			LoadReportFromDisk();
			// Throws if no viewer has been captured yet, because CurrentReportViewer is only set
			// by CanTheReportExecute.
			CurrentReportViewer.RefreshReport();
		}


		/// <summary>
		/// used when all the information on the class has been loaded. Prints to the default printer
		/// without closing the view or showing a notification
		/// </summary>
		public void PrintTicketAfterClosing()
		{
			try
			{

				LoadReportFromDisk();
				// A new PrinterSettings targets the system default printer with its default copy
				// count, so the selected printer and NumberOfCopies are ignored on this path.
				var printerSettings = new PrinterSettings();
				// StandardPrintController prints without the progress dialog a preview controller
				// would show.
				var printController = new StandardPrintController();
				var reportProcessor = new ReportProcessor();
				reportProcessor.PrintController = printController;
				var instanceReportSource = new InstanceReportSource { ReportDocument = TicketReport };
				// Failures surface only as a generic retry message; the exception detail is
				// discarded.
				reportProcessor.PrintReport(instanceReportSource, printerSettings);
			}
			catch (Exception)
			{
				MessageBoxHelper.Show("Unable to print. Please retry");
			}
		}


        public void PrintTicket()
        {
            try
            {
                LoadReportFromDisk();
                var printerSettings = new PrinterSettings();
                // Copies is a short, so the int is narrowed here; values above 32767 wrap instead
                // of failing. The count is passed as entered, with no lower bound checked.
                printerSettings.Copies = (short)NumberOfCopies;

                printerSettings.PrinterName = SelectedPrinter;
                var printController = new StandardPrintController();
                var reportProcessor = new ReportProcessor();

				reportProcessor.PrintController = printController;
                var instanceReportSource = new InstanceReportSource { ReportDocument = TicketReport };
                reportProcessor.PrintReport(instanceReportSource, printerSettings);

				
                // Reports the copy count as pages, and is reached only if PrintReport did not
                // throw.
                Controller.Notification(NumberOfCopies + " pages sent to \n"+ SelectedPrinter, "", "", "");
                // The view closes only after a successful print, so after a failure the user can
                // retry with the same settings.
                Controller.CloseViewForModel(this);
            }
			catch (Exception)
			{
				MessageBoxHelper.Show("Unable to print. Please retry");
			}
        }
		#endregion

	}
}
