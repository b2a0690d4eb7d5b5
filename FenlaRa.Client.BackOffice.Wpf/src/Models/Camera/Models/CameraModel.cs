using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Camera.Models
{
    /// <summary>
    /// This is the model for Camera Information.
    /// </summary>
    public class CameraModel : ViewModelLite, ITile
    {
        #region Constructor

        /// <summary>
        /// This is the constructor that will be used to create a
        /// new instance of this camera model.
        /// </summary>
        public CameraModel()
        {
            // Every string starts empty rather than null so bindings and tile text never receive
            // null. Brush and ForegroundBrush are the exception and do start null.
            Camera_Name = string.Empty;
            Camera_Type = string.Empty;
            Device_Name = string.Empty;
            Ip_Address = string.Empty;
            Port_Nbr = string.Empty;
        }
        #endregion

        #region Public Properties

        private string _camera_Name;
        /// <summary>
        /// Represents the name of the camera.
        /// </summary>
        public string Camera_Name
        {
            get
            {
                return _camera_Name;
            }
            set
            {
                _camera_Name = value;

                NotifyChanged("Camera_Name");
            }
        }

        private string _camera_type;
        /// <summary>
        /// Represents the type of camera (Sony, Axis, etc.)
        /// </summary>
        public string Camera_Type
        {
            get { return _camera_type; }
            set
            {
                _camera_type = value;

                NotifyChanged("Camera_Type");
            }
        }

        private string _device_Name;
        /// <summary>
        /// Represents the name of the DVR that this camera is associated
        /// with.
        /// </summary>
        public string Device_Name
        {
            get { return _device_Name; }
            set
            {
                _device_Name = value;

                NotifyChanged("Device_Name");
            }
        }

        private string _ip_address;
        /// <summary>
        /// Represents the IP Address that is connected with this
        /// camera.  Is empty if there is no IP address.
        /// </summary>
        public string Ip_Address
        {
            get { return _ip_address; }
            set
            {
                _ip_address = value;

                NotifyChanged("Ip_Address");
            }
        }

        private string _port_nbr;
        /// <summary>
        /// Represents the Port Number that is connected with this
        /// camera. Is empty if there is no Port Number.
        /// </summary>
        public string Port_Nbr
        {
            get { return _port_nbr; }
            set
            {
                _port_nbr = value;

                NotifyChanged("Port_Nbr");
            }
        }

        private string _brush;
        /// <summary>
        /// Represents a tile brush.
        /// </summary>
        public string Brush
        {
            get
            {
                return _brush;
            }
            set
            {
                _brush = value;

                NotifyChanged("Brush");
            }
        }

        private string _foregroundBrush;
        /// <summary>
        /// Represents a foreground brush.
        /// </summary>
        public string ForegroundBrush
        {
            get { return _foregroundBrush; }
            set
            {
                _foregroundBrush = value;

                NotifyChanged("ForegroundBrush");
            }
        }


        /// <summary>
        /// Text1 has no change notification of its own, so a tile bound to it does not refresh when
        /// Camera_Name changes.
        /// </summary>
        public string Text1
        {
            get { return Camera_Name; }
        }

        public string Text2
        {
            get { return string.Empty; }
        }

        public string Text3
        {
            get { return string.Empty; }
        }

        public string Text4
        {
            get { return string.Empty; }
        }
        #endregion
    }
}
