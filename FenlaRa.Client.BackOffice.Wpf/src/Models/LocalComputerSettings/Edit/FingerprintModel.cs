/*
 * Holds the fingerprint-scanner settings of a local computer as bindable properties for an edit
 * screen. Every setter stores its value and then raises a change notice for that property. There
 * is no equality check, so assigning the same value still notifies. The constructor fills the
 * scanner-type option list once from the FingerprintScannerType enum. Clone gives a field-by-field
 * copy of the model.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
   /// <summary>
   /// [Comparable] is on each stored setting value but not on FingerprintScannerTypeCollection,
   /// which only holds the wrapped enum entries offered for selection.
   /// </summary>
   public class FingerprintModel : ViewModelLite, System.ICloneable
   {
      private bool _allowManualFingerprint;
      private bool _fingerprintCaptureAtClose;
      private bool _fingerprintCaptureAtPay;
      private string _fingerprintScanner;
      private int _fingerprintScannerInterface;
      private string _fingerprintScannerIpAddress;
      private ICollection<EnumsForBinding<FingerprintScannerType>> _fingerprintScannerTypeCollection;
      private string _fingerprintScannerUsbCaptureProgramPath;
      private string _fingerprintScannerUsbDirectory;
      private bool _reuseFingerprint;

      public FingerprintModel()
      {
         // Wrapping the enum entries in an ObservableCollection lets a bound list see adds or
         // removes made to this same instance; replacing the whole collection goes through the
         // setter, which raises its own notice.
         FingerprintScannerTypeCollection = new ObservableCollection<EnumsForBinding<FingerprintScannerType>>(
            EnumSupport.GetEnumForBinding<FingerprintScannerType>());
      }

      [Comparable]
      public bool AllowManualFingerprint
      {
         get { return _allowManualFingerprint; }
         set
         {
            _allowManualFingerprint = value;
            // The notice names the property by string literal, so renaming the property without
            // updating the literal leaves bound controls showing the old value.
            NotifyChanged("AllowManualFingerprint");
         }
      }

      [Comparable]
      public bool FingerprintCaptureAtClose
      {
         get { return _fingerprintCaptureAtClose; }
         set
         {
            _fingerprintCaptureAtClose = value;
            NotifyChanged("FingerprintCaptureAtClose");
         }
      }

      [Comparable]
      public bool FingerprintCaptureAtPay
      {
         get { return _fingerprintCaptureAtPay; }
         set
         {
            _fingerprintCaptureAtPay = value;
            NotifyChanged("FingerprintCaptureAtPay");
         }
      }

      [Comparable]
      public string FingerprintScanner
      {
         get { return _fingerprintScanner; }
         set
         {
            _fingerprintScanner = value;
            NotifyChanged("FingerprintScanner");
         }
      }

      [Comparable]
      public int FingerprintScannerInterface
      {
         get { return _fingerprintScannerInterface; }
         set
         {
            _fingerprintScannerInterface = value;
            NotifyChanged("FingerprintScannerInterface");
         }
      }

      [Comparable]
      public string FingerprintScannerIpAddress
      {
         get { return _fingerprintScannerIpAddress; }
         set
         {
            _fingerprintScannerIpAddress = value;
            // Unlike its neighbours, this setter names the property through an expression, so the
            // name follows the property itself rather than a literal.
            NotifyChanged(() => FingerprintScannerIpAddress);
         }
      }

      public ICollection<EnumsForBinding<FingerprintScannerType>> FingerprintScannerTypeCollection
      {
         get { return _fingerprintScannerTypeCollection; }
         set
         {
            _fingerprintScannerTypeCollection = value;
            NotifyChanged("FingerprintScannerTypeCollection");
         }
      }

      [Comparable]
      public string FingerprintScannerUsbCaptureProgramPath
      {
         get { return _fingerprintScannerUsbCaptureProgramPath; }
         set
         {
            _fingerprintScannerUsbCaptureProgramPath = value;
            NotifyChanged("FingerprintScannerUsbCaptureProgramPath");
         }
      }

      [Comparable]
      public string FingerprintScannerUsbDirectory
      {
         get { return _fingerprintScannerUsbDirectory; }
         set
         {
            _fingerprintScannerUsbDirectory = value;
            NotifyChanged("FingerprintScannerUsbDirectory");
         }
      }

      [Comparable]
      public bool ReuseFingerprint
      {
         get { return _reuseFingerprint; }
         set
         {
            _reuseFingerprint = value;
            NotifyChanged("ReuseFingerprint");
         }
      }

      public object Clone()
      {
         // MemberwiseClone copies each field as is: the bool, int and string settings are
         // independent afterwards, but the clone and the original share one
         // FingerprintScannerTypeCollection instance.
         return MemberwiseClone();
      }
   }
}
