/*
 * Bindable edit state for signature settings: boolean switches, path and camera text, a chosen
 * signature type and the list of types offered for it. Each setter stores its value and then
 * raises a change notice. Assigning the type also sends a TypeChanged alert carrying this
 * instance. Clone returns a shallow copy.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
    using System;
    using System.Collections.Generic;

    using Classes;

    using EnumSignatureType = FenlaRa.Service.Contracts.BackOffice.SignatureType;

    public class SignatureModel : ViewModelLite, ICloneable
    {
        #region Field Declarations

        private bool _allowManualSignature;
        private bool _mobileSignatureEnabled;
        private bool _signatureAtClose;
        private bool _signatureAtPay;
        private string _signatureCamera;
        private string _signaturePath;
        private EnumSignatureType _signatureType;
        /// <summary>
        /// Never assigned in this class, so it stays null until a caller sets it.
        /// </summary>
        private ICollection<Service.Contracts.BackOffice.EnumsForBinding<EnumSignatureType>> _signatureTypeCollection;
        private string _usbSignatureApplicationPath;
        private bool _usbSignatureEnabled;

        #endregion

        #region Properties

        /// <summary>
        /// Eight properties carry [Comparable]; SignatureType and SignatureTypeCollection are the
        /// only ones without it.
        /// </summary>
        [Comparable]
        public bool AllowManualSignature
        {
            get => _allowManualSignature;
            set
            {
                _allowManualSignature = value;
                // String-named notices must match the property name exactly. The compiler does not
                // check them, so renaming a property without updating its string leaves bindings
                // unnotified. The lambda form used by SignatureType does not have this problem.
                NotifyChanged("AllowManualSignature");
            }
        }

        [Comparable]
        public bool MobileSignatureEnabled
        {
            get => _mobileSignatureEnabled;
            set
            {
                _mobileSignatureEnabled = value;
                NotifyChanged("MobileSignatureEnabled");
            }
        }

        [Comparable]
        public bool SignatureAtClose
        {
            get => _signatureAtClose;
            set
            {
                _signatureAtClose = value;
                NotifyChanged("SignatureAtClose");
            }
        }

        [Comparable]
        public bool SignatureAtPay
        {
            get => _signatureAtPay;
            set
            {
                _signatureAtPay = value;
                NotifyChanged("SignatureAtPay");
            }
        }        

        [Comparable]
        public string SignatureCamera
        {
            get => _signatureCamera;
            set
            {
                _signatureCamera = value;
                NotifyChanged("SignatureCamera");
            }
        }
        
        [Comparable]
        public string SignaturePath
        {
            get => _signaturePath;
            set
            {
                _signaturePath = value;
                NotifyChanged("SignaturePath");
            }
        }

        public EnumSignatureType SignatureType
        {
            get => _signatureType;
            set
            {
                // The field is assigned first so that both the notice and the alert, which passes
                // this, expose the new type.
                _signatureType = value;
                NotifyChanged(() => SignatureType);
                // No equality check precedes this, so the alert is sent on every assignment,
                // including one that repeats the current value.
                SendAlert(AlertType.TypeChanged, this);
            }
        }

        public ICollection<Service.Contracts.BackOffice.EnumsForBinding<EnumSignatureType>> SignatureTypeCollection
        {
            get => _signatureTypeCollection;
            set
            {
                _signatureTypeCollection = value;
                NotifyChanged(() => SignatureTypeCollection);
            }
        }

        [Comparable]
        public string UsbSignatureApplicationPath
        {
            get => _usbSignatureApplicationPath;
            set
            {
                _usbSignatureApplicationPath = value;
                NotifyChanged("UsbSignatureApplicationPath");
            }
        } 

        [Comparable]
        public bool UsbSignatureEnabled
        {
            get => _usbSignatureEnabled;
            set
            {
                _usbSignatureEnabled = value;
                NotifyChanged("UsbSignatureEnabled");
            }
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Bools, the enum and strings end up independent in the copy. SignatureTypeCollection
            // is the same instance in both objects, so changing its items affects the original
            // too.
            return MemberwiseClone();
        }

        #endregion
    }
}
