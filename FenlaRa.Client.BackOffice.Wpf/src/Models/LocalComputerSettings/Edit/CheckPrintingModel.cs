/*
 * Holds the check-printing settings edited for the local computer: an on/off flag and a collection
 * of checking-account settings. Each setter stores its value and then raises a change notification
 * through NotifyChanged, and Clone gives a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    /// <summary>
    ///     Model for Check Printing
    /// </summary>
    public class CheckPrintingModel : ViewModelLite, ICloneable
    {
        private bool _isCheckPrinting;
        private ICollection<SettingCheckingAccountModel> _settingCheckingAccountCollection;

        public CheckPrintingModel()
        {
            // The collection starts empty rather than null, so callers can add items at once; the
            // setter still accepts any ICollection, including null.
            SettingCheckingAccountCollection = new ObservableCollection<SettingCheckingAccountModel>();
        }

        /// <summary>
        /// Only the flag carries Comparable; the account collection is left without it.
        /// </summary>
        [Comparable]
        public bool IsCheckPrinting
        {
            get { return _isCheckPrinting; }
            set
            {
                _isCheckPrinting = value;
                NotifyChanged(() => IsCheckPrinting);
            }
        }

        public ICollection<SettingCheckingAccountModel> SettingCheckingAccountCollection
        {
            get { return _settingCheckingAccountCollection; }
            set
            {
                _settingCheckingAccountCollection = value;
                NotifyChanged(() => SettingCheckingAccountCollection);
            }
        }

        /// <summary>
        /// MemberwiseClone is shallow, so the clone shares the same collection instance: items
        /// added to or removed from it through either object show in both, while assigning a new
        /// collection to one does not affect the other.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
