/*
 * Models one selectable status for a dispatch send type, with its own copy of the yard list and a
 * chosen yard. Value and Display start as zero and empty, and the creator's object initializer
 * fills them in.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class StatusListModel : StandardViewModel
    {
        private bool _isSelected;

        private ObservableCollection<YardListDataViewModel> _yardList; 
        private Guid _yardId;

        public StatusListModel(List<YardListDataViewModel> yards)
        {
            // Copies the list into a new collection, so later changes to the caller's list don't
            // reach this one. A null yards throws ArgumentNullException.
            _yardList = new ObservableCollection<YardListDataViewModel>(yards);
            YardId = YardOptions.YardId;

            // Each entry starts with a fresh Id. DispatchEmailSendTypeModel overwrites it with its
            // own Id when this entry is picked.
            Id = Guid.NewGuid();
            IsSelected = false;
            
            Value = 0;
            Display = string.Empty;
        }

        public Guid Id { get; set; }

        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        public ObservableCollection<YardListDataViewModel> YardList
        {
            get { return _yardList; }
            set { _yardList = value; NotifyChanged("YardList"); }
        }

        public string Display { get; set; }
        public int Value { get; set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value; NotifyChanged("IsSelected");
            }
        }

        public override string Text1
        {
            get { return Display; }
        }
    }
}
