/*
 * Holds the ID-scanner (OCR) settings of a local computer for an edit screen and chains its option
 * lists through alerts. Setting the region sends ReloadOcrCountry, and setting the country sends
 * ReloadOcrState, so a listener can refill CountryCollection and then StateCollection in step.
 * Toggling the enabled flag sends OcrScannerEnabledChanged. Alerts go out on every accepted
 * assignment, even when the value has not changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
   public class IdDataCaptureModel : ViewModelLite, ICloneable
   {
      private ICollection<string> _countryCollection;
      private bool _ocrScannerAutoDetectState;
      private string _ocrScannerCountry;
      private bool _ocrScannerEnabled;
      private string _ocrScannerRegion;
      private string _ocrScannerState;
      private ICollection<string> _stateCollection;

      public IdDataCaptureModel()
      {
         // Both lists start empty and hold options only after something fills them or assigns new
         // ones.
         StateCollection = new ObservableCollection<string>();
         CountryCollection = new ObservableCollection<string>();
      }

      public ICollection<string> CountryCollection
      {
         get { return _countryCollection; }
         set
         {
            _countryCollection = value;
            NotifyChanged("CountryCollection");
         }
      }

      [Comparable]
      public bool OcrScannerAutoDetectState
      {
         get { return _ocrScannerAutoDetectState; }
         set
         {
            _ocrScannerAutoDetectState = value;
            NotifyChanged("OcrScannerAutoDetectState");
         }
      }

      [Comparable]
      public string OcrScannerCountry
      {
         get { return _ocrScannerCountry; }
         set
         {
            // A null country is dropped: the stored value stays, and neither the change notice nor
            // the ReloadOcrState alert is raised.
            if (value == null)
               return;

            _ocrScannerCountry = value;
            NotifyChanged("OcrScannerCountry");

            SendAlert(AlertType.ReloadOcrState);
         }
      }

      [Comparable]
      public bool OcrScannerEnabled
      {
         get { return _ocrScannerEnabled; }
         set
         {
            _ocrScannerEnabled = value;
            NotifyChanged("OcrScannerEnabled");

            SendAlert(AlertType.OcrScannerEnabledChanged);
         }
      }

      [Comparable]
      public string OcrScannerRegion
      {
         get { return _ocrScannerRegion; }
         set
         {
            // Unlike country and state, region accepts null and still sends ReloadOcrCountry.
            _ocrScannerRegion = value;
            NotifyChanged("OcrScannerRegion");

            SendAlert(AlertType.ReloadOcrCountry);
         }
      }

      [Comparable]
      public string OcrScannerState
      {
         get { return _ocrScannerState; }
         set
         {
            if (value == null)
               return;

            _ocrScannerState = value;
            NotifyChanged("OcrScannerState");
         }
      }

      public IEnumerable<string> RegionCollection
      {
         // Computed from ComboListRepository on each read, with no backing field and no change
         // notice.
         get { return ComboListRepository.GetRegion(); }
      }

      public ICollection<string> StateCollection
      {
         get { return _stateCollection; }
         set
         {
            _stateCollection = value;
            NotifyChanged("StateCollection");
         }
      }

      public object Clone()
      {
         // Shallow copy: the clone shares the same CountryCollection and StateCollection instances
         // with the original.
         return MemberwiseClone();
      }
   }
}
