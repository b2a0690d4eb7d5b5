/*
 * Wraps one dispatch email send type as a bindable row that owns a list of status entries, each of
 * which can be picked for a yard. The constructor fills Statuses from the status enum that matches
 * the type, and every entry gets the same yard list. Setting Status finds the entry whose Value
 * matches, marks it selected and copies this row's Id and YardId onto it, so Id and YardId must be
 * set before Status.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class DispatchEmailSendTypeModel : StandardViewModel
    {
        private int _status;
        private bool _isEnabled;
        private Guid _yardId;

        public DispatchEmailSendTypeModel(DispatchEmailSendType type, List<YardListDataViewModel> yards)
        {
            DispatchEmailSendType = type;

            // Statuses is only created for the three cases below, so any other send type leaves it
            // null.
            switch (DispatchEmailSendType)
            {
                case DispatchEmailSendType.Work_Order:

                    Statuses = new ObservableCollection<StatusListModel>();
                    EnumSupport.GetEnumForBinding<WorkOrderStatus>().ForEach(itm => Statuses.Add(new StatusListModel(yards) { Value = itm.Value, Display = itm.Display }));
                    
                    break;

                case DispatchEmailSendType.Trip:

                    Statuses = new ObservableCollection<StatusListModel>();
                    EnumSupport.GetEnumForBinding<TripStatus>().ForEach(itm => Statuses.Add(new StatusListModel(yards) { Value = itm.Value, Display = itm.Display })); 
                
                    break;

                case DispatchEmailSendType.Task:

                    Statuses = new ObservableCollection<StatusListModel>();
                    EnumSupport.GetEnumForBinding<TaskStatus>().ForEach(itm => Statuses.Add(new StatusListModel(yards) { Value = itm.Value, Display = itm.Display }));
                
                    break;
            }
        }

        public Guid Id { get; set; }

        public DispatchEmailSendType DispatchEmailSendType { get; set; }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                _isEnabled = value; 
                NotifyChanged("IsEnabled");
            }
        }

        public string Text1
        {
            get
            {
                // Turns the enum name into a label, so Work_Order becomes "Work Order".
                return DispatchEmailSendType.ToString().Replace("_", " ");
            }
        }

        public ObservableCollection<StatusListModel> Statuses { get; set; }

        public int Status
        {
            get { return _status; }

            set
            {
                _status = value; 

                // If no entry has this value, the new number is still stored but no entry changes.
                // Entries that were selected earlier are not cleared here.
                var res = Statuses.FirstOrDefault(itm => itm.Value == _status);

                if (res == null) return;

                res.Id = Id;
                res.IsSelected = true;
                res.YardId = YardId;
            }
        }


        public Guid YardId { get; set; }
    }
}
