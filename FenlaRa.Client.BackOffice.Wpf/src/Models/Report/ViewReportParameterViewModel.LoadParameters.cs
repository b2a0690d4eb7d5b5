/*
 * Loads what a report's parameter screen needs: the parameter definitions, rebuilt either from
 * saved properties (a previous run or a chosen template) or fetched from the back-office service,
 * plus lookup lists of yards, inventory items, inventory months, quick dates and saved templates.
 * Each service call goes through a static wrapper that swaps a missing or wrongly typed reply for
 * a populated null response, so callers only test Success. The inventory, month, template and yard
 * lookups run through AsyncWorker with a callback that fills a collection or shows the failure,
 * while the parameter and previous-instance loads call the service synchronously. SavedProperties
 * is the shared state between these steps: LoadPreviousinstance and
 * PopulateModelFromSavedReportTemplate set it, and LoadParameters reads it, so it has to be set
 * before parameters are loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.Helpers;
using FenlaRa.Client.Helpers.Extensions;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Service.Contracts.BackOffice.Information.Report;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    /// <summary>
    /// View Model for the ViewReportParameter view
    /// </summary>
    public partial class ViewReportParameterViewModel : ViewModel
    {
        #region Local Methods

        /// <summary>
        /// Loads needed parameters to run the report.
        /// </summary>
        private void ResetParameters()
        {
            // SavedProperties is cleared before InitializeClass so that any parameter load that
            // follows finds no saved values and takes the service path instead of reusing old
            // ones.
            SavedProperties = null;
            InitializeClass();
            // Raising the change for Parameters by name makes bound views read the collection
            // again, since it may have been replaced rather than edited.
            NotifyChanged("Parameters");
        }

        /// <summary>
        /// Gets the booking.
        /// </summary>
        private void GetBooking()
        {
            // The lookup view reports back only when it closes; a close with no result or with a
            // model of another type is ignored, so cancelling leaves SelectedBooking as it was.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (o, args) =>
                                {
                                    if (args.ViewResult == null || !(args.ViewResult.Model is BookingLookupViewModel)) 
                                        return;

                                    var isvm = args.ViewResult.Model as BookingLookupViewModel;
                                    SelectedBooking = isvm.SelectedBooking;
                                };

            Controller.Action("Shipping", "BookingLookup", null, sinks);
        }

        /// <summary>
        /// Gets the container.
        /// </summary>
        private void GetContainer()
        {
            var sinks = new ViewResultEventSinks();
            // Same close-handler pattern as GetBooking: only a LookupDispatchContainerViewModel
            // result updates SelectedContainer, any other close changes nothing.
            sinks.ViewClosed += (o, args) =>
                                {
                                    if (args.ViewResult == null || !(args.ViewResult.Model is LookupDispatchContainerViewModel)) 
                                        return;

                                    var isvm = args.ViewResult.Model as LookupDispatchContainerViewModel;
                                    SelectedContainer = isvm.SelectedDispatchContainer;
                                };

            Controller.Action("Dispatch", "DispatchContainerLookupLimited", null, sinks);
        }

        /// <summary>
        /// Gets the inventory list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The list of inventory items.</returns>
        private static GetInventoryListResponse GetInventoryList(GetInventoryListRequest request)
        {
            // The as cast turns a reply of any other type into null, and the next line replaces
            // null with a populated null response, so callers never receive null and only need to
            // check Success.
            var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetInventoryList(request)) as GetInventoryListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetInventoryListResponse>();
            return response;
        }

        /// <summary>
        /// Loads the inventory list.
        /// </summary>
        private void LoadInventoryList()
        {
            // Without a selected yard there is no id to filter by, so the current items are left
            // as they are.
            if (SelectedYard == null) return;

            // Clearing before the asynchronous call keeps the list empty while the request runs,
            // and it stays empty if the request fails.
            InventoryItems.Clear();

            // The request covers only the selected yard with ProcessingOn set, and each returned
            // item is reduced to its id and its print description for the quick list.
            AsyncWorker.Execute(() => GetInventoryList(new GetInventoryListRequest { Yards = new List<Guid> { SelectedYard.Id }, ProcessingOn = true } ),
                RequestAndResponse => 
                {
                    if (RequestAndResponse.Success)
                    {
                        foreach (var item in RequestAndResponse.InventoryItems)
                        {
                            var inventoryquicklist = new InventoryQuickListDataModel
                                                         {
                                                             Id = item.Id,
                                                             InventoryName = item.PrintDescription
                                                         };
                            InventoryItems.Add(inventoryquicklist);
                        }
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(RequestAndResponse.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        /// Gets the inventory months.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns></returns>
        private static GetInventoryMonthsByYardResponse GetInventoryMonthsByYard(GetInventoryMonthsByYardRequest request)
        {
            var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetInventoryMonthsByYard(request)) as GetInventoryMonthsByYardResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetInventoryMonthsByYardResponse>();
            return response;
        }

        /// <summary>
        /// Loads the inventory months.
        /// </summary>
        private void LoadInventoryMonths()
        {
            if (SelectedYard == null) return;

            // The months are cleared up front for the same reason as the inventory items: a failed
            // request leaves the list empty rather than showing another yard's months.
            InventoryMonths.Clear();

            // CurrentOnly is turned off so the request asks for the selected yard's months without
            // that restriction.
            AsyncWorker.Execute(() => GetInventoryMonthsByYard(new GetInventoryMonthsByYardRequest { YardId = SelectedYard.Id, CurrentOnly = false }),
                RequestAndResponse =>
                {
                    if (RequestAndResponse.Success)
                    {
                        foreach (var item in RequestAndResponse.Months)
                        {
                            InventoryMonths.Add(item.DateTimeItem);
                        }

                        // The first loaded month becomes the selection; when no months come back,
                        // the selection gets the default value of the month type.
                        SelectedInventoryMonth = InventoryMonths.FirstOrDefault();
                    }
                    else
                    {
                        MessageBoxHelper.ShowError(RequestAndResponse.FailureInformation);
                    }
                }, this);
        }

        /// <summary>
        /// Loads the module license.
        /// </summary>
        private void LoadModuleLicense()
        {
            //Used to grab Yard list inventory related report.
            var license = YardOptions.LicenseList.FirstOrDefault(t => t.SoftwareType == SoftwareModule.MultiYard);

            // A missing MultiYard entry is treated the same as an entry without a license, so
            // _multiyardAccess ends up true only when a licensed entry is found.
            if (license == null || !license.HasLicense)
            {
                _multiyardAccess = false;
                return;
            }

            _multiyardAccess = true;
        }

        /// <summary>
        /// Loads the parameters.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        private void LoadParameters(Guid reportId)
        {
            // create a new collection
            if (Parameters == null)
            {
                // The collection is created only once and otherwise emptied in place, so the saved
                // path below fills the same instance.
                Parameters = new System.Collections.ObjectModel.ObservableCollection<ReportParameterViewModel>();
            }

            // clear the collection
            Parameters.SafeClear();

            // Saved path: each saved parameter and each of its options are copied into new view
            // models through Mapper, keeping the saved order.
            if (SavedProperties != null && SavedProperties.ReportParameterList != null)
            {
                // populate the collection
                foreach (var reportparameterinformation in SavedProperties.ReportParameterList)
                {
                    var reportparam = new ReportParameterViewModel();
                    Mapper.Map(reportparameterinformation, reportparam);

                    // populate the options
                    foreach (var itemsource in reportparameterinformation.ReportParameterOptions)
                    {
                        var reportparamoption = new ReportParameterOptionViewModel();
                        Mapper.Map(itemsource, reportparamoption);
                        reportparam.AvailableOptions.Add(reportparamoption);
                    }

                    Parameters.Add(reportparam);
                }

                // if we are coming from report queue we need to reset the Yard because we no longer know what the original yard was
                var aug = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.YardId);
                // Saved values may come from another run, so the yard parameter's Guid is blanked
                // to make the user pick a yard again.
                if (aug != null)
                {
                    // reset the Guid so that a valid selection is forced
                    aug.GuidValue = Guid.Empty;
                }

                // if there are saved parameters only proceed to load the parameters below
                if (Parameters != null && Parameters.Any())
                {
                    // Only a non-empty saved list ends the method here; a saved
                    // ReportParameterList with zero entries leaves Parameters empty, and control
                    // falls through to the service load below.
                    SetBaseParameters();
                    SetParameters();
                    return;
                }
            }

            // this will also happen if there were no saved parameters
            LoadParameterValue(reportId);
        }

        /// <summary>
        /// Gets the report parameters.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The list of required report parameters.</returns>
        private static GetReportParameterResponse GetReportParameters(GetReportParameterRequest request)
        {
            var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetReportParameters(request)) as GetReportParameterResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetReportParameterResponse>();
            return response;
        }

        /// <summary>
        /// Loads the parameter value.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        private void LoadParameterValue(Guid reportId)
        {
            // This call is synchronous and asks for the report tag along with the parameter
            // definitions.
            var response = GetReportParameters(new GetReportParameterRequest { ReportId = reportId, IncludeReportTag = true });

            if (response.Success)
            {
                // A new collection replaces the one LoadParameters may have just cleared, so the
                // saved and service paths never mix entries.
                Parameters = new System.Collections.ObjectModel.ObservableCollection<ReportParameterViewModel>();
                
                foreach (var reportparam in response.ReportParameters)
                {
                    var rppvm = new ReportParameterViewModel();
                    Mapper.Map(reportparam, rppvm);
                    Parameters.Add(rppvm);

                    foreach (var itemsource in reportparam.ReportParameterOptions)
                    {
                        var reportparamoption = new ReportParameterOptionViewModel();
                        Mapper.Map(itemsource, reportparamoption);
                        rppvm.AvailableOptions.Add(reportparamoption);
                    }

                    // ReportTag is set inside the loop, so it is assigned only when at least one
                    // parameter came back; with zero parameters it keeps its earlier value, yet
                    // SetBaseParameters and SetParameters still run.
                    ReportTag = response.ReportTag;
                }

                SetBaseParameters();
                SetParameters();
            }
            else
            {
                // Any failed response, whatever its cause, is shown to the user as the report
                // having no parameters.
                Classes.Helpers.MessageBoxHelper.Show("There are no parameters available for this report.");
                Saved = true;
            }
        }

        /// <summary>
        /// Obtain request for the previous report ran as this user.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The user's previously ran report.</returns>
        private static GetGenericPropertiesResponse GetGenericProperties(GetGenericPropertiesRequest request)
        {
            var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetGenericProperties(request)) as GetGenericPropertiesResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetGenericPropertiesResponse>();
            return response;
        }

        /// <summary>
        /// Loads the previous report instance.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        private void LoadPreviousinstance(Guid reportId)
        {
            // Any exception from the service call or from XML deserialization is logged and shown
            // as a status message instead of being thrown to the caller.
            try
            {
                var genericRequest = new GetGenericPropertiesRequest
                {
                    ReferenceId = reportId,
                    YardId = YardOptions.YardId
                };

                var response = GetGenericProperties(genericRequest);
                // The saved instance is looked up by report id and the current yard, and is used
                // only when the call succeeded and returned non-empty XML; otherwise
                // SavedProperties keeps whatever value it had.
                if (response.Success && response.GenericPropertiesInformation != null && !string.IsNullOrEmpty(response.GenericPropertiesInformation.XmlString))
                {
                    var props = response.GenericPropertiesInformation.XmlString.XmlDeserialize<ReportGenericPropertiesInformation>();
                    // A null deserialization result also leaves the earlier SavedProperties in
                    // place.
                    if (props != null) SavedProperties = props;
                }
            }
            catch (Exception ex)
            {
                LoggingMediator.Log("LoadPreviousInstance", LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Exception);
                StatusMessageHelper.Show("An error occured while loading parameters.");
            }
        }

        /// <summary>
        /// Loads the quick dates.
        /// </summary>
        private void LoadQuickDates()
        {
            // Each of the four quick date collections is created when null and otherwise cleared,
            // then filled with a new default list built against this view model.
            if (QuickDates == null) QuickDates = new System.Collections.ObjectModel.ObservableCollection<Shared.QuickDate>();
            else QuickDates.Clear();

            QuickDates.AddRange(new QuickDate().GetDefaultList(this));

            if (QuickDatesCompare == null) QuickDatesCompare = new System.Collections.ObjectModel.ObservableCollection<Shared.QuickDate>();
            else QuickDatesCompare.Clear();

            // The comparison list is the only one built with the extra true argument; the other
            // three get the plain default list.
            QuickDatesCompare.AddRange(new QuickDate().GetDefaultList(this, true));

            if (QuickDates2 == null) QuickDates2 = new System.Collections.ObjectModel.ObservableCollection<Shared.QuickDate>();
            else QuickDates2.Clear();

            QuickDates2.AddRange(new QuickDate().GetDefaultList(this));

            if (QuickDates3 == null) QuickDates3 = new System.Collections.ObjectModel.ObservableCollection<Shared.QuickDate>();
            else QuickDates3.Clear();

            QuickDates3.AddRange(new QuickDate().GetDefaultList(this));
        }

        /// <summary>
        /// Gets the saved report template list.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>List of saved reports.</returns>
        private static GetGenericReportTemplateListResponse GetGenericReportTemplateList(GetGenericReportTemplateListRequest request)
        {
            var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.GetGenericReportTemplateList(request)) as GetGenericReportTemplateListResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetGenericReportTemplateListResponse>();
            return response;
        }

        /// <summary>
        /// Get the previously saved template.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <param name="yardId">The yard id.</param>
        private void LoadSavedTemplates(Guid reportId, Guid yardId)
        {
            // get the current selected saved report template
            var currentsavedreport = SavedReportTemplate;

            // delete all saved report templates in memory
            SavedReportTemplateList = new List<ReportTemplateInformation<ReportInformation>>();
            SavedReportTemplateList.Clear();

            // The template list stays empty until the asynchronous call returns, and a failed call
            // leaves it empty with no message.
            AsyncWorker.Execute(() => GetGenericReportTemplateList(new GetGenericReportTemplateListRequest { ReportId = reportId, YardId = yardId }),
                RequestAndResponse =>
                {
                    if (RequestAndResponse.Success)
                    {
                        // create a copy of the report templates from the list item collection
                        SavedReportTemplateList = RequestAndResponse.ReportTemplateItems;

                        // set the value back in the selected collection
                        SavedReportTemplate = SavedReportTemplateList.FirstOrDefault(x => x.Id == currentsavedreport?.Id);
                    }
                    //Ignore failures because we are filling a dropdown.  No reason to interrupt user since this is safe to ignore
                }, this);
        }

        /// <summary>
        /// Gets the yards permission.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Response that describes whether a yard was permitted for viewing.</returns>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var response = new ServiceHelper().Call<ISecurityService>(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            if (response == null) response = ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
            return response;
        }

        /// <summary>
        /// Loads the yard list.
        /// </summary>
        private void LoadYardList()
        {
            // check whether one of the parameters is a yard parameter
            if (Parameters.Any(p => p.ParameterType == ReportParameterControlTypes.PickYard))
            {
                // Yard permissions are fetched only when some parameter is a PickYard control;
                // otherwise YardList is left untouched.
                AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest()),
                    RequestAndResponse =>
                    {
                        if (RequestAndResponse.Success)
                        {
                            // Disabled yards are dropped and duplicates by id keep only their
                            // first entry, so yards A, A and a disabled B produce the single yard
                            // A.
                            var yardListInformation = RequestAndResponse.Yards.Where(y => !y.IsDisabled).GroupBy(y => y.Id).Select(y => y.First()).ToList();

                            if (ReportName != null)
                            {
                                // The name test is case-insensitive: a report named with inventory
                                // or sales, unless it is exactly inventory pack history, passes
                                // the yard ids to CheckYardInventoryValid and returns without
                                // filling YardList here.
                                if (ReportName.ToLowerInvariant().Contains("inventory") || ReportName.ToLowerInvariant().Contains("sales"))
                                {
                                    if (ReportName.ToLowerInvariant() != "inventory pack history")
                                    {
                                        CheckYardInventoryValid(yardListInformation.Select(y => y.Id).ToList());
                                        return;
                                    }
                                }
                            }

                            // Permitted yards are appended to YardList as mapped view models; the
                            // list is not cleared first.
                            foreach (var item in yardListInformation)
                            {
                                var yardListDataViewModel = new YardListDataViewModel();
                                Mapper.Map(item, yardListDataViewModel);
                                YardList.Add(yardListDataViewModel);
                            }

                            // The current yard is preselected; when it is not among the permitted
                            // yards the selection is null.
                            SelectedYard = YardList.FirstOrDefault(yd => yd.Id == YardOptions.YardId);
                        }
                        else
                        {
                            MessageBoxHelper.ShowError(RequestAndResponse.FailureInformation);
                        }
                    }, this);
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Copies the saved report into the main class.
        /// </summary>
        /// <param name="value">The value.</param>
        public void PopulateModelFromSavedReportTemplate(ReportTemplateInformation<ReportInformation> value)
        {
            try
            {
                // A null template is ignored and changes nothing.
                if (value == null) return;

                // A template with empty XML changes nothing and does not run InitializeClass.
                if (!string.IsNullOrEmpty(value.Xml))
                {
                    var reportproperties = value.Xml.XmlDeserialize<ReportGenericPropertiesInformation>();
                    if (reportproperties != null)
                        SavedProperties = reportproperties;

                    // InitializeClass runs even when deserialization returned null, in which case
                    // it works from the SavedProperties that were already set.
                    InitializeClass();
                }
            }
            catch (Exception ex)
            {
                // A failure while applying the template is logged and shown to the user as a
                // notification rather than thrown.
                LoggingMediator.Log("SavedReportTemplate :: Set", LogEventType.Information);
                LoggingMediator.Log(ex, LogEventType.Exception);
                Controller.Notification("Failed to load template.", "", "", "");
            }
        }
        #endregion
    }
}
