/*
 * Holds the imaging settings edited for the local computer: picture-access permissions for buy,
 * sell and tag, program paths for capturing and viewing, a form PDF directory, the camera chosen
 * for each task, mobile-picture options and a cashier-camera pause flag. Each property has a
 * private backing field; its setter stores the value and then calls NotifyChanged with a lambda
 * that selects the property, so bound views hear of every change. Every property carries the
 * Comparable attribute. Clone produces a copy that can be edited on its own because all state is
 * bools and immutable strings.
 */
using System;
using System.Linq.Expressions;
using FenlaRa.Client.BackOffice.Wpf.Classes;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    public class ImagingModel : ViewModelLite, ICloneable
    {
        /// <summary>
        /// With no constructor, the string fields start as null and the bool fields as false until
        /// the caller sets them.
        /// </summary>
        private string _mobilePicturesDirectory;
        private string _mobilePicturesCamera;
        private bool _mobilePicturesEnabled;
        private string _customerFaceImageCamera;
        private string _payTicketCamera;
        private string _closeTicketCamera;
        private string _cameraPdf;
        private string _identificationCamera;
        private string _documentCamera;
        private string _viewerProgramPath;
        private string _formPdfDirectory;
        private string _captureProgramPath;
        private bool _allowTagPictureAccess;
        private bool _allowSellPictureAccess;
        private bool _allowBuyPictureAccess;
        private bool _doesCashierCameraPause;

        /// <summary>
        /// Every property in this class carries this attribute, so a new setting added here should
        /// carry it too to match the others.
        /// </summary>
        [Comparable]
        public bool AllowBuyPictureAccess
        {
            get { return _allowBuyPictureAccess; }
            // Every setter in this class follows this pattern: it assigns without comparing to the
            // old value, so setting an equal value still raises a notification, and no value is
            // validated.
            set
            {
                _allowBuyPictureAccess = value;
                NotifyChanged(() => AllowBuyPictureAccess);
            }
        }

        [Comparable]
        public bool AllowSellPictureAccess
        {
            get { return _allowSellPictureAccess; }
            set
            {
                _allowSellPictureAccess = value;
                NotifyChanged(() => AllowSellPictureAccess);
            }
        }

        [Comparable]
        public bool AllowTagPictureAccess
        {
            get { return _allowTagPictureAccess; }
            set
            {
                _allowTagPictureAccess = value;
                NotifyChanged(() => AllowTagPictureAccess);
            }
        }

        /// <summary>
        /// The path and directory strings are stored as given; nothing here checks that they exist,
        /// are non-empty or are well-formed.
        /// </summary>
        [Comparable]
        public string CaptureProgramPath
        {
            get { return _captureProgramPath; }
            set
            {
                _captureProgramPath = value;
                NotifyChanged(() => CaptureProgramPath);
            }
        }

        [Comparable]
        public string ViewerProgramPath
        {
            get { return _viewerProgramPath; }
            set
            {
                _viewerProgramPath = value;
                NotifyChanged(() => ViewerProgramPath);
            }
        }

        [Comparable]
        public string FormPdfDirectory
        {
            get { return _formPdfDirectory; }
            set
            {
                _formPdfDirectory = value;
                NotifyChanged(() => FormPdfDirectory);
            }
        }

        /// <summary>
        /// The camera properties are plain strings, one per task, so the same camera name may be
        /// stored in several of them.
        /// </summary>
        [Comparable]
        public string DocumentCamera
        {
            get { return _documentCamera; }
            set
            {
                _documentCamera = value;
                NotifyChanged(() => DocumentCamera);
            }
        }

        [Comparable]
        public string IdentificationCamera
        {
            get { return _identificationCamera; }
            set
            {
                _identificationCamera = value;
                NotifyChanged(() => IdentificationCamera);
            }
        }

        [Comparable]
        public string CameraPdf
        {
            get { return _cameraPdf; }
            set
            {
                _cameraPdf = value;
                NotifyChanged(() => CameraPdf);
            }
        }

        [Comparable]
        public string CloseTicketCamera
        {
            get { return _closeTicketCamera; }
            set
            {
                _closeTicketCamera = value;
                NotifyChanged(() => CloseTicketCamera);
            }
        }

        [Comparable]
        public string PayTicketCamera
        {
            get { return _payTicketCamera; }
            set
            {
                _payTicketCamera = value;
                NotifyChanged(() => PayTicketCamera);
            }
        }

        [Comparable]
        public string CustomerFaceImageCamera
        {
            get { return _customerFaceImageCamera; }
            set
            {
                _customerFaceImageCamera = value;
                NotifyChanged(() => CustomerFaceImageCamera);
            }
        }

        /// <summary>
        /// This flag and the mobile camera and directory are stored independently; turning it off
        /// does not clear or check them.
        /// </summary>
        [Comparable]
        public bool MobilePicturesEnabled
        {
            get { return _mobilePicturesEnabled; }
            set
            {
                _mobilePicturesEnabled = value;
                NotifyChanged(() => MobilePicturesEnabled);
            }
        }

        [Comparable]
        public string MobilePicturesCamera
        {
            get { return _mobilePicturesCamera; }
            set
            {
                _mobilePicturesCamera = value;
                NotifyChanged(() => MobilePicturesCamera);
            }
        }

        [Comparable]
        public string MobilePicturesDirectory
        {
            get { return _mobilePicturesDirectory; }
            set
            {
                _mobilePicturesDirectory = value;
                NotifyChanged(() => MobilePicturesDirectory);
            }
        }

        /// <summary>
        /// The backing field was declared last, and the property follows the same notify-on-set
        /// pattern as the rest.
        /// </summary>
        [Comparable]
        public bool DoesCashierCameraPause
        {
            get { return _doesCashierCameraPause; }
            set
            {
                _doesCashierCameraPause = value;
                NotifyChanged(() => DoesCashierCameraPause);
            }
        }

        /// <summary>
        /// MemberwiseClone copies each field; since they are bools and strings, a later setter call
        /// on the copy replaces only the copy's value, leaving the original unchanged.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }
}
