/*
 * Builds Telerik report parameters from response values and parameter models, reads Jpegger
 * thumbnail data from an exported CSV to load a ticket image, and sizes receipt-style pages from
 * the report definition text. AddCustomReportParameters adds to Report.ReportParameters, while
 * SetupParameters splits ReportParameters into _filterList and PassThroughParameters.
 * LoadImageFromJpegger calls GetJpeggerImageDataByTicket, and both first check
 * Jpegger.JpeggerExportSignature. The three height methods parse ReportDefinition the same way,
 * estimate a height from the rows, and set PaperSize to 4 inches wide by that height.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using static FenlaRa.Client.BackOffice.Wpf.Models.Report.CashierWideReceiptReportModel;
using static FenlaRa.Client.BackOffice.Wpf.Models.Report.ScaleTicketReportModel;
using FenlaRa.Service.Contracts.BackOffice;
using Telerik.Reporting;
using Telerik.Reporting.Processing;
using Application = System.Windows.Application;
using Unit = Telerik.Reporting.Drawing.Unit;

namespace FenlaRa.Client.BackOffice.Wpf.Classes
{
	public partial class ReportGenerator
	{
	#region Public Methods
	/// <summary>
	/// Add Custom Parameter to Report
	/// </summary>
	/// <param name="responseParameters"></param>
	private void AddCustomReportParameters(IEnumerable<KeyValuePair<string, object>> responseParameters)
	{
		// Each pair becomes a hidden parameter that allows blank and null, but it is added only if
		// its value's runtime type matches a case below.
		foreach (var responseParameter in responseParameters)
		{
			bool hasType = false;
			var filterParam = new ReportParameter
			{
				Name = responseParameter.Key,
				Text = responseParameter.Key,
				Value = responseParameter.Value,
				Visible = false,
				AllowBlank = true,
				AllowNull = true
			};

			// The switch uses the short CLR type name. A null value yields null and matches no
			// case. Single and Double map to Float and Int32 maps to Integer, while types such as
			// Decimal or Int64 fall through and are dropped.
			switch (responseParameter.Value?.GetType().Name)
			{
				case "Boolean":
					filterParam.Type = ReportParameterType.Boolean;
					hasType = true;
					break;
				case "DateTime":
					filterParam.Type = ReportParameterType.DateTime;
					hasType = true;
					break;
				case "Float":
				case "Single":
				case "Double":
					filterParam.Type = ReportParameterType.Float;
					hasType = true;
					break;
				case "Integer":
				case "Int32":
					filterParam.Type = ReportParameterType.Integer;
					hasType = true;
					break;
				case "String":
					filterParam.Type = ReportParameterType.String;
					hasType = true;
					break;
			}

			// hasType keeps parameters with no chosen Type out of the report.
			if (hasType)
			{
				Report.ReportParameters.Add(filterParam);
			}
		}
	}
	
	/// <summary>
	/// Rebuilds both lists on every call, so earlier contents are discarded. Models flagged
	/// IsFilter become ReportParameterInformation entries with mapped options, and all others
	/// become auto-refreshing ReportParameter objects.
	/// </summary>
	private void SetupParameters()
	{
		try
		{
			_filterList = new List<ReportParameterInformation>();
			PassThroughParameters = new List<ReportParameter>();

			ReportParameters.ForEach(
				model =>
				{
					if (model.IsFilter)
					{
						var item = new ReportParameterInformation();
						// Mapper.Map copies the model's fields into item, and each available
						// option is then mapped on its own and appended to
						// item.ReportParameterOptions.
						Mapper.Map(model, item);
						foreach (var option in model.AvailableOptions)
						{
							var opt = new ReportParameterOptionInformation();
							Mapper.Map(option, opt);
							item.ReportParameterOptions.Add(opt);
						}

						_filterList.Add(item);
					}
					else
					{
						var reportParameter = new ReportParameter
						{
							Name = model.ParameterName,
							Text = model.Caption,
							AutoRefresh = true
						};

						// These three checks are independent, so a control type matching none of
						// them leaves Type and Value unset, yet the parameter is still added.
						if (model.ParameterType == ReportParameterControlTypes.BooleanBox)
						{
							reportParameter.Type = ReportParameterType.Boolean;
							reportParameter.Value = model.BoolValue;
						}
						
						if (model.ParameterType == ReportParameterControlTypes.DateBox || model.ParameterType == ReportParameterControlTypes.DateTimeBox)
						{
							reportParameter.Type = ReportParameterType.DateTime;
							reportParameter.Value = model.DateValue;
						}
						
						if (model.ParameterType == ReportParameterControlTypes.TextBox || model.ParameterType == ReportParameterControlTypes.DropDown)
						{
							reportParameter.Type = ReportParameterType.String;
							reportParameter.Value = model.TextValue;
						}

						PassThroughParameters.Add(reportParameter);
					}
				});
		}
		catch (Exception ex)
		{
			// Logging and the message box are marshalled to the UI thread. After a failure, both
			// lists keep whatever was built before the exception.
			Application.Current.Dispatcher.Invoke(() =>
			{
				LoggingMediator.Log(ex);
				MessageBoxHelper.Show("Error Setting up Report Paramaters");
			});
		} 
	}

	/// <summary>
	/// Returns the thumbnail for the newest export entry whose Event_Code contains eventCode, or
	/// null when nothing matches, the file is absent or the signature check fails.
	/// </summary>
	private System.Drawing.Image LoadImageFromJpegger(List<string> ticketNumbers, Guid yardId, String eventCode)
	{
		System.Drawing.Image result = null;

		if (Jpegger.JpeggerExportSignature(ticketNumbers, yardId))
		{
			try
			{
				var data = this.GetJpeggerImageDataByTicket(ticketNumbers, yardId);
				// Contains is a case-sensitive substring match. Any exception raised while
				// filtering is handled by the catch below.
				var filteredDateList = data.Where(d => d.Event_Code.Contains(eventCode));

				if (filteredDateList.Any())
				{
					// Picks the first entry carrying the greatest Sys_Date_Time among the matches.
					var filteredData = filteredDateList.FirstOrDefault(d => d.Sys_Date_Time == filteredDateList.Max(fd => fd.Sys_Date_Time));
					if (filteredData != null)
					{
						var path = YardOptions.JpeggerThumbnailImagesPath + "\\" + filteredData.Filename;
						if (System.IO.File.Exists(path))
						{
							result = Helper.GetImageFromFile(path);
						}
					}
				}
			}
			catch (Exception)
			{
				// On any exception the localized Error_Reading_File text is shown and null is
				// returned.
				MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Error_Reading_File).Text);
			}

			return result;
		}

		// When the signature check fails, the user is notified and no image is returned.
		Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Error_Reading_File).Text); 
		return null;
	}

	/// <summary>
	/// This method will return a list of the images that has the ticket numbers
	/// passed in
	/// </summary>
	/// <param name="ticketNumbers">The ticket numbers to get the images for</param>
	/// <returns>Collection of images</returns>
	private IEnumerable<JpeggerImageData> GetJpeggerImageDataByTicket(List<string> ticketNumbers, Guid yardId)
	{
		// Rows are not filtered by ticket here. ticketNumbers and yardId are used only for the
		// signature check, and every row of export.csv is returned.
		var result = new List<JpeggerImageData>();

		if (Jpegger.JpeggerExportSignature(ticketNumbers, yardId))
		{
			try
			{
				var file = YardOptions.JpeggerThumbnailImagesPath + "\\export.csv";

				// A missing export file returns null rather than an empty list.
				if (!System.IO.File.Exists(file))
				{
					return null;
				}

				using (var stream = new System.IO.StreamReader(file))
				{
					// first row is the header
					var parsedData = new List<string[]>();

					string line;

					var mappedColumns = new List<KeyValuePair<int, System.Reflection.PropertyInfo>>();
					while ((line = stream.ReadLine()) != null)
					{
						// Every comma separates a field, with no quote handling.
						var data = line.Split(new[] { ',' });
						parsedData.Add(data);
					}

					if (parsedData.Any())
					{
						var properties = typeof(JpeggerImageData).GetProperties();

						// Header cells are matched to JpeggerImageData properties by name,
						// ignoring case. For example, the header Filename,Event_Code,Extra maps
						// column 0 to Filename and column 1 to Event_Code, and column 2 is
						// ignored.
						for (var i = 0; i < parsedData[0].Length; i++)
						{
							var property =
								properties.FirstOrDefault(
									p => string.Compare(p.Name, parsedData[0][i], StringComparison.CurrentCultureIgnoreCase) == 0);
							if (property != null)
							{
								mappedColumns.Add(new KeyValuePair<int, System.Reflection.PropertyInfo>(i, property));
							}
						}

						for (var i = 1; i < parsedData.Count; i++)
						{
							var item = new JpeggerImageData();
							for (var j = 0; j < mappedColumns.Count; j++)
							{
								var prop = mappedColumns[j].Value;
								if (prop != null)
								{ 
									// Raw string fields are assigned as they are. If a row has
									// fewer fields than a mapped index, an exception is thrown,
									// parsing stops, and the rows added so far are still returned.
									prop.SetValue(item, parsedData[i][mappedColumns[j].Key], null);
								}
							}

							result.Add(item);
						}
					}
				}
			}
			catch (Exception)
            {
                MessageBoxHelper.Show(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Error_Reading_File).Text);
            }

			return result;
		}
		
		Controller.Notification(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Error_Reading_File).Text);

		return null;
	}
	
	public bool GetReceiptItemHeight(IEnumerable<CashierWideReceiptDataModel> cashierReceiptWideDataSource)
	{
		// False means PaperSize is left unchanged.
		if (ReportDefinition is null)
		{
			return false;
		}

		// Splitting on '<' yields one fragment per markup tag, and the first fragment naming each
		// section is used.
		var reportElementList = ReportDefinition.Split('<').ToList();
		var pageHeader = reportElementList.FirstOrDefault(l => l.Contains("PageHeaderSection"));
		var pageFooter = reportElementList.FirstOrDefault(l => l.Contains("ReportFooterSection"));
		var reportParameters = reportElementList.Where(l => l.Contains("ReportParameter")).ToList();

		if (pageHeader is null || pageFooter is null)
		{
			return false;
		}

		// Split() with no arguments splits on whitespace, so this takes the first token such as
		// Height="1.5in".
		var headerHeight = pageHeader.Split().FirstOrDefault(data => data.Contains("Height"));
		var footerHeight = pageFooter.Split().FirstOrDefault(data => data.Contains("Height"));
		// A parameter mentioning Freight raises the per-ticket allowance from 0.75 to 1 inch.
		var freether = reportParameters.Any(data => data.Contains("Freight"));
		// The regex collects word and dot characters that follow a quote, so Height="1.5in" gives
		// "1.5in".
		var headerData = System.Text.RegularExpressions.Regex.Matches(headerHeight, "(?<=\")[\\w\\.]+(?!=\")").Cast<System.Text.RegularExpressions.Match>().Aggregate(string.Empty, (current, item) => current + item);
		var footerData = System.Text.RegularExpressions.Regex.Matches(footerHeight, "(?<=\")[\\w\\.]+(?!=\")").Cast<System.Text.RegularExpressions.Match>().Aggregate(string.Empty, (current, item) => current + item);

		// Dropping the last two characters leaves the number, for example "1.5in" becomes "1.5".
		headerData = headerData.Remove(headerData.Length - 2, 2);
		footerData = footerData.Remove(footerData.Length - 2, 2);

		var multi = freether ? 1 : .75;

		var cashierReceiptWideData = cashierReceiptWideDataSource as CashierWideReceiptDataModel[] ?? cashierReceiptWideDataSource.ToArray();
		// Each row starts with 0.27 inch, and each nonzero deduct weight or deduct dollar amount
		// adds another 0.27.
		var totalSum = cashierReceiptWideData.Sum(paidItem => 0.27);

		foreach (var paidItem in cashierReceiptWideData)
		{
			if (paidItem.DeductWeight != 0M)
			{
				totalSum += 0.27;
			}

			if (paidItem.DeductDollarAmount != 0M)
			{
				totalSum += 0.27;
			}
		}

		// Example: 3 rows on 2 tickets, one deduct weight and no freight. totalSum is
		// 0.81+0.27=1.08, tickets add 2×(0.27+0.75)=2.04, and (2.04+1.08)×2=6.24. With a 1.5
		// header and a 0.5 footer the height is 8.24 inches.
		var sumofitem = (cashierReceiptWideData.Select(i => i.TicketNumber).Distinct().Count() * (0.27 + multi) + totalSum) * 2 + Convert.ToDouble(headerData) + Convert.ToDouble(footerData);

		this.PaperSize = new Telerik.Reporting.Drawing.SizeU(Unit.Inch(4), Unit.Inch(sumofitem));

		return true;
	}
	
	public bool GetScalePurchaseItemHeight(IEnumerable<ScaleTicketReportDataModel> scaleTicketDataSource)
	{
		if (ReportDefinition is null)
		{
			return false;
		}

		if (scaleTicketDataSource is null)
		{
			return false;
		}

		var reportElementList = ReportDefinition.Split('<').ToList();
		// When the page header or report footer is absent, the report header or page footer is
		// used instead.
		var pageHeader = reportElementList.FirstOrDefault(l => l.Contains("PageHeaderSection")) ?? reportElementList.FirstOrDefault(l => l.Contains("ReportHeaderSection"));
		var pageFooter = reportElementList.FirstOrDefault(l => l.Contains("ReportFooterSection")) ?? reportElementList.FirstOrDefault(l => l.Contains("PageFooterSection"));

		if (pageHeader is null || pageFooter is null)
		{
			return false;
		}

		var headerHeight = pageHeader.Split().FirstOrDefault(data => data.Contains("Height"));
		var footerHeight = pageFooter.Split().FirstOrDefault(data => data.Contains("Height"));
		var headerData = System.Text.RegularExpressions.Regex.Matches(headerHeight, "(?<=\")[\\w\\.]+(?!=\")").Cast<System.Text.RegularExpressions.Match>().Aggregate(string.Empty, (current, item) => current + item);
		var footerData = System.Text.RegularExpressions.Regex.Matches(footerHeight, "(?<=\")[\\w\\.]+(?!=\")").Cast<System.Text.RegularExpressions.Match>().Aggregate(string.Empty, (current, item) => current + item);

		headerData = headerData.Remove(headerData.Length - 2, 2);
		footerData = footerData.Remove(footerData.Length - 2, 2);

		var scaleTicketData = scaleTicketDataSource as ScaleTicketReportDataModel[] ?? scaleTicketDataSource.ToArray();

		// Distinct item ids, non-empty deduction ids and non-empty VIN ids each count as a
		// 0.2-inch line.
		var numberOfTickets = scaleTicketData.Select(item => item.TicketItemId).Distinct().Count();
		var numberOfTicketsMinus = scaleTicketData.Where(x => x.DeductionId != Guid.Empty).Select(item => item.DeductionId).Distinct().Count();
		var numberOfTicketsPlus = scaleTicketData.Where(x => x.VinId != Guid.Empty).Select(item => item.VinId).Distinct().Count();
		// Each distinct item and note pair adds Length/70+1 lines, so a 150-character note takes 3
		// lines.
		var numberOfTicketsNotes = scaleTicketData.Where(lines => lines.Notes != string.Empty).Select(lines => new { lines.TicketItemId, lines.Notes }).Distinct().Sum(item => item.Notes.Length / 70 + 1);

		// Example: 4 items, 1 deduction, no VINs and 3 note lines give 0.1+0.8+0.2+0+0.6=1.7
		// inches plus the header and footer heights.
		var sumofitem = (.1 + (numberOfTickets * .2)) + (numberOfTicketsMinus * .2) + (numberOfTicketsPlus * .2) + (numberOfTicketsNotes * .2) + Convert.ToDouble(headerData) + Convert.ToDouble(footerData);

		this.PaperSize = new Telerik.Reporting.Drawing.SizeU(Unit.Inch(4), Unit.Inch(sumofitem));
		return true;
	}
	
	public bool GetDeliveryTicketItemHeight(IEnumerable<DeliveryTicketPrintReportInformation> deliveryTicketDataSource)
	{
		if (ReportDefinition is null)
		{
			return false;
		}

		if (deliveryTicketDataSource is null)
		{
			return false;
		}

		var reportElementList = ReportDefinition.Split('<').ToList();
		var pageHeader = reportElementList.FirstOrDefault(l => l.Contains("PageHeaderSection")) ?? reportElementList.FirstOrDefault(l => l.Contains("ReportHeaderSection"));
		var pageFooter = reportElementList.FirstOrDefault(l => l.Contains("ReportFooterSection")) ?? reportElementList.FirstOrDefault(l => l.Contains("PageFooterSection"));

		if (pageHeader is null || pageFooter is null)
		{
			return false;
		}

		var headerHeight = pageHeader.Split().FirstOrDefault(data => data.Contains("Height"));
		var footerHeight = pageFooter.Split().FirstOrDefault(data => data.Contains("Height"));
		var headerData = System.Text.RegularExpressions.Regex.Matches(headerHeight, "(?<=\")[\\w\\.]+(?!=\")").Cast<System.Text.RegularExpressions.Match>().Aggregate(string.Empty, (current, item) => current + item);
		var footerData = System.Text.RegularExpressions.Regex.Matches(footerHeight, "(?<=\")[\\w\\.]+(?!=\")").Cast<System.Text.RegularExpressions.Match>().Aggregate(string.Empty, (current, item) => current + item);

		headerData = headerData.Remove(headerData.Length - 2, 2);
		footerData = footerData.Remove(footerData.Length - 2, 2);

		// Each row adds 0.27 inch and 0.75 is fixed, so 10 rows give 3.45 inches plus the header
		// and footer heights.
		var sumofitem = deliveryTicketDataSource.Sum(item => 0.27) + .75 + Convert.ToDouble(headerData) + Convert.ToDouble(footerData);

		this.PaperSize = new Telerik.Reporting.Drawing.SizeU(Unit.Inch(4), Unit.Inch(sumofitem));

		return true;
	}

	#endregion Public Methods
	}
}
