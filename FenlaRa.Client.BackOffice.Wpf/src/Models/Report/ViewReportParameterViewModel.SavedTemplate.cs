/*
 * Holds the user's report parameter choices and copies each choice into the matching entry of the
 * Parameters collection, found by ParameterType and for boolean entries also by lower-cased
 * ParameterName. Most setters store a backing field, update that parameter entry and raise a
 * change notification so WPF bindings refresh. Quick-date selections copy their start and end
 * dates into the date range properties. Choosing a yard cascades: it rewrites the yard-related
 * parameters, reloads months and inventory, and clears the previous inventory pick. Paired boolean
 * toggles stay opposite to each other, and the SetSaved methods restore them from saved boolean
 * parameter values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using System.Windows;
using FenlaRa.Client.BackOffice.Wpf.Models.Shipping;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    // ReSharper disable InconsistentNaming
    public partial class ViewReportParameterViewModel : ViewModel  // ReSharper restore InconsistentNaming
    {
        #region Public Properties

        /// <summary>
        /// SelectedQuickDate and SelectedQuickDate1 both search this collection by QdType, so they
        /// share its IsSelected flags, while QuickDates2 and QuickDates3 serve SelectedQuickDate2
        /// and SelectedQuickDate3.
        /// </summary>
        public ObservableCollection<QuickDate> QuickDates
        {
            get { return _quickDates; }
            set
            {
                _quickDates = value;
                NotifyChanged("QuickDates");
            }
        }

        public ObservableCollection<QuickDate> QuickDates2
        {
            get { return _quickDates2; }
            set
            {
                _quickDates2 = value;
                NotifyChanged("QuickDates2");
            }
        }
        public ObservableCollection<QuickDate> QuickDates3
        {
            get { return _quickDates3; }
            set
            {
                _quickDates3 = value;
                NotifyChanged("QuickDates3");
            }
        }
        
        /// <summary>
        /// SelectedQuickDateCompare only searches this collection when it is cleared, to unset the
        /// selected entry; a non-null value is used directly without a lookup here.
        /// </summary>
        public ObservableCollection<QuickDate> QuickDatesCompare
        {
            get { return _quickDatesCompare; }
            set
            {
                _quickDatesCompare = value;
                NotifyChanged("QuickDatesCompare");
            }
        }

        public Visibility QuickDateVisibility
        {
            get { return _quickDateVisibility; }
            set
            {
                _quickDateVisibility = value;
                NotifyChanged("QuickDateVisibility");
            }
        }

        public Visibility QuickDateVisibilityCompare
        {
            get { return _quickDateVisibilityCompare; }
            set
            {
                _quickDateVisibilityCompare = value;
                NotifyChanged("QuickDateVisibilityCompare");
            }
        }

        /// <summary>
        /// This plain auto-property, like ReportParameterValue, ReportTag and Saved, raises no
        /// change notification, so bindings do not see later assignments.
        /// </summary>
        public Guid ReportId { get; set; }

        public string ReportName
        {
            get { return _reportName; }
            set
            {
                _reportName = value;
                NotifyChanged("ReportName");
            }
        }

        public string ReportParameterValue { get; set; }

        public string ReportTag { get; set; }
        #region Saved Template

        public bool Saved { get; set; }

        public ReportTemplateInformation<ReportInformation> SavedReportTemplate
        {
            get { return _savedReportTemplate; }
            set
            {
                _savedReportTemplate = value;
                // The model is filled from the template before the notification, so anything
                // reacting to SavedReportTemplate already sees the populated values; a null value
                // is passed on to PopulateModelFromSavedReportTemplate as well.
                PopulateModelFromSavedReportTemplate(value);
                NotifyChanged("SavedReportTemplate");
            }
        }
        /// <summary>
        /// The notification fires only when a whole new list is assigned; adding or removing items
        /// in a List&lt;T&gt; raises no event.
        /// </summary>
        public List<ReportTemplateInformation<ReportInformation>> SavedReportTemplateList 
        { 
            get { return _savedReportTemplateList ; }
            set
            {
                _savedReportTemplateList = value;
                NotifyChanged("SavedReportTemplateList");
            }
        }
        public string SavedTemplateText
        {
            get { return "Saved Templates:"; }
            set
            {
                _savedTemplateText = value;
                NotifyChanged("SavedTemplateText");
            }
        }
        public ViewAction SaveReportTemplateCommand { get; set; }
       #endregion 
        #region SearchCustomerbyState

        public AbbreviatedUSTerritoriesandStates SearchCustomerbyState
        {
            get { return _searchCustomerbyState; }
            set
            {
                _searchCustomerbyState = value;
                NotifyChanged("SearchCustomerbyState");
                // The notification is raised before the parameter is updated; if no
                // SearchCustomerbyState parameter exists, only the field and notification change.
                var p = Parameters.FirstOrDefault(model => model.ParameterType == ReportParameterControlTypes.SearchCustomerbyState);
                if (p == null) return;
                // The enum is stored as its underlying integer, so the parameter keeps the numeric
                // value rather than the name.
                p.EnumValue = (int)value;
            }
        }

        public List<EnumsForBinding<AbbreviatedUSTerritoriesandStates>> SearchCustomerbyStateList
        {
            get
            {
                // A new list is built on every read, so each binding pass gets a fresh instance.
                return EnumSupport.GetEnumForBinding<AbbreviatedUSTerritoriesandStates>();
            }
        }
        #endregion SearchCustomerbyState

        public BookingListDataViewModel SelectedBooking
        {
            get { return _selectedBooking; }
            set
            {
                _selectedBooking = value;
                // A null selection is stored but raises no notification and leaves the
                // PickSingleBooking parameter's GuidValue as it was.
                if (_selectedBooking == null) return;

                var parameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickSingleBooking);
                if (parameter != null) parameter.GuidValue = _selectedBooking.Id;

                // SelectedBookingName is a plain auto-property, so its change notification has to
                // be raised by hand right after.
                SelectedBookingName = value.BookingNumber;
                NotifyChanged("SelectedBooking");
                NotifyChanged("SelectedBookingName");
            }
        }

        public string SelectedBookingName { get; set; }

        public DispatchContainerListDataViewModel SelectedContainer
        {
            get { return _selectedContainer; }
            set
            {
                _selectedContainer = value;
                // As with bookings, clearing the container returns early and keeps the old guid in
                // the PickSingleContainer parameter.
                if (_selectedContainer == null) return;

                var parameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.PickSingleContainer);
                if (parameter != null) parameter.GuidValue = _selectedContainer.Id;

                // The container number is turned into text for display only; the parameter carries
                // the container's Id.
                SelectedContainerName = value.UserDispatchContainerNumber.ToString();
                NotifyChanged("SelectedContainer");
                NotifyChanged("SelectedContainerName");
            }
        }

        public string SelectedContainerName { get; set; }

        /// <summary>
        /// Only writes the item's Id into the InventoryList parameter; SelectedYard later resets
        /// that guid to empty when the yard changes.
        /// </summary>
        public Shared.InventoryQuickListDataModel SelectedInventoryItem
        {
            get { return _selectedInventoryItem; }
            set
            {
                _selectedInventoryItem = value;
                if (_selectedInventoryItem == null)
                    return;

                var parameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.InventoryList);
                if (parameter != null)
                {
                    parameter.GuidValue = _selectedInventoryItem.Id;
                }
            }
        }

        public DateTime SelectedInventoryMonth
        {
            get { return _selectedinventoryMonth; }
            set
            {
                _selectedinventoryMonth = value;
                // DateTime.MinValue counts as no month chosen: the field is stored, but StartDate,
                // the parameters and the notification are left alone.
                if (_selectedinventoryMonth == DateTime.MinValue) return;

                var parameterReportDateForSorting = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.InventoryMonthList);
                // Takes the first DateTime parameter; the secondary date below is only set when
                // such a parameter exists.
                var parameterStartDate = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.DateTime);
                if (parameterReportDateForSorting != null)
                {
                    parameterReportDateForSorting.DateValue = _selectedinventoryMonth;
                    if (parameterStartDate != null)
                    {
                        // The previous list entry becomes the secondary date. For months [Jan,
                        // Feb, Mar], picking Mar gives Feb. Picking the first entry, or a month
                        // not in the list (IndexOf returns -1), falls to the else branch.
                        var index = InventoryMonths.IndexOf(_selectedinventoryMonth);
                        if (InventoryMonths.Count > 1 && index > 0)
                            parameterReportDateForSorting.SecondaryDateValue = InventoryMonths.ElementAt(index - 1);
                        else
                            parameterReportDateForSorting.SecondaryDateValue = DateTime.Now;
                    }
                }
                // StartDate follows the chosen month even when no InventoryMonthList parameter
                // exists.
                StartDate = _selectedinventoryMonth;
                NotifyChanged("SelectedInventoryMonth");
            }
        }

        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                if (value != null)
                {
                    // Dates are copied only when a QuickDates entry of the same QdType exists; an
                    // unmatched value is stored and notified but changes no dates.
                    var qd = QuickDates.FirstOrDefault(qd1 => value.QdType == qd1.QdType);
                    if (qd != null)
                    {
                        qd.IsSelected = true;
                        // Both the list entry and the passed object are flagged, since they need
                        // not be the same instance; entries chosen earlier keep their IsSelected
                        // flag.
                        _selectedQuickDate.IsSelected = true;

                        StartDate = value.StartDate;
                        EndDate = value.EndDate;
                    }
                }
                else
                {
                    // Clearing unsets only the first selected entry found, so at most one flag is
                    // reset per call.
                    var qd = QuickDates.FirstOrDefault(qd1 => qd1.IsSelected);
                    if (qd != null)
                        qd.IsSelected = false;
                }
                NotifyChanged("SelectedQuickDate");
            }
        }

        public QuickDate SelectedQuickDateCompare
        {
            get { return _selectedQuickDateCompare; }
            set
            {
                _selectedQuickDateCompare = value;
                if (value != null)
                {

                    // Unlike the other quick-date setters, this one does not check that the value
                    // is in QuickDatesCompare before copying its dates into the comparative range.
                    _selectedQuickDateCompare.IsSelected = true;
                  
                    ComparativeStartDate = value.StartDate;
                    ComparativeEndDate = value.EndDate;
                }
                else
                {
                    var qd = QuickDatesCompare.FirstOrDefault(qd1 => qd1.IsSelected);
                    if (qd != null)
                        qd.IsSelected = false;
                }
                NotifyChanged("SelectedQuickDateCompare");
            }
        }

        public QuickDate SelectedQuickDate1
        {
            get { return _selectedQuickDate1; }
            set
            {
                _selectedQuickDate1 = value;
                if (value != null)
                {
                    // Looks in QuickDates rather than a list of its own, so clearing this
                    // selection can unset a flag that SelectedQuickDate set.
                    var qd = QuickDates.FirstOrDefault(qd1 => value.QdType == qd1.QdType);
                    if (qd != null)
                    {
                        qd.IsSelected = true;
                        _selectedQuickDate1.IsSelected = true;

                        DateRangeStart1 = value.StartDate;
                        DateRangeEnd1 = value.EndDate;
                    }
                }
                else
                {
                    var qd = QuickDates.FirstOrDefault(qd1 => qd1.IsSelected);
                    if (qd != null)
                        qd.IsSelected = false;
                }
                NotifyChanged("SelectedQuickDate1");
            }
        }
        
        public QuickDate SelectedQuickDate2
        {
            get { return _selectedQuickDate2; }
            set
            {
                _selectedQuickDate2 = value;
                if (value != null)
                {
                    // Same pattern as SelectedQuickDate but against QuickDates2, filling
                    // DateRangeStart2 and DateRangeEnd2.
                    var qd = QuickDates2.FirstOrDefault(qd1 => value.QdType == qd1.QdType);
                    if (qd != null)
                    {
                        qd.IsSelected = true;
                        _selectedQuickDate2.IsSelected = true;

                        DateRangeStart2 = value.StartDate;
                        DateRangeEnd2 = value.EndDate;
                    }
                }
                else
                {
                    var qd = QuickDates2.FirstOrDefault(qd1 => qd1.IsSelected);
                    if (qd != null)
                        qd.IsSelected = false;
                }
                NotifyChanged("SelectedQuickDate2");
            }
        }

        public QuickDate SelectedQuickDate3
        {
            get { return _selectedQuickDate3; }
            set
            {
                _selectedQuickDate3 = value;
                if (value != null)
                {
                    // Same pattern against QuickDates3, filling DateRangeStart3 and DateRangeEnd3.
                    var qd = QuickDates3.FirstOrDefault(qd1 => value.QdType == qd1.QdType);
                    if (qd != null)
                    {
                        qd.IsSelected = true;
                        _selectedQuickDate3.IsSelected = true;

                        DateRangeStart3 = value.StartDate;
                        DateRangeEnd3 = value.EndDate;
                    }
                }
                else
                {
                    var qd = QuickDates3.FirstOrDefault(qd1 => qd1.IsSelected);
                    if (qd != null)
                        qd.IsSelected = false;
                }
                NotifyChanged("SelectedQuickDate3");
            }
        }

        public YardListDataViewModel SelectedYard
        {
            get { return _selectedYard; }
            set
            {
                _selectedYard = value;
                // A null yard is stored silently; all yard-related parameters keep their previous
                // values.
                if (_selectedYard == null) return;

                var yardParam = Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.PickSingleYard);
                if (yardParam != null)
                    yardParam.GuidValue = _selectedYard.Id;
                // The yard filter is reduced to exactly the chosen yard, replacing any earlier set
                // of yards.
                _yards.Clear();
                _yards.Add(_selectedYard.Id);

                var yardParameter = Parameters.FirstOrDefault(d => d.ParameterType == ReportParameterControlTypes.InventoryMonthList);
                if (yardParameter != null)
                {
                    // The month parameter is set to the current date before LoadInventoryMonths
                    // runs, and only when an InventoryMonthList parameter exists.
                    yardParameter.DateValue = DateTime.Now;
                    LoadInventoryMonths();
                }
                var selectedDateParam = Parameters.FirstOrDefault(d => d.ParameterType == ReportParameterControlTypes.CurrentMonth);
                DateTime currentMonth;
                // CurrentInventoryMonth is a string; if it does not parse as a date, the
                // CurrentMonth parameter keeps its old value.
                if (selectedDateParam != null && DateTime.TryParse(_selectedYard.CurrentInventoryMonth, out currentMonth))
                {
                    // Builds a first-of-month date from the full month name and the yard's year;
                    // for example a parsed March with year 2024 gives "March/01/2024", which
                    // converts to 1 March 2024. Both the name and the parse use the current
                    // culture.
                    var month = currentMonth.ToString("MMMM");
                    var year = _selectedYard.CurrentInventoryYear;
                    
                    selectedDateParam.DateValue = Convert.ToDateTime(month + "/01/" + year);
                }
                var invParam = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.InventoryList);
                // new Guid() is Guid.Empty, so an inventory item picked for the previous yard is
                // cleared before the list is reloaded for the new yard.
                if(invParam != null && invParam.GuidValue != Guid.Empty)
                    invParam.GuidValue = new Guid();


                // Reports with an inventory picker reload the inventory list; all others get
                // ResetYardRelatedParameters instead.
                if(invParam != null)
                    LoadInventoryList();
                else 
                    ResetYardRelatedParameters();
                NotifyChanged("SelectedYard");
            }
        }
	 
        public string SelectOneDisplay
        {
            get
            {
                // Read from Helper on every access and never notified, so a change in the text
                // options shows only when the binding reads it again.
                return Helper.GetTextOptionsText(TextBindingName.YardDefault);
            }
            
        }

        public ViewAction SetEndToStartCommand { get; set; }
        
        public ViewAction SetEndToStartCommand2 { get; set; }
        
        public ViewAction SetEndToStartCommand3 { get; set; }

        public ViewAction SetEndToStartCommand4 { get; set; }

        public ViewAction SetEndToStartCommand5 { get; set; }

        public ViewAction SetStartToEndCommand { get; set; }

        public ViewAction SetStartToEndCommand2 { get; set; }
        
        public ViewAction SetStartToEndCommand3 { get; set; }

        public ViewAction SetStartToEndCommand4 { get; set; }

        public ViewAction SetStartToEndCommand5 { get; set; }

        public string SortString { get; set; }

        public string TransactionTypes
        {
            get { return _transactionTypes; }
            set
            {
                _transactionTypes = value;
                NotifyChanged("TransactionTypes");
            }
        }

        public string VoidTypes
        {
            get { return _voidTypes; }
            set
            {
                _voidTypes = value;
                NotifyChanged("VoidTypes");
            }
        }

        public string ContainerTypes
        {
            get { return _containerTypes; }
            set
            {
                _containerTypes = value;
                NotifyChanged("ContainerTypes");
            }
        }

        public string Trucks
        {
            get { return _trucks; }
            set
            {
                _trucks = value;
                NotifyChanged("Trucks");
            }
        }

        public string TruckStatuses
        {
            get { return _truckStatuses; }
            set
            {
                _truckStatuses = value;
                NotifyChanged("TruckStatuses");
            }
        }

        public string TruckTypes
        {
            get { return _truckTypes; }
            set
            {
                _truckTypes = value;
                NotifyChanged("TruckTypes");
            }
        }

        public string WorkOrderStatuses
        {
            get { return _workOrderStatuses; }
            set
            {
                _workOrderStatuses = value;
                NotifyChanged("WorkOrderStatuses");
            }
        }

        public string Containers
        {
            get { return _containers; }
            set
            {
                _containers = value;
                NotifyChanged("Containers");
            }
        }

        public string Drivers
        {
            get { return _drivers; }
            set
            {
                _drivers = value;
                NotifyChanged("Drivers");
            }
        }

        public string YardLocations
        {
            get { return _yardLocations; }
            set
            {
                _yardLocations = value;
                NotifyChanged("YardLocations");
            }
        }

        public string ContainerStatuses
        {
            get { return _containerStatuses; }
            set
            {
                _containerStatuses = value;
                NotifyChanged("ContainerStatuses");
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                NotifyChanged("UserName");
            }
        }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set
            {
                _yardList = value;
                NotifyChanged("YardList");
            }
        }

        public string YardName
        {
            get { return _yardName; }
            set
            {
                _yardName = value;
                NotifyChanged("YardName");
            }
        }

        public bool YesNoMonth
        {
            get { return _yesNoMonth; }
            set
            {
                _yesNoMonth = value;
                // Writing the _yesNoWeek field rather than the YesNoWeek property keeps the two
                // setters from calling each other.
                _yesNoWeek = !value;
                // ParameterName is lower-cased before the comparison, so the match ignores the
                // parameter name's casing; the literal must stay lower case.
                var parameter = Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.BooleanValue && par.ParameterName.ToLowerInvariant() == "ispayablebymonth");
                if (parameter != null) parameter.BoolValue = value;
                var parameter1 = Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.BooleanValue && par.ParameterName.ToLowerInvariant() == "ispayablebyweek");
                if (parameter1 != null) parameter1.BoolValue = !value;
                // Only YesNoWeek is notified; a change to YesNoMonth itself raises no event from
                // this setter.
                NotifyChanged("YesNoWeek");
            }
        }

        /// <summary>
        /// Only the ispayablebymonth parameter is read. With BoolValue true, YesNoMonth writes
        /// month true and week false, then YesNoWeek = false writes the same pair again, so both
        /// toggles and both parameters end up consistent.
        /// </summary>
        private void SetSavedYesNoMonth()
        {
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.BooleanValue && p.ParameterName.ToLowerInvariant() == "ispayablebymonth");
            if (param == null)
                return;

            YesNoMonth = param.BoolValue;
            YesNoWeek = !param.BoolValue;
        }

        public bool YesNoSpecial
        {
            get { return _yesNoSpecial; }
            set
            {
                _yesNoSpecial = value;
                // The name contains spaces and is matched after lower-casing, so it must match
                // "yesno consolidate yard" exactly apart from case.
                var parameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.BooleanValue && p.ParameterName.ToLowerInvariant() == "yesno consolidate yard");
                if (parameter != null) parameter.BoolValue = value;
                // Turning consolidation on disables the other parameter inputs, and turning it off
                // enables them again.
                ParametersEnabled = !_yesNoSpecial;
                NotifyChanged("YesNoSpecial");
            }
        }

        /// <summary>
        /// Restores the consolidation toggle from its saved parameter, which also sets
        /// ParametersEnabled through the setter; nothing changes if that parameter is absent.
        /// </summary>
        private void SetSavedYesNoSpecial()
        {
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.BooleanValue && p.ParameterName.ToLowerInvariant() == "yesno consolidate yard");
            if (param == null) return;
            YesNoSpecial = param.BoolValue;
        }

        public bool YesNoWeek
        {
            get { return _yesNoWeek; }
            set
            {
                _yesNoWeek = value;
                // Mirrors YesNoMonth: the opposite field is written directly and only the other
                // property is notified.
                _yesNoMonth = !value;
                var parameter = Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.BooleanValue && par.ParameterName.ToLowerInvariant() == "ispayablebyweek");
                if (parameter != null) parameter.BoolValue = value;
                var parameter1 = Parameters.FirstOrDefault(par => par.ParameterType == ReportParameterControlTypes.BooleanValue && par.ParameterName.ToLowerInvariant() == "ispayablebymonth");
                if (parameter1 != null) parameter1.BoolValue = !value;
                NotifyChanged("YesNoMonth");
            }
        }

        /// <summary>
        /// Driven by the ispayablebyweek parameter; the second assignment restates the opposite
        /// value, so the result matches a single YesNoWeek call.
        /// </summary>
        public void SetSavedYesNoWeek()
        {
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.BooleanValue && p.ParameterName.ToLowerInvariant() == "ispayablebyweek");
            if (param == null)
                return;

            YesNoWeek = param.BoolValue;
            YesNoMonth = !param.BoolValue;
            
        }

        public bool YesNoHeld
        {
            get { return _yesNoHeld; }
            set
            {
                _yesNoHeld = value;
                // Held and closed are kept opposite: showcreatednotclosed takes the value and
                // showclosednotpaid its negation.
                _yesNoClosed = !value;
                var parameter = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.BooleanValue && p.ParameterName.ToLowerInvariant() == "showcreatednotclosed");
                if (parameter != null) parameter.BoolValue = value;
                var parameter1 = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.BooleanValue && p.ParameterName.ToLowerInvariant() == "showclosednotpaid");
                if (parameter1 != null) parameter1.BoolValue = !value;
                // Only YesNoClosed is notified here, not YesNoHeld.
                NotifyChanged("YesNoClosed");
            }
        }

        /// <summary>
        /// Restores the held/closed pair from the showcreatednotclosed parameter; the
        /// showclosednotpaid value is not read but is rewritten as its opposite.
        /// </summary>
        public void SetSavedYesNoHeld()
        {
            var param = Parameters.FirstOrDefault(p => p.ParameterType == ReportParameterControlTypes.BooleanValue && p.ParameterName.ToLowerInvariant() == "showcreatednotclosed");
            if (param == null)
                return;

            YesNoHeld = param.BoolValue;
            YesNoClosed = !param.BoolValue;

        }
        #endregion Public Properties
    }
}
