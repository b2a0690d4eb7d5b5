/*
 * Represents one named preset date range (today, last week, this year, and so on) that a screen
 * can offer as a quick filter. The constructor works out StartDate and EndDate from the preset
 * type and the local DateTime.Today. GetDefaultList produces the standard set of presets for one
 * owner object. Setting IsSelected to true pushes the range into the Parent view model: for the
 * listed view model types it clears the other selected presets, records this one as the parent's
 * SelectedQuickDate and copies the dates. For any other parent, writable DateTime properties are
 * set by reflection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using FenlaRa.Client.BackOffice.Wpf.Models.Buy;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Inventory;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class QuickDate : INotifyPropertyChanged
    {
        bool _isSelected;

        /// <summary>
        /// Leaves Parent null and Label unset. Setting IsSelected to false skips all parent logic,
        /// and SetField finds the field already false, so no PropertyChanged is raised.
        /// </summary>
        public QuickDate()
        {
            IsSelected = false;
        }

        /// <summary>
        /// Uses no instance state. Because it is an iterator, every enumeration builds new
        /// instances and computes their dates at that moment, so a cached list keeps the dates it
        /// was built with. ThreeDays and FiveDays are not in the default set; the yield order is
        /// the order the presets appear in.
        /// </summary>
        public IEnumerable<QuickDate> GetDefaultList(object stateObj, bool isCompare = false)
        {
            yield return new QuickDate(QuickDateType.AllDates, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.Today, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.Yesterday, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.ThisWeek, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.LastWeek, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.ThisMonth, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.LastMonth, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.ThisYear, stateObj, isCompare);
            yield return new QuickDate(QuickDateType.LastYear, stateObj, isCompare);
        }

        /// <summary>
        /// Every range runs from midnight of its first day to 23:59:59 of its last day, as
        /// inclusive bounds. A type that matches no case leaves Label null and both dates at the
        /// DateTime default.
        /// </summary>
        public QuickDate(QuickDateType type, object parent, bool isCompare = false)
        {
            Parent = parent;
            QdType = type;
            IsComapare = isCompare;
            switch (type)
            {
                case QuickDateType.AllDates:
                    Label = "All Dates";
                    // AllDates has a fixed start of 1 January 2000 rather than an open-ended lower
                    // bound.
                    StartDate = new DateTime(2000,1,1);
                    // Tomorrow's midnight minus one second gives 23:59:59 today, so records from
                    // any time today fall inside the range.
                    EndDate = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case QuickDateType.Today:
                    Label = "Today";
                    StartDate = DateTime.Today;
                    EndDate = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case QuickDateType.Yesterday:
                    Label = "Yesterday";
                    StartDate = DateTime.Today.AddDays(-1);
                    // Today's midnight minus one second gives 23:59:59 yesterday.
                    EndDate = DateTime.Today.AddSeconds(-1);
                    break;
                case QuickDateType.ThisWeek:
                    Label = "This Week";
                    StartDate = DateTime.Today;
                    // Weeks start on Sunday. If today is Wednesday, the loop steps back three
                    // days; on a Sunday it does not run, and the week is just today.
                    while (StartDate.DayOfWeek != DayOfWeek.Sunday)
                        StartDate = StartDate.AddDays(-1);
                    EndDate = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case QuickDateType.LastWeek:
                    Label = "Last Week";
                    // EndDate first holds the Sunday that starts the current week. Last week is
                    // the seven days before it, and the end is moved back one second to Saturday
                    // 23:59:59. On a Sunday, the result is the Sunday-to-Saturday week that has
                    // just ended.
                    EndDate = DateTime.Today;
                    while (EndDate.DayOfWeek != DayOfWeek.Sunday)
                        EndDate = EndDate.AddDays(-1);
                    StartDate = EndDate.AddDays(-7);
                    EndDate = EndDate.AddSeconds(-1);
                    break;
                case QuickDateType.ThisMonth:
                    Label = "This Month";
                    StartDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                    EndDate =  DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case QuickDateType.LastMonth:
                    Label = "Last Month";
                    // Begins with the first of the current month. AddMonths(-1) handles the year
                    // boundary, so in January the start is 1 December of the previous year.
                    EndDate = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                    StartDate = EndDate.AddMonths(-1);
                    EndDate = EndDate.AddSeconds(-1);
                    break;
                case QuickDateType.ThisYear:
                    Label = "This Year";
                    StartDate = new DateTime(DateTime.Today.Year, 1, 1);
                    EndDate = DateTime.Today.AddDays(1).AddSeconds(-1);
                    break;
                case QuickDateType.LastYear:
                    Label = "Last Year";
                    // Begins with 1 January of this year. The range ends one second before it and
                    // starts one year earlier.
                    EndDate = new DateTime(DateTime.Today.Year, 1, 1);
                    StartDate = EndDate.AddYears(-1);
                    EndDate = EndDate.AddSeconds(-1);
                    break;
                case QuickDateType.ThreeDays:
                    Label = "3 Days";
                    // Starts three days before today and ends at the end of today, so it covers
                    // four calendar days. FiveDays likewise covers six.
                    StartDate = DateTime.Today.AddDays(-3);
                    EndDate = DateTime.Today.AddDays(1);
                    EndDate = EndDate.AddSeconds(-1);                    
                    break;
                case QuickDateType.FiveDays:
                    Label = "5 Days";
                    StartDate = DateTime.Today.AddDays(-5);
                    EndDate = DateTime.Today.AddDays(1);
                    EndDate = EndDate.AddSeconds(-1);                     
                    break; 
            }
        }

        public string Label { get; set; }

        /// <summary>
        /// Lets list controls without a template show the preset by its label.
        /// </summary>
        public override string ToString()
        {
            return Label;
        }

        public QuickDateType QdType { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        /// <summary>
        /// The view model this preset drives. It must be non-null before IsSelected is set to true,
        /// because every branch of the setter reads it.
        /// </summary>
        public object Parent { get; set; }
        /// <summary>
        /// Used only for a ViewReportParameterViewModel parent, to choose between its QuickDates
        /// list and its QuickDatesCompare list.
        /// </summary>
        public bool IsComapare { get; set; }
        public bool IsSelected{
            get { return _isSelected; }
            set
            {
                // Only selecting does work; deselecting just stores the value below.
                if(value)
                {
                    if(Parent is CustomerPurchasesViewModel)
                    {
                        var main = (CustomerPurchasesViewModel)Parent;
                        // Each sibling set to false goes back through this setter and only updates
                        // its own field. QuickDate does not override Equals, so the comparison is
                        // by reference.
                        foreach (var qd in main.QuickDates.Where(q => q.IsSelected))
                        {
                            if(!qd.Equals(this))
                                qd.IsSelected = false;
                        }
                        // Reads SelectedQuickDate, so the parent needs a non-null value there. The
                        // guard avoids assigning the same preset again.
                        if (!main.SelectedQuickDate.Equals(this))
                            main.SelectedQuickDate = this;
                        // The parent's filter dates come from this preset's values as computed
                        // when it was constructed.
                        main.StartDate = StartDate;
                        main.EndDate = EndDate;
                    }

                    else if (Parent is CommodityPurchasesViewModel)
                    {
                        var main = (CommodityPurchasesViewModel)Parent;
                        foreach (var qd in main.QuickDates.Where(q => q.IsSelected))
                        {
                            if (!qd.Equals(this))
                                qd.IsSelected = false;
                        }
                        if (!main.SelectedQuickDate.Equals(this))
                            main.SelectedQuickDate = this;
                        main.StartDate = StartDate;
                        main.EndDate = EndDate;
                    }

                    else if (Parent is ViewReportParameterViewModel)
                    {
                        var main = (ViewReportParameterViewModel)Parent;
                        // For report parameters, only the sibling presets in the matching list are
                        // deselected. Neither the dates nor any selected preset are written to the
                        // parent here.
                        if (!IsComapare)
                        {
                            if (main.QuickDates != null)
                                foreach (var qd in main.QuickDates.Where(q => q.IsSelected))
                                {
                                    if (!qd.Equals(this))
                                        qd.IsSelected = false;
                                }
                        }
                        else
                        {
                            if (main.QuickDatesCompare != null)
                                foreach (var qd in main.QuickDatesCompare.Where(q => q.IsSelected))
                                {
                                    if (!qd.Equals(this))
                                        qd.IsSelected = false;
                                }
                        }                        
                    }

                    else if (Parent is TicketsByDeliveryVehicleViewModel)
                    {
                        // Same sequence as the purchase view models: deselect the others, set
                        // SelectedQuickDate, then copy both dates.
                        var main = (TicketsByDeliveryVehicleViewModel)Parent;
                        foreach (var qd in main.QuickDates.Where(q => q.IsSelected))
                        {
                            if (!qd.Equals(this))
                                qd.IsSelected = false;
                        }
                        if (!main.SelectedQuickDate.Equals(this))
                            main.SelectedQuickDate = this;
                        main.StartDate = StartDate;
                        main.EndDate = EndDate;
                    }

                    else if (Parent is InventoryPackStatusDetailViewModel)
                    {
                        var main = (InventoryPackStatusDetailViewModel)Parent;
                        foreach (var qd in main.QuickDates.Where(q => q.IsSelected))
                        {
                            if (!qd.Equals(this))
                                qd.IsSelected = false;
                        }
                        if (!main.SelectedQuickDate.Equals(this))
                            main.SelectedQuickDate = this;
                        main.StartDate = StartDate;
                        main.EndDate = EndDate;
                    }

                    else if (Parent is ListWorkOrderViewModel)
                    {
                        var main = (ListWorkOrderViewModel)Parent;
                        foreach (var qd in main.QuickDates.Where(q => q.IsSelected))
                        {
                            if (!qd.Equals(this))
                                qd.IsSelected = false;
                        }
                        if (!main.SelectedQuickDate.Equals(this))
                            main.SelectedQuickDate = this;
                        main.StartDate = StartDate;
                        main.EndDate = EndDate;
                    }

                    else if (Parent is TripPlanViewModel)
                    {
                        var main = (TripPlanViewModel)Parent;
                        foreach (var qd in main.QuickDates.Where(q => q.IsSelected))
                        {
                            if (!qd.Equals(this))
                                qd.IsSelected = false;
                        }
                        if (!main.SelectedQuickDate.Equals(this))
                            main.SelectedQuickDate = this;
                        main.StartDate = StartDate;
                        main.EndDate = EndDate;
                    }

                    else
                    {
                        // Looks for public writable properties named StartDate and EndDate whose
                        // type is exactly DateTime; a nullable DateTime does not match. If either
                        // property is missing, that value is skipped without error.
                        var startDateProperty = Parent.GetType().GetProperties().Where(p => p.CanWrite && p.PropertyType == typeof(DateTime)).FirstOrDefault( p => p.Name == "StartDate");
                        var endDateProperty = Parent.GetType().GetProperties().Where(p => p.CanWrite && p.PropertyType == typeof(DateTime)).FirstOrDefault(p => p.Name == "EndDate");
                        if (startDateProperty != null)
                            startDateProperty.SetValue(Parent, StartDate, null);
                        if (endDateProperty != null)
                            endDateProperty.SetValue(Parent, EndDate, null);

                    }
                }
                // Runs after the parent has been updated. Selecting an already selected preset
                // repeats the parent updates but raises no PropertyChanged, because SetField sees
                // no change.
                SetField(ref _isSelected, value, "IsSelected");
            }
        }

        #region implement interface INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null check means raising the event with no subscribers does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // ReSharper disable once UseNullPropagation
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        /// <summary>
        /// Returns false and raises nothing when the new value equals the current one under the
        /// type's default equality comparer. Otherwise it stores the value and notifies.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        #endregion
    }
}
