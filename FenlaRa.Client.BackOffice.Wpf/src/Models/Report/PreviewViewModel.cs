/*
 * Shows a report preview by handing a report to the InstanceReportSource that the preview binds
 * to. The first constructor takes a finished report. The others store the definition, type name
 * and optional parameters, then build the report through ReportGenerator. The Report setter is
 * where a report is pushed into that source and the change notice is raised, so each load path
 * ends by assigning Report. The parameterless LoadReport also fixes custom paper sizes. For the
 * InventoryTrends report it also adjusts the time axis of the first graph from the chosen start
 * date, end date and time-scale filter. Every constructor ends by adding a Close action.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Classes.Reporting;
using FenlaRa.Client.BackOffice.Wpf.Views;
using Telerik.Reporting;
using Telerik.Reporting.XmlSerialization;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class PreviewViewModel : ViewModel
    {
        private FenlaRaReport _report;
        /// <summary>
        /// InstanceReportSource has to exist before Report is assigned, because the Report setter
        /// writes into it.
        /// </summary>
        public PreviewViewModel(FenlaRaReport report)
        {
            InstanceReportSource = new InstanceReportSource();
            Report = report;
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }
        /// <summary>
        /// Parameters is copied into a new collection before LoadReport runs, because LoadReport
        /// reads it to build its parameter list. Supplied actions with Id "RenewCertificate" or
        /// "CreateCashCard" are pointed at this view model before being added. Any other action is
        /// added as given, and the Close action comes last.
        /// </summary>
        public PreviewViewModel(string reportDefinition, string reportTypeName, List<ReportParameterViewModel> parameters,
            List<ViewAction> actions = null)
        {
            ReportDefinition = reportDefinition;
            ReportTypeName = reportTypeName;
            Parameters = new ObservableCollection<ReportParameterViewModel>(parameters);
            XmlSerializer = new ReportXmlSerializer();
            InstanceReportSource = new InstanceReportSource();
            LoadReport();
            if (actions != null)
            {
                foreach (ViewAction action in actions)
                {
                    switch (action.Id)
                    {
                        case "RenewCertificate":
                            action.ActionViewModel = this;
                            break;

                        case "CreateCashCard":
                            action.ActionViewModel = this;
                            break;
                    }
                    Actions.Add(action);
                }
            }
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }
        /// <summary>
        /// Takes a data source and no parameters; LoadReport&lt;T&gt; binds the data instead of
        /// reading report parameters, and Parameters stays unset.
        /// </summary>
        public PreviewViewModel(dynamic dataSource, string reportDefinition, string reportTypeName,
            List<ViewAction> actions = null)
        {
            ReportDefinition = reportDefinition;
            ReportTypeName = reportTypeName;
            XmlSerializer = new ReportXmlSerializer();
            InstanceReportSource = new InstanceReportSource();
            LoadReport(dataSource);
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }
        /// <summary>
        /// Same as the data-source constructor, but it also keeps the given parameters in
        /// Parameters; the data-source load itself does not read them.
        /// </summary>
        public PreviewViewModel(dynamic dataSource, List<ReportParameterViewModel> parameters, string reportDefinition, string reportTypeName,
            List<ViewAction> actions = null)
        {
            ReportDefinition = reportDefinition;
            ReportTypeName = reportTypeName;
            Parameters = new ObservableCollection<ReportParameterViewModel>(parameters);
            XmlSerializer = new ReportXmlSerializer();
            InstanceReportSource = new InstanceReportSource();
            LoadReport(dataSource);
            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }
        public ObjectDataSource DataSource { get; private set; }
        public InstanceReportSource InstanceReportSource { get; private set; }
        public ObservableCollection<ReportParameterViewModel> Parameters { get; set; }
        /// <summary>
        /// Setting Report also makes it the document of InstanceReportSource and raises a change
        /// notice for InstanceReportSource, not for Report, so bindings on the source refresh.
        /// </summary>
        public FenlaRaReport Report
        {
            get { return _report; }
            set
            {
                _report = value;
                InstanceReportSource.ReportDocument = value;
                NotifyChanged("InstanceReportSource");
            }
        }
        public string ReportDefinition { get; set; }
        public string ReportName { get; set; }
        public string ReportTypeName { get; set; }
        public ReportXmlSerializer XmlSerializer { get; set; }

        private void LoadReport()
        {
            // When called from a constructor, Report is passed in while still null. The parameters
            // are copied into a plain list, so Parameters must be set first or the list copy
            // throws.
            var reportGenerator = new ReportGenerator
            {
                ReportDefinition = ReportDefinition,
                ReportParameters = new List<ReportParameterViewModel>(Parameters),
                ReportTypeName = ReportTypeName,
                Report = Report,
                ReportName = ReportName
            };

           

            // If the XML can't be read, a status message is shown and Report keeps its previous
            // value, so no paper or graph changes are made.
            if (!reportGenerator.LoadReport())
            {
                StatusMessageHelper.Show("Unable to read report XML");
                return;
            }

            Report = reportGenerator.Report;

            if (Report.PageSettings.PaperKind == PaperKind.Custom && !Report.PageSettings.ContinuousPaper)
            {
                // Have to set this after loading the XML as this value is not set
                // in the xml when a custom engine paper size is used
                Report.PageSettings.PaperSize = reportGenerator.PaperSize;
            }

            // Only the InventoryTrends report gets its graph axis adjusted. The first Graph found
            // anywhere in the report, nested items included, is given the report's own data
            // source. The start and end date parameters are matched by name regardless of case.
            if (ReportTypeName == "InventoryTrends")
            {
                var graph1 = Report.Items.Find(typeof(Graph), true)[0] as Graph;
                var parStartDate = Report.ReportParameters.FirstOrDefault(par => par.Name.ToLowerInvariant() == "startdate");
                var parEndDate = Report.ReportParameters.FirstOrDefault(par => par.Name.ToLowerInvariant() == "enddate");
                var parFilter = Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.GraphTimeScaleFilter);
                // Auto units with the short date pattern "{0:d}" are the default. They are kept
                // when no time-scale filter parameter exists or the filter is neither Daily nor
                // Monthly.
                var units = DateTimeScaleUnits.Auto;
                var format = "{0:d}";
                if (graph1 != null)
                {
                    var startDate = (DateTime)parStartDate.Value;
                    var endDate = (DateTime)parEndDate.Value;
                    graph1.DataSource = Report.DataSource;
                    var cartesian = new CartesianCoordinateSystem
                    {
                        XAxis = new GraphAxis
                        {
                            Scale = new DateTimeScale
                            {
                                MajorStep = 1,
                                Minimum = startDate,
                                Maximum = endDate,
                                BaseUnit = units
                            },
                            Name = "GraphAxisDateTimeX",
                            MultiLevelCategoryLabels = false
                        },
                        YAxis = new GraphAxis
                        {
                            Scale = new NumericalScale
                            {
                                MajorStep = double.PositiveInfinity,
                                MinorStep = double.PositiveInfinity
                            },
                            Name = "GraphAxisNumericalY",
                            MultiLevelCategoryLabels = false
                        }
                    };

                    // Only an existing first coordinate system that is Cartesian is changed. Its X
                    // axis label format is updated in place, and so is its base unit when the
                    // scale is a DateTimeScale.
                    var initialCoordinateSystem = graph1.CoordinateSystems.FirstOrDefault();
                    if (initialCoordinateSystem != null)
                    {
                        var cartesianCoordinateSystem = initialCoordinateSystem as CartesianCoordinateSystem;
                        if (cartesianCoordinateSystem != null)
                        {
                            if (parFilter == null)
                            {
                                units = DateTimeScaleUnits.Auto;
                            }
                            else
                            {
                                // Example: Daily gives day units with "{0:d}" labels, while
                                // Monthly gives month units with "{0:Y}", the year-month pattern.
                                switch ((GraphTimeScaleFilter)parFilter.EnumValue)
                                {
                                    case GraphTimeScaleFilter.Daily:
                                        units = DateTimeScaleUnits.Days;
                                        break;
                                    case GraphTimeScaleFilter.Monthly:
                                        units = DateTimeScaleUnits.Months;
                                        format = "{0:Y}";
                                        break;
                                }
                            }
                            cartesianCoordinateSystem.XAxis.LabelFormat = format;

                            var dateTimeScale = cartesianCoordinateSystem.XAxis.Scale as DateTimeScale;
                            if (dateTimeScale != null)
                            {
                                dateTimeScale.BaseUnit = units;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Called with a dynamic argument, so T is bound to the runtime type of the data source. No
        /// report parameters are passed, and the generator sets up the data before Report is taken
        /// from it.
        /// </summary>
        private void LoadReport<T>(T dataSource)
        {
            var reportGenerator = new ReportGenerator
            {
                ReportDefinition = ReportDefinition,
                ReportTypeName = ReportTypeName,
                Report = Report,
                ReportName = ReportName
            };
            reportGenerator.SetupDataSource(dataSource);
            Report = reportGenerator.Report;
        }
        /// <summary>
        /// A null service result becomes the response from PopulateNullResponse, so callers only
        /// need to test Success.
        /// </summary>
        private static GetReportInfoResponse GetReportInfo(GetReportInfoRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>
                (service => service.GetReportInfo(request)) as GetReportInfoResponse;
            if (response == null)
            {
                response = ServiceHelper.PopulateNullResponse<GetReportInfoResponse>();
            }
            return response;
        }
        /// <summary>
        /// Fetches the definition of the report named "InnerDetailClosedDrawer" from the service.
        /// On failure it shows the error and returns an empty string, so the caller gets text
        /// either way.
        /// </summary>
        private string LoadSubReport()
        {
            string SourceReportDefinition = "";
            GetReportInfoRequest request = new GetReportInfoRequest
            {
                ReportName = "InnerDetailClosedDrawer",
            };
            GetReportInfoResponse response = GetReportInfo(request);
            if (response.Success)
            {
                SourceReportDefinition = response.ReportInfo.Definition;
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
            return SourceReportDefinition;
        }
    }
}
