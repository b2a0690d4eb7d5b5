/*
 * Editable model for one scale attached to this computer, shown as a tile through ITile. Each data
 * property setter stores the value and calls NotifyChanged with a lambda naming that property.
 * Text1 to Text5 derive display lines from those values. The two commands do no work themselves:
 * each only sends an alert, AddItem or EditItem, so whatever listens for this model's alerts
 * carries out the attach or edit.
 */
using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Models
{
    public class AttachedScaleListModel : ViewModelLite, ITile
    {
        private ViewActionLite _attachScaleCommand;
        private int? _commPort;
        private string _make;
        private string _model;
        private string _scaleCode;
        private Guid _id;
        private bool _isDisabled;
        private string _scaleName;
        private int _scaleNumber;
        private Guid _settingsId;
        private ViewActionLite _editScaleCommand;

        public AttachedScaleListModel()
        {
            Id = Guid.Empty;
            SettingsId = Guid.Empty;
            ScaleNumber = 0;
            ScaleName = string.Empty;
            ScaleCode = string.Empty;
            Model = string.Empty;
            Make = string.Empty;
            // CommPort starts at 0 here rather than null, so a new item's Text4 reads "CommPort:
            // 0".
            CommPort = 0;
            IsDisabled = false;
            // The delegate calls this instance's SendAlert, so the alert comes from the item whose
            // command ran.
            AttachScaleCommand = new ViewActionLite(delegate
            {
                SendAlert(AlertType.AddItem);
            });

            EditScaleCommand = new ViewActionLite(delegate
            {
                SendAlert(AlertType.EditItem);
            });
        }

        public Guid Id
        {
            get { return _id; }
            set
            {
                _id = value;
                NotifyChanged(() => Id);
            }
        }

        public Guid SettingsId
        {
            get { return _settingsId; }
            set
            {
                _settingsId = value;
                NotifyChanged(() => SettingsId);
            }
        }

        public int ScaleNumber
        {
            get { return _scaleNumber; }
            set
            {
                _scaleNumber = value;
                NotifyChanged(() => ScaleNumber);
            }
        }

        public string ScaleCode
        {
            get { return _scaleCode; }
            set
            {
                _scaleCode = value;
                NotifyChanged(() => ScaleCode);
            }
        }

        public string Make
        {
            get { return _make; }
            set
            {
                _make = value;
                NotifyChanged(() => Make);
            }
        }

        public string Model
        {
            get { return _model; }
            set
            {
                _model = value;
                NotifyChanged(() => Model);
            }
        }

        public int? CommPort
        {
            get { return _commPort; }
            set
            {
                _commPort = value;
                NotifyChanged(() => CommPort);
            }
        }

        public string ScaleName
        {
            get { return _scaleName; }
            set
            {
                _scaleName = value;
                NotifyChanged(() => ScaleName);
            }
        }

        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                NotifyChanged(() => IsDisabled);
            }
        }

        /// <summary>
        /// Text1 to Text5 have no setters and no NotifyChanged call of their own; they are
        /// recomputed each time they are read.
        /// </summary>
        public string Text1
        {
            get { return ScaleName; }
        }

        public string Text2
        {
            get { return string.Format("Make: {0}", Make); }
        }

        public string Text3
        {
            get { return string.Format("Model: {0}", Model); }
        }

        public string Text4
        {
            // A null CommPort yields an empty string, giving "CommPort: "; otherwise the port's
            // ToString is used, so 5 gives "CommPort: 5".
            get { return string.Format("CommPort: {0}", CommPort == null == true ? "" : CommPort.ToString()); }
        }

        public string Text5
        {
            // The invariant culture is used, so ScaleNumber 12 always reads "ScaleNumber: 12",
            // whatever the machine's regional settings.
            get { return string.Format("ScaleNumber: {0}", ScaleNumber.ToString(System.Globalization.CultureInfo.InvariantCulture)); }
        }

        /// <summary>
        /// The command setters store the value without calling NotifyChanged.
        /// </summary>
        public ViewActionLite AttachScaleCommand
        {
            get { return _attachScaleCommand; }
            set { _attachScaleCommand = value; }
        }

        public ViewActionLite EditScaleCommand
        {
            get { return _editScaleCommand; }
            set { _editScaleCommand = value; }
        }
    }
}
