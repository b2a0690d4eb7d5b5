/*
 * Holds the editable connection settings for the transfer service, copied from YardOptions.
 * InitializeData runs from the constructor and from RefreshData. It reloads every field from the
 * stored options, finds the display text of the chosen service type in the enum lookup list, and
 * replaces Labels. Each setter raises a change notification only when the value actually differs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.BelmeVex.Transfer
{
    public class SettingsViewModel : ViewModelLite
    {
        private string _facilityRegNumber;
        private string _password;
        private BelmeVexServiceType _belmeVexServiceType;
        private string _belmeVexServiceTypeDisplay;
        private ICollection<EnumsForBinding<BelmeVexServiceType>> _belmeVexServiceTypes;
        private string _url;
        private string _userName;

        public SettingsViewModel()
        {
            InitializeData();
        }

        public string FacilityRegNumber
        {
            get { return _facilityRegNumber; }
            set
            {
                if (_facilityRegNumber == value) return;
                _facilityRegNumber = value;
                NotifyChanged(() => FacilityRegNumber);
            }
        }

        /// <summary>
        /// A plain auto-property with no notification, so a binding sees the new instance from a
        /// refresh only if it reads Labels again.
        /// </summary>
        public SettingsLabels Labels { get; set; }

        public string Password
        {
            get { return _password; }
            set
            {
                if (_password == value) return;
                _password = value;
                NotifyChanged(() => Password);
            }
        }

        public BelmeVexServiceType BelmeVexServiceType
        {
            get { return _belmeVexServiceType; }
            set
            {
                if (_belmeVexServiceType == value) return;
                _belmeVexServiceType = value;
                NotifyChanged(() => BelmeVexServiceType);
            }
        }

        public string BelmeVexServiceTypeDisplay
        {
            get { return _belmeVexServiceTypeDisplay; }
            set
            {
                if (_belmeVexServiceTypeDisplay == value) return;
                _belmeVexServiceTypeDisplay = value;
                NotifyChanged(() => BelmeVexServiceTypeDisplay);
            }
        }

        public ICollection<EnumsForBinding<BelmeVexServiceType>> BelmeVexServiceTypes
        {
            get { return _belmeVexServiceTypes; }
            set
            {
                // The check compares references, so assigning a new collection with the same items
                // still notifies, and InitializeData does exactly that on every run.
                if (ReferenceEquals(_belmeVexServiceTypes, value)) return;

                _belmeVexServiceTypes = value;
                NotifyChanged(() => BelmeVexServiceTypes);
            }
        }

        public string Url
        {
            get { return _url; }
            set
            {
                if (_url == value) return;
                _url = value;
                NotifyChanged(() => Url);
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName == value) return;
                _userName = value;
                NotifyChanged(() => UserName);
            }
        }

        /// <summary>
        /// BelmeVexServiceTypes must be filled before the display lookup below, which reads from
        /// it.
        /// </summary>
        private void InitializeData()
        {
            BelmeVexServiceTypes = new ObservableCollection<EnumsForBinding<BelmeVexServiceType>>(EnumSupport.GetEnumForBinding<BelmeVexServiceType>());
            // The values are copied out of YardOptions; setting these properties does not write to
            // YardOptions in this class.
            UserName = YardOptions.BelmeVexServiceUserName;
            Password = YardOptions.BelmeVexServicePassword;
            FacilityRegNumber = YardOptions.BelmeVexServiceFacilityRegNumber;
            // The type is set before its display text, because the lookup on the next line matches
            // on this property.
            BelmeVexServiceType = YardOptions.BelmeVexServiceType;
            // Example: if the stored type matches the second list item, that item's Display text
            // is used. Later changes to BelmeVexServiceType do not update this text.
            BelmeVexServiceTypeDisplay = BelmeVexServiceTypes.FirstOrDefault(x => x.ItemType == BelmeVexServiceType).Display;
            Url = YardOptions.BelmeVexServiceUrl;
            Labels = new SettingsLabels();
        }

        /// <summary>
        /// Drops any unsaved edits by reloading all fields from YardOptions and rebuilding the type
        /// list and the labels.
        /// </summary>
        public void RefreshData()
        {
            InitializeData();
        }
    }
}
