/*
 * Editable link between a checking account and a settings record, holding the account name, yard,
 * printer and a save-PDF flag, with each property marked Comparable. Each setter stores its value
 * and calls NotifyChanged. The PrinterName and SavePdfToJpegger setters then also send an alert
 * carrying this instance, so a listener learns which item changed and can read its new value.
 */
using System;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
    public class SettingCheckingAccountModel : ViewModelLite, ICloneable
    {
        public SettingCheckingAccountModel()
        {
            SettingsId = Guid.Empty;
            Name = String.Empty;
            YardId = Guid.Empty;
            // This assignment and the next run the alerting setters, so constructing an instance
            // already sends one PrinterName alert and one SavePdfToJpegger alert.
            PrinterName = String.Empty;
            SavePdfToJpegger = false;
        }

        #region Properties

        /// <summary>
        /// CheckingAccountId is not assigned by the constructor and keeps the Guid default, which
        /// equals Guid.Empty.
        /// </summary>
        [Comparable]
        public Guid CheckingAccountId
        {
            get { return _checkingAccountId; }
            set
            {
                _checkingAccountId = value;
                NotifyChanged("CheckingAccountId");
            }
        }

        [Comparable]
        public Guid SettingsId
        {
            get { return _settingsId; }
            set
            {
                _settingsId = value;
                NotifyChanged("SettingsId");
            }
        }

        [Comparable]
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                NotifyChanged("Name");
            }
        }

        [Comparable]
        public Guid YardId
        {
            get { return _yardId; }
            set
            {
                _yardId = value;
                NotifyChanged("YardId");
            }
        }

        [Comparable]
        public string PrinterName
        {
            get { return _printerName; }
            set
            {
                _printerName = value;
                NotifyChanged("PrinterName");
                // The alert is sent after NotifyChanged, so by then both the field and the change
                // notification already carry the new name.
                SendAlert(AlertType.PrinterName, this);
            }
        }

        [Comparable]
        public bool SavePdfToJpegger
        {
            get { return _savePdfToJpegger; }
            set
            {
                _savePdfToJpegger = value;
                NotifyChanged("SavePdfToJpegger");
                SendAlert(AlertType.SavePdfToJpegger, this);
            }
        }

        #endregion

        #region Fields

        private Guid _checkingAccountId;

        private Guid _settingsId;

        private string _name;

        private Guid _yardId;

        private string _printerName;

        private bool _savePdfToJpegger;

        #endregion

        /// <summary>
        /// MemberwiseClone sets fields directly, so a clone sends no PrinterName or
        /// SavePdfToJpegger alert and calls no NotifyChanged; all fields are Guids, strings or
        /// bools, so the copy can be edited apart from the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
