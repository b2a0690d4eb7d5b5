using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    /// <summary>
    /// Trip planning screen: a quick-date range and the work orders still free to put on a trip.
    /// A trip row that takes a work order removes it here and sends the new trip link through
    /// UpdateWorkOrderTripInfo. The first commit holds no view for it.
    /// </summary>
    public class TripPlanViewModel : ViewModel
    {
        private DateTime _startDate;
        private DateTime _endDate;
        private QuickDate _selectedQuickDate;

        public TripPlanViewModel(bool isModal)
        {
            QuickDates = new ObservableCollection<QuickDate>(new QuickDate().GetDefaultList(this));
            SelectedQuickDate = QuickDates.FirstOrDefault(qd => qd.QdType == QuickDateType.ThisWeek);
        }

        public ObservableCollection<WorkOrderForTripListDataViewModel> AvailableWorkOrders { get; } = new ObservableCollection<WorkOrderForTripListDataViewModel>();

        public ObservableCollection<QuickDate> QuickDates { get; set; }

        public QuickDate SelectedQuickDate
        {
            get { return _selectedQuickDate; }
            set
            {
                _selectedQuickDate = value;
                _selectedQuickDate.IsSelected = true;
                NotifyChanged("SelectedQuickDate");
            }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set
            {
                _startDate = value;
                NotifyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get { return _endDate; }
            set
            {
                _endDate = value;
                NotifyChanged("EndDate");
            }
        }

        public void UpdateWorkOrderTripInfo(List<WorkOrderTripQuickInformation> workOrders)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                service.UpdateWorkOrderTripInfo(new UpdateWorkOrderTripInfoRequest { WorkOrders = workOrders })) as UpdateWorkOrderTripInfoResponse
                ?? ServiceHelper.PopulateNullResponse<UpdateWorkOrderTripInfoResponse>();
            if (!response.Success)
                MessageBoxHelper.ShowError(response.FailureInformation);
        }
    }
}
