/*
 * Holds a Guid Value with its caption ValueLabel, alongside the values of one user-defined list.
 * The constructor stores the list id and repository, adds OK and Cancel actions, then asks the
 * repository for the list's values. Those values arrive through a callback and are appended to
 * UserDefinedListValueCollection. Both actions close the view, but only Cancel sets IsCancel, so
 * that flag tells the two apart after closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CODE.Framework.Services.Client;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Repositories.Interfaces;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Shared
{
    public class UserDefinedListValueChangeViewModel : ViewModel, IViewModelExtended
    {
        private readonly Guid _userDefinedListId;
        private readonly IUserDefinedListRepository _repository;
        private Guid _value;
        private string _valueLabel;
        private ICollection<UserDefinedListValueInformation> _userDefinedListValueCollection;

        public bool IsCancel { get; set; }

        public Guid Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                NotifyChanged("Value");
            }
        }

        public string ValueLabel
        {
            get
            {
                return _valueLabel;
            }
            set
            {
                _valueLabel = value;
                NotifyChanged("ValueLabel");
            }
        }

        public ICollection<UserDefinedListValueInformation> UserDefinedListValueCollection
        {
            get { return _userDefinedListValueCollection; }
            set
            {
                _userDefinedListValueCollection = value;
                NotifyChanged("UserDefinedListValueCollection");
            }
        }

        public UserDefinedListValueChangeViewModel(Guid userDefinedListId, Guid value, string label, IUserDefinedListRepository repository)
        {
            _userDefinedListId = userDefinedListId;
            _repository = repository;
            Value = value;
            ValueLabel = label;
            // An empty ObservableCollection is in place before LoadData, so the callback can add
            // to it and bound views see each addition.
            UserDefinedListValueCollection = new ObservableCollection<UserDefinedListValueInformation>();
            LoadActions();
            LoadData();
        }

        private void LoadData()
        {
            _repository.GetUserDefinedListValueCollection(new GetUserDefinedListValueCollectionRequest
            {
                UserDefinedListId = _userDefinedListId
            }, HandleGetuserDefinedListValueCollectionResponse);
        }

        private void HandleGetuserDefinedListValueCollectionResponse(BaseResponse baseResponse)
        {
            var response = baseResponse as GetUserDefinedListValueCollectionResponse;

            // A failed call, or a response of another type, leaves the collection empty with no
            // error shown.
            if (response == null || !response.Success)
                return;

            foreach (var userDefinedListValueInformation in response.UserDefinedListValueCollection)
            {
                UserDefinedListValueCollection.Add(userDefinedListValueInformation);
            }
            // Raised again after the adds so bindings to the property itself re-read the
            // collection.
            NotifyChanged("UserDefinedListValueCollection");
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ButtonOk), false, (a, o) =>
            {
                // OK closes without touching IsCancel, so it keeps whatever value it had, false
                // unless set elsewhere.
                Controller.CloseViewForModel(this);
            }));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) =>
            {
                IsCancel = true;
                Controller.CloseViewForModel(this);
            }, signature: "CODE.Framework-Icon-ClosePane"));
        }
    }
}
