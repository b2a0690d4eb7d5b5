/*
 * Fetches the data for printing one check and exposes it as a single-row list for a report. Either
 * constructor runs LoadData at once, so building the model performs the service call. The
 * parameterless constructor, and the other one when no CheckId parameter is given, request
 * Guid.Empty. On failure the error is shown and the list is left empty.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Core.Utilities;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Service.Contracts.BackOffice;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
	public class PrintCheckReportModel : ViewModel
	{
		private Guid _checkId = Guid.Empty;
		private List<PrintCheckDataViewModel> _printCheckDataSource = new List<PrintCheckDataViewModel>();

		public PrintCheckReportModel()
		{
			LoadData();
		}

		public PrintCheckReportModel(IEnumerable<ReportParameterViewModel> parameters)
		{
			// The parameter name is lowered, so CheckId matches in any letter case.
			var param = parameters.FirstOrDefault(t => t.ParameterName.ToLower() == "checkid");
			if (param != null)
				_checkId = param.GuidValue;

			LoadData();
		}

		public List<PrintCheckDataViewModel> PrintCheckDataSource
		{
			get { return _printCheckDataSource; }
			set { _printCheckDataSource = value; }
		}

		/// <summary>
		/// Returns the same list instance the property holds, not a copy.
		/// </summary>
		public List<PrintCheckDataViewModel> GetPrintCheckData()
		{
			return PrintCheckDataSource;
		}

		private static PrintCheckReportResponse PrintCheckReport(PrintCheckReportRequest request)
		{
			// A null or wrongly typed result is replaced by the helper's placeholder response,
			// whose Success and FailureInformation LoadData reads.
			var response =
				new ServiceHelper().Call<IBackOfficeService>(service => service.PrintCheckReport(request)) as PrintCheckReportResponse;
			if (response == null)
				response = ServiceHelper.PopulateNullResponse<PrintCheckReportResponse>();

			return response;
		}

		private void LoadData()
		{
			PrintCheckDataSource.Clear();

			// The request carries the check id read from the parameters.
			var response = PrintCheckReport(new PrintCheckReportRequest { Parameters = { new ReportParameterInformation { ParameterName = "CheckId", GuidValue = _checkId } } });

			if (!response.Success)
			{
				MessageBoxHelper.ShowError(response.FailureInformation);
				PrintCheckDataSource = new List<PrintCheckDataViewModel>();
				return;
			}
			// The whole ReportItems value is mapped onto one row, so after a successful load the
			// list holds exactly one entry.
			var row = new PrintCheckDataViewModel();
			Mapper.Map(response.ReportItems, row);
			PrintCheckDataSource.Add(row);
		}

		public class PrintCheckDataViewModel
		{
			/// <summary>
			/// Defaults both dates to the moment the row is created, numbers to zero and strings to
			/// empty, before mapping fills it.
			/// </summary>
			public PrintCheckDataViewModel()
			{
				Address1 = string.Empty;
				Address2 = string.Empty;
				CheckAmount = 0.0m;
				CheckDate = DateTime.Now;
				CheckNumber = 0;
				City = string.Empty;
				PayToCompany = string.Empty;
				Memo = string.Empty;
				CheckingAccount = string.Empty;
				PaidDate = DateTime.Now;
				PayToTheOrderOf = string.Empty;
				State = string.Empty;
				TicketNumber = 0;
				Zip = string.Empty;
				TicketItemAmountPaid = 0.0m;
				ApCheckId = Guid.Empty;
			}

			public string Address1 { get; set; }

			public string Address2 { get; set; }

			public Guid ApCheckId { get; set; }

			public decimal CheckAmount { get; set; }

			public DateTime CheckDate { get; set; }

			public string CheckingAccount { get; set; }

			public int CheckNumber { get; set; }

			public string City { get; set; }

			public string Memo { get; set; }

			public DateTime PaidDate { get; set; }

			public string PayToCompany { get; set; }

			public string PayToTheOrderOf { get; set; }

			public string State { get; set; }

			public decimal TicketItemAmountPaid { get; set; }

			public long TicketNumber { get; set; }

			public string Zip { get; set; }
		}
	}
}
