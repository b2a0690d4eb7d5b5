/*
 * Opens modal dialogs for camera configuration, fingerprint capture and mobile signatures. Each
 * view model is built from the caller's capture data, customer id, disclaimer and ticket or
 * receipt numbers.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Model;
using FenlaRa.Client.BackOffice.Wpf.Models;
using FenlaRa.Service.Contracts.BackOffice;
using System;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    public class ProgramOptionsController: Controller {
		
		/// <summary>
		/// Open Jpegger Manual Configurations popup
		/// </summary>
		public ActionResult JpeggerManualConfigure() {
			return ViewModal("JpeggerConfigure", new JpeggerConfigureViewModel());
		}

		public ActionResult FingerprintWebCall(JpeggerCameraCaptureInformation cameraCaptureInfo) {
			return ViewModal("FingerprintWeb", new FingerprintWebViewModel(cameraCaptureInfo));
		}

		/// <summary>
		/// Both FingerprintWebCall overloads and FingerprintWebCallSkip share the FingerprintWeb
		/// view. The skip variant differs only by passing true as a third argument.
		/// </summary>
		public ActionResult FingerprintWebCall(JpeggerCameraCaptureInformation cameraCaptureInfo, Guid customerid) {
			return ViewModal("FingerprintWeb", new FingerprintWebViewModel(cameraCaptureInfo, customerid));
		}

		public ActionResult FingerprintWebCallSkip(JpeggerCameraCaptureInformation cameraCaptureInfo, Guid customerid)
		{
			return ViewModal("FingerprintWeb", new FingerprintWebViewModel(cameraCaptureInfo, customerid, true));
		}

		/// <summary>
		/// Every mobile signature action builds MobileSignatureViewModel and passes -1 for
		/// whichever of the ticket or receipt number the caller has no value for. PayBackOffice
		/// sets the ticket to -1, Close sets the receipt to -1, and MobileSignature and
		/// MobileSignatureInfo set both.
		/// </summary>
		public ActionResult MobileSignaturePay(long ticketnbr, string disclaimer, long receiptnbr) {
			return ViewModal("MobileSignature", new MobileSignatureViewModel(disclaimer, ticketnbr, receiptnbr));
		}

		public ActionResult MobileSignaturePayBackOffice(string disclaimer, long receiptnbr) {
			return ViewModal("MobileSignature", new MobileSignatureViewModel(disclaimer, -1, receiptnbr));
		}

		public ActionResult MobileSignatureClose(long ticketnbr, string disclaimer) {
			return ViewModal("MobileSignature", new MobileSignatureViewModel(disclaimer, ticketnbr, -1));
		}

		public ActionResult MobileSignature(string disclaimer) {
			return ViewModal(new MobileSignatureViewModel(disclaimer, -1, -1));
		}

		public ActionResult MobileSignatureInfo(string disclaimer, JpeggerCameraCaptureInformation captureInfo) {
			return ViewModal("MobileSignature", new MobileSignatureViewModel(disclaimer, -1, -1, captureInfo));
		}
    }
}
