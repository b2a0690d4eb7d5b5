/*
 * Holds one email address together with one send type row per DispatchEmailSendType value and the
 * row the user has selected. The two properties raise change notices so that bound views update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class EmailDispatchDataModel : StandardViewModel
    {
        private DispatchEmailSendTypeModel _selectedDispatchSendType;
        private ObservableCollection<DispatchEmailSendTypeModel> _dispatchEmailSendList;

        public EmailDispatchDataModel(List<YardListDataViewModel> yards)
        {
            Email = new EmailInformation();

             // Email is set first so it exists even when yards is null. In that case the
             // constructor returns before DispatchEmailSendList is built, which leaves the list
             // null.
             if (yards == null) return;

            DispatchEmailSendList = new ObservableCollection<DispatchEmailSendTypeModel>();
            // Every row is given the same yards list reference.
            EnumSupport.GetEnumForBinding<DispatchEmailSendType>().ForEach(itm => DispatchEmailSendList.Add(new DispatchEmailSendTypeModel(itm.ItemType, yards)));
        }

        public EmailInformation Email { get; set; }

        public DispatchEmailSendTypeModel SelectedDispatchSendType
        {
            get { return _selectedDispatchSendType; }
            set { _selectedDispatchSendType = value; NotifyChanged("SelectedDispatchSendType");}
        }

        public ObservableCollection<DispatchEmailSendTypeModel> DispatchEmailSendList
        {
            get { return _dispatchEmailSendList; }
            set { _dispatchEmailSendList = value; NotifyChanged("DispatchEmailSendList"); }
        }
    }
}
