/*
 * Supplies the report-parameter view model's helpers for showing the quick-date pickers, clearing
 * yard-dependent option lists, validating, saving and restoring quick-date selections.
 * GetSerializedParameters turns the Parameters collection and the QuickDates and QuickDatesCompare
 * lists into one XML string. SaveReportParameters sends that string to the back-office service,
 * and SaveReportTemplate passes it to a "Report/SaveReportTemplate" controller action. When that
 * template view closes, SaveReportTemplateClosed reloads the saved templates. The SelectQuickDate
 * variants restore a selection from SavedProperties, or fall back to the AllDates entry. If the
 * matching start date still holds the DateTime default, they replace the selection with a new
 * AllDates quick date.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.Information.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Yard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using System.Windows.Controls;
using FenlaRa.Client.BackOffice.Wpf.Models.Yard;
using FenlaRa.Client.BackOffice.Wpf.Views;
using FenlaRa.Devices;
using FenlaRa.Service.Contracts.BackOffice.Information.Yard;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public partial class ViewReportParameterViewModel : ViewModel
    {
        #region QuickDate
        /// <summary>
        /// Shows the main quick-date picker when any date-type parameter exists, and the compare
        /// picker only for Before/Since parameters. Both of those types are also in the first
        /// filter, so the compare picker is never visible while the main one is collapsed.
        /// </summary>
        private void QuickDateSetup()
        {
            var reportDateParm = Parameters.FirstOrDefault(model => (model.ParameterType == ReportParameterControlTypes.DatePicker ||
                                                                     model.ParameterType == ReportParameterControlTypes.DateTimePicker ||
                                                                     model.ParameterType == ReportParameterControlTypes.DateTimePickerSince ||
                                                                     model.ParameterType == ReportParameterControlTypes.DateTimePickerBefore ||
                                                                     model.ParameterType == ReportParameterControlTypes.RangeDateTimePicker));
            var reportDateCompareParm = Parameters.FirstOrDefault(model => (model.ParameterType == ReportParameterControlTypes.DateTimePickerBefore ||
                                                                            model.ParameterType == ReportParameterControlTypes.DateTimePickerSince));

            if (reportDateParm != null)
                QuickDateVisibility = Visibility.Visible;
            else
                QuickDateVisibility = Visibility.Collapsed;

            if (reportDateCompareParm != null)
                QuickDateVisibilityCompare = Visibility.Visible;
            else
                QuickDateVisibilityCompare = Visibility.Collapsed;
        }

        #endregion QuickDate
        
        #region Reset Yard Related Menu Items

        /// <summary>
        /// Clears each yard-dependent option list and its matching text property, and raises one
        /// notification per list actually cleared. A list that is already empty causes no
        /// notification. Drawer types are reloaded, not cleared, whenever a DrawerTypes parameter
        /// is present.
        /// </summary>
        public void ResetYardRelatedParameters()
        {
            // The yard location lookup is made here, but it is handled last, after all the other
            // resets.
            var yardLocationsParm = Parameters.FirstOrDefault(model => model.ParameterType == ReportParameterControlTypes.PickYardLocation);
            var drawersTypeParm = Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.DrawerTypes);
            
            if (drawersTypeParm != null)
            {
                LoadDrawerTypes();
            }
            var commodityParm = Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.MultiCommodityPicker);

            // The Any() check limits the clear and the notification to lists that still hold
            // options, so a repeated reset stays silent.
            if (commodityParm != null && commodityParm.AvailableOptions.Any())
            {
                commodityParm.AvailableOptions.Clear();
                Commodity = string.Empty;
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.CommodityUpdated));
            }
            var drawersParm = Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.PickDrawer);

            if (drawersParm != null && drawersParm.AvailableOptions.Any())
            {
                drawersParm.AvailableOptions.Clear();
                DrawersName = string.Empty;
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.DrawersUpdated));
            }
            var checkAccountParm = Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.PickCheckAccount);

            if (checkAccountParm != null && checkAccountParm.AvailableOptions.Any())
            {
                checkAccountParm.AvailableOptions.Clear();
                CheckAccountName = string.Empty;
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.CheckAccountUpdated));
            }
            // This looks up the same DrawerTypes parameter as drawersTypeParm. The cash drawer id
            // is matched by name, case-insensitively. It is reset only when a drawer-type picker
            // exists and an id is currently chosen.
            var cashDrawer = Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.DrawerTypes);
            var cashDrawerIdParm = Parameters.FirstOrDefault(cd=>cd.ParameterName.ToLowerInvariant()=="cashdrawerid");
            if (cashDrawer != null && cashDrawerIdParm!=null && cashDrawerIdParm.GuidValue!=Guid.Empty)
            {
                cashDrawerIdParm.GuidValue = Guid.Empty;
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.CashDrawerSelectUpdated));
            }
            var scaleLocations = Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.ScaleLocation);

            if (scaleLocations != null && scaleLocations.AvailableOptions.Any())
            {
                scaleLocations.AvailableOptions.Clear();
                Inventory = string.Empty;
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.ScaleLocationsUpdated));
            }
            if (yardLocationsParm != null && yardLocationsParm.AvailableOptions.Any())
            {
                yardLocationsParm.AvailableOptions.Clear();
                YardLocations = string.Empty;
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.YardLocationUpdated));
            }
            var driver = Parameters.FirstOrDefault(t => t.ParameterType == ReportParameterControlTypes.PickDriver);

            if (driver != null && driver.AvailableOptions.Any())
            {
                driver.AvailableOptions.Clear();
                Drivers = string.Empty;
                Controller.Notification(Helper.GetTextOptionsText(TextBindingName.DriversUpdated));
            }
        }
        #endregion
        
        #region Run Validations
        
        /// <summary>
        /// Always returns exactly one response, the inventory-required check. Callers that scan the
        /// list for failures see only that result.
        /// </summary>
        private IEnumerable<GenericResponse> RunValidations()
        {
            var responses = new List<GenericResponse>();
            var response =InventoryRequiredValidation();
            responses.Add(response);
            return responses;
        }
        #endregion RunValidations

        #region save

        /// <summary>
        /// When the service result is null or is not a SaveGenericPropertiesResponse,
        /// PopulateNullResponse supplies the returned object instead. SaveReportParameters then
        /// reads Success on it directly, with no null check.
        /// </summary>
        private static SaveGenericPropertiesResponse SaveGenericProperties(SaveGenericPropertiesRequest request)
        {
            return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveGenericProperties(request)) as SaveGenericPropertiesResponse ??
                    ServiceHelper.PopulateNullResponse<SaveGenericPropertiesResponse>();
        }

        /// <summary>
        /// Persists the current parameter state for this report and yard. A failed response is
        /// shown as a warning. An exception is logged and reported through the status message
        /// instead of being rethrown.
        /// </summary>
        private void SaveReportParameters()
        {
            try
            {
                var xmlString = GetSerializedParameters();
                // The Any() check guards the Parameters[0] access below. The first parameter's
                // ReportId is used as the reference id for the whole set.
                if (xmlString != null && Parameters.Any())
                {
                    var reportPropertiesResponse = SaveGenericProperties(new SaveGenericPropertiesRequest
                                                                         {
                                                                             ReferenceId = Parameters[0].ReportId,
                                                                             YardId = YardOptions.YardId,
                                                                             XmlString = xmlString
                                                                         });
                    if (!reportPropertiesResponse.Success)
                    {
                        StatusMessageHelper.Show(reportPropertiesResponse.FailureInformation, ApplicationStatus.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs an entry marker before the exception itself, so the two log records can be
                // read together.
                LoggingMediator.Log("SaveRepostParameters", LogEventType.Entry);
                LoggingMediator.Log(ex, LogEventType.Exception);
                StatusMessageHelper.Show("An error occured while saving report parameters.");
            }
        }

        /// <summary>
        /// Builds one ReportGenericPropertiesInformation that holds both quick-date lists and a
        /// mapped copy of every parameter with its options, then returns it as XML. Both
        /// SaveReportParameters and SaveReportTemplate use this method, so they store the same
        /// format.
        /// </summary>
        private string GetSerializedParameters()
        {
            var excludedFields = new MappingOptions();
            // The "Parent" field is excluded when the QuickDate lists are converted, so that
            // member is not copied into QuickDateInformation.
            excludedFields.ExcludedFields.Add("Parent");

            var reportPropertiesInformation = new ReportGenericPropertiesInformation
                                              {
                                                  QuickDates = QuickDates.ConvertListType<QuickDate, QuickDateInformation>(excludedFields),
                                                  CompareQuickDates = QuickDatesCompare.ConvertListType<QuickDate, QuickDateInformation>(excludedFields)
                                              };

            foreach (var parameter in Parameters)
            {
                var reportParametersInformation = new ReportParameterInformation();
                // Mapper.Map copies the parameter's matching properties. Its options are then
                // mapped one by one and added to ReportParameterOptions, so each parameter keeps
                // its own option list in the output.
                Mapper.Map(parameter, reportParametersInformation);
                foreach (var option in parameter.AvailableOptions)
                {
                    var reportParameterOptions = new ReportParameterOptionInformation();
                    Mapper.Map(option, reportParameterOptions);
                    reportParametersInformation.ReportParameterOptions.Add(reportParameterOptions);
                }
                reportPropertiesInformation.ReportParameterList.Add(reportParametersInformation);
            }
            return SerializationHelper.XmlSerialize(reportPropertiesInformation);
        }
        #endregion save        
       
        /// <summary>
        /// Opens the template-save view with a new template record. Each call generates a fresh
        /// Guid, so every save produces a distinct Id. Unlike SaveReportParameters, this uses the
        /// ReportId property rather than Parameters[0].ReportId, and it adds the current user id.
        /// </summary>
        private void SaveReportTemplate()
        {
            try
            {
                // Without a loaded template, the name starts as an empty string.
                var name = SavedReportTemplate?.Name ?? string.Empty;

                var xmlString = GetSerializedParameters();
                Controller.Action("Report", "SaveReportTemplate", new SaveReportTemplate <GenericReportTemplateInformation>(new GenericReportTemplateInformation
                                                                    {
                                                                        Id = Guid.NewGuid(),
                                                                        Name = name,
                                                                        ReferenceId = ReportId,
                                                                        UserId = FenlaRaPrincipal.CurrentUserId,
                                                                        XmlString = xmlString,
                                                                        YardId = YardOptions.YardId 
                                                                    }), new ViewResultEventSinks {ViewClosed = SaveReportTemplateClosed});
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("SaveReportTemplate", LogEventType.Entry);
                LoggingMediator.Log(ex, LogEventType.Exception);
                Controller.Notification("An error occured");
            }
        }

        /// <summary>
        /// Reloads saved templates for the reference and yard of the template the dialog returned.
        /// It does nothing when the closed view's model is not a ReportTemplateViewModel.
        /// </summary>
        private void SaveReportTemplateClosed(object sender, ViewResultEventArgs args)
        {
            var model= args.ViewResult.Model as ReportTemplateViewModel;
            if (model == null)
            {
                return;
            }
            LoadSavedTemplates(model.SavedReportTemplate.ReferenceId, model.SavedReportTemplate.YardId);
        }

        #region Set Quick Dates

        /// <summary>
        /// Three cases apply. If saved properties hold a selected quick date, the entry of the same
        /// QdType in QuickDates is chosen and the method returns; that entry is null when no type
        /// matches. If SavedProperties or its QuickDates list is null, the AllDates entry is
        /// chosen. If saved dates exist but none is selected, no selection is made here. In the
        /// last two cases, the start-date check below still runs.
        /// </summary>
        private void SelectQuickDate()
        {
            if (SavedProperties != null && SavedProperties.QuickDates != null)
            {
                var quickDateSelected = SavedProperties.QuickDates.FirstOrDefault(qd => qd.IsSelected);
                if (quickDateSelected != null)
                {
                    SelectedQuickDate = QuickDates.FirstOrDefault(qd => quickDateSelected.QdType == qd.QdType);
                    return;
                }
            }
            else
                SelectedQuickDate = QuickDates.FirstOrDefault(qd => QuickDateType.AllDates == qd.QdType);

            // "01/01/0001" parses to DateTime.MinValue in either month/day order, so this tests
            // whether StartDate was never set. A new AllDates quick date then replaces whatever
            // was chosen above.
            if (StartDate == DateTime.Parse("01/01/0001"))
            {
                SelectedQuickDate = new QuickDate(QuickDateType.AllDates, this, false);
            }
        }

        /// <summary>
        /// Follows the same rules as SelectQuickDate, but restores SelectedQuickDate1 from
        /// SavedProperties.QuickDates and checks DateRangeStart1.
        /// </summary>
        private void SelectQuickDate1()
        {
            if (SavedProperties != null && SavedProperties.QuickDates != null)
            {
                var quickDateSelected = SavedProperties.QuickDates.FirstOrDefault(qd => qd.IsSelected);
                if (quickDateSelected != null)
                {
                    SelectedQuickDate1 = QuickDates.FirstOrDefault(qd => quickDateSelected.QdType == qd.QdType);
                    return;
                }
            }
            else
                SelectedQuickDate1 = QuickDates.FirstOrDefault(qd => QuickDateType.AllDates == qd.QdType);

            if (DateRangeStart1 == DateTime.Parse("01/01/0001"))
            {
                SelectedQuickDate1 = new QuickDate(QuickDateType.AllDates, this, false);
            }
        }
        
        /// <summary>
        /// Follows the same pattern for range 2, using the separate QuickDates2 list on both the
        /// saved and the current side, and checks DateRangeStart2.
        /// </summary>
        private void SelectQuickDate2()
        {
            if (SavedProperties != null && SavedProperties.QuickDates2 != null)
            {
                var quickDateSelected = SavedProperties.QuickDates2.FirstOrDefault(qd => qd.IsSelected);
                if (quickDateSelected != null)
                {
                    SelectedQuickDate2 = QuickDates2.FirstOrDefault(qd => quickDateSelected.QdType == qd.QdType);
                    return;
                }
            }
            else
                SelectedQuickDate2 = QuickDates2.FirstOrDefault(qd => QuickDateType.AllDates == qd.QdType);

            if (DateRangeStart2 == DateTime.Parse("01/01/0001"))
            {
                SelectedQuickDate2 = new QuickDate(QuickDateType.AllDates, this, false);
            }
        }

        /// <summary>
        /// Follows the same pattern for range 3, using QuickDates3 and DateRangeStart3.
        /// </summary>
        private void SelectQuickDate3()
        {
            if (SavedProperties != null && SavedProperties.QuickDates3 != null)
            {
                var quickDateSelected = SavedProperties.QuickDates3.FirstOrDefault(qd => qd.IsSelected);
                if (quickDateSelected != null)
                {
                    SelectedQuickDate3 = QuickDates3.FirstOrDefault(qd => quickDateSelected.QdType == qd.QdType);
                    return;
                }
            }
            else
                SelectedQuickDate3 = QuickDates3.FirstOrDefault(qd => QuickDateType.AllDates == qd.QdType);

            if (DateRangeStart3 == DateTime.Parse("01/01/0001"))
            {
                SelectedQuickDate3 = new QuickDate(QuickDateType.AllDates, this, false);
            }
        }
        
        /// <summary>
        /// Differs from the other variants in one way: a saved compare type with no matching entry
        /// in QuickDatesCompare leaves the current selection unchanged instead of setting it to
        /// null.
        /// </summary>
        private void SelectQuickDateCompare()
        {
            if (SavedProperties != null && SavedProperties.CompareQuickDates != null)
            {
                var quickDateSelected = SavedProperties.CompareQuickDates.FirstOrDefault(qd => qd.IsSelected);
                if (quickDateSelected != null)
                {
                    var quickDate = QuickDatesCompare.FirstOrDefault(qd => quickDateSelected.QdType == qd.QdType);
                    if (quickDate != null)
                        SelectedQuickDateCompare = quickDate;
                    return;
                }
            }
            else
                SelectedQuickDateCompare = QuickDatesCompare.FirstOrDefault(qd => QuickDateType.AllDates == qd.QdType);

            if (ComparativeStartDate == DateTime.Parse("01/01/0001"))
            {
                // The third constructor argument is true here and false in the non-compare
                // variants.
                SelectedQuickDateCompare = new QuickDate(QuickDateType.AllDates, this, true);
            }
        }

        #endregion

        #region Get Quick Date Selection
        /// <summary>
        /// Opens the quick-date selection view. The lambda captures parmType, so
        /// GetQuickDateSelectionClosed knows which parameter type the result belongs to; no model
        /// is passed to the action.
        /// </summary>
        private void GetQuickDateSelection(ReportParameterControlTypes parmType)
        {
            var eventSinks = new ViewResultEventSinks();
            eventSinks.ViewClosed =(sender, args) =>  GetQuickDateSelectionClosed(parmType, args);  
            Controller.Action("Report", "SelectQuickDate", null, eventSinks);
        }
        #endregion
        
    }
}
