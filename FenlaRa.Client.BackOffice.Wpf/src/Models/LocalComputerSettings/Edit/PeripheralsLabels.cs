/*
 * Supplies the display text for the peripheral settings screens, with one read-only property per
 * caption. Each getter looks its text up through Helper.GetTextOptionsText, using the
 * TextBindingName key of the same name, on every read, so nothing is cached here. The class raises
 * no change notices, so a bound view shows different text only when it reads the property again,
 * for example on rebinding.
 */
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.LocalComputerSettings.Edit
{
   /// <summary>
   /// Has no state of its own; an instance is only a binding surface for the lookups below.
   /// </summary>
   public class PeripheralsLabels
   {
      public string AllowManualLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.AllowManualLabel); }
      }

      public string BrowseLabel
      {
         // BrowseLabel, EnabledLabel and DirectLabel use shared keys that name no single setting,
         // so changing their text changes every caption bound to them.
         get { return Helper.GetTextOptionsText(TextBindingName.BrowseLabel); }
      }

      public string CardEncoderLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.CardEncoderLabel); }
      }

      public string DirectLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.DirectLabel); }
      }

      public string EnabledLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.EnabledLabel); }
      }

      public string EncodeTypeLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.EncodeTypeLabel); }
      }

      public string EzCashLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.EzCashLabel); }
      }

      /// <summary>
      /// Each property name here equals its TextBindingName member, so adding a caption needs both
      /// the property and the matching key.
      /// </summary>
      public string FingerprintCaptureAtCloseLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.FingerprintCaptureAtCloseLabel); }
      }

      public string FingerprintCaptureAtPayLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.FingerprintCaptureAtPayLabel); }
      }

      public string FingerprintScannerInterfaceLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.FingerprintScannerInterfaceLabel); }
      }

      public string FingerprintScannerIpAddressLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.FingerprintScannerIpAddressLabel); }
      }

      public string FingerprintScannerLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.FingerprintScannerLabel); }
      }

      public string FingerprintScannerUsbCaptureProgramPathLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.FingerprintScannerUsbCaptureProgramPathLabel); }
      }

      public string FingerprintScannerUsbDirectoryLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.FingerprintScannerUsbDirectoryLabel); }
      }

      /// <summary>
      /// IpAddressLabel and PortLabel use generic keys with no device in their names, unlike
      /// FingerprintScannerIpAddressLabel, which has its own key.
      /// </summary>
      public string IpAddressLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.IpAddressLabel); }
      }

      public string MobileSignatureEnabledLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.MobileSignatureEnabledLabel); }
      }

      /// <summary>
      /// One caption for each of the five Ocr settings held by IdDataCaptureModel.
      /// </summary>
      public string OcrScannerAutoDetectStateLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.OcrScannerAutoDetectStateLabel); }
      }

      public string OcrScannerCountryLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.OcrScannerCountryLabel); }
      }

      public string OcrScannerEnabledLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.OcrScannerEnabledLabel); }
      }

      public string OcrScannerRegionLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.OcrScannerRegionLabel); }
      }

      public string OcrScannerStateLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.OcrScannerStateLabel); }
      }

      public string PortLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.PortLabel); }
      }

      public string ReuseFingerprintLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.ReuseFingerprintLabel); }
      }

      /// <summary>
      /// SignatureAtCloseLabel and SignatureAtPayLabel parallel FingerprintCaptureAtCloseLabel and
      /// FingerprintCaptureAtPayLabel, but each reads its own key, so the two pairs can be worded
      /// separately.
      /// </summary>
      public string SignatureAtCloseLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.SignatureAtCloseLabel); }
      }

      public string SignatureAtPayLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.SignatureAtPayLabel); }
      }

      public string SignatureCameraLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.SignatureCameraLabel); }
      }

      public string SignaturePathLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.SignaturePathLabel); }
      }

      public string SignatureTypeLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.SignatureTypeLabel); }
      }

      /// <summary>
      /// The remaining getters follow the same one-call lookup pattern.
      /// </summary>
      public string UsbSignatureApplicationPathLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.UsbSignatureApplicationPathLabel); }
      }

      public string UsbSignatureEnabledLabel
      {
         get { return Helper.GetTextOptionsText(TextBindingName.UsbSignatureEnabledLabel); }
      }
   }
}
