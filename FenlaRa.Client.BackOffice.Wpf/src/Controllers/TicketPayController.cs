/*
 * Drives ticket payment. Lookup screens open as normal views, while the payment, check, void,
 * capture, write-off and settlement steps open as modal dialogs built from the caller's data. The
 * capture actions share one view model and the CaptureSignatureFingerprintAndPicture view, and the
 * first three flags switch signature, fingerprint and picture on or off. Shorter overloads fill
 * the values they don't take with Guid.Empty, 0, -1 or null. No state is kept between calls,
 * because every action creates a new view model.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    using System;
    using System.Collections.Generic;
    using CODE.Framework.Wpf.Mvvm;
    using FenlaRa.Client.BackOffice.Wpf.Models.TicketPay;
    using FenlaRa.Service.Contracts.BackOffice;

    public class TicketPayController : Controller
    {
        public ActionResult TicketsByCustomer()
        {
            var modal = new TicketsByCustomerViewModel();

            return this.View(modal);
        }

        /// <summary>
        /// Opens the same screen as the parameterless overload, with the customer supplied up
        /// front.
        /// </summary>
        public ActionResult TicketsByCustomer(Guid customerId)
        {
            var modal = new TicketsByCustomerViewModel(customerId);

            return this.View(modal);
        }

        public ActionResult TicketsByTicketNumber()
        {
            return this.View(new TicketsByTicketNumberViewModel());
        }

        public ActionResult SingleTicketByNumber()
        {
            return this.View(new SingleTicketByNumberViewModel());
        }

        public ActionResult SingleTicketByCustomer()
        {
            return this.View(new SingleTicketByCustomerViewModel());
        }

        /// <summary>
        /// A ticket can be paid by its id or, through the next overload, by its ticket number. C#
        /// chooses the overload from the argument type, so a Guid and a long never clash.
        /// </summary>
        public ActionResult PayTicket(Guid ticketId)
        {
            var modal = new PayTicketViewModel(ticketId);

            return this.ViewModal(modal);
        }

        public ActionResult PayTicket(long ticketNumber)
        {
            var modal = new PayTicketViewModel(ticketNumber);

            return this.ViewModal(modal);
        }

        public ActionResult PayByCheck(CheckPaymentModel checkPaymentInfo)
        {
            var modal = new PayByCheckViewModel(checkPaymentInfo);

            return this.ViewModal(modal);
        }

        public ActionResult VoidTicket(VoidAccountsPayableLineInformation voidPaymentLineInfo)
        {
            var modal = new VoidTicketViewModel(voidPaymentLineInfo);
            return this.ViewModal(modal);
        }

        public ActionResult TicketsByVin()
        {
            var modal = new TicketsByVinViewModel();
            return this.View(modal);
        }

        [STAThread]
        public ActionResult TicketsByEzCashPostcard()
        {
            var modal = new PayByEzCashVoucherViewModel();
            return this.View(modal);
        }

        public ActionResult CashierCameraPause()
        {
            var modal = new CashierCameraPauseViewModel(true);
            return this.ViewModal(modal);
        }

        /// <summary>
        /// Hands the capture dialog the PayTicketViewModel that opened it, so the dialog holds a
        /// reference to its caller.
        /// </summary>
        public ActionResult CaptureSignatureFingerprintAndPicture(bool enableSignature, bool enableFingerprint, bool enablePicture, PayTicketViewModel parent)
        {
            var modal = new CaptureSignatureFingerprintAndPictureViewModel(enableSignature, enableFingerprint, enablePicture, parent);
            return this.ViewModal(modal);
        }

        /// <summary>
        /// Signature-only capture: the flags enable just the signature, the customer id is
        /// Guid.Empty, and -1 fills the two positions where the next overload passes ticket and
        /// receipt numbers. The view name is needed because this action's name differs from the
        /// shared view.
        /// </summary>
        public ActionResult CaptureSignature(string disclaimer, JpeggerCameraCaptureInformation captureInfo)
        {
            var modal = new CaptureSignatureFingerprintAndPictureViewModel(true, false, false, captureInfo, disclaimer, Guid.Empty, -1,-1);
            return this.ViewModal("CaptureSignatureFingerprintAndPicture", modal);
        }

        /// <summary>
        /// Same as above, but takes ticket and receipt numbers instead of a camera capture info,
        /// which is passed as null.
        /// </summary>
        public ActionResult CaptureSignature(string disclaimer, long ticketNumber, long receiptNumber)
        {
            var modal = new CaptureSignatureFingerprintAndPictureViewModel(true, false, false, null, disclaimer, Guid.Empty, ticketNumber, receiptNumber);
            return this.ViewModal("CaptureSignatureFingerprintAndPicture", modal);
        }

        /// <summary>
        /// Fingerprint-only capture tied to a customer. The disclaimer is null, and the ticket and
        /// receipt positions get -1, as in the signature-only case.
        /// </summary>
        public ActionResult CaptureFingerprint(Guid customerId , JpeggerCameraCaptureInformation captureInfo)
        {
            var modal = new CaptureSignatureFingerprintAndPictureViewModel(false, true, false, captureInfo, null, customerId, -1, -1);
            return this.ViewModal("CaptureSignatureFingerprintAndPicture", modal);
        }

        /// <summary>
        /// Receipt-based variant that takes no ticket head or ticket number, so Guid.Empty and 0
        /// are passed for them and the signature capture info is null.
        /// </summary>
        public ActionResult CaptureSignatureFingerprintAndPicture(bool enableSignature, 
            bool enableFingerprint, 
            bool enablePicture,
            long receiptNumber,
            Guid customerId,
            string customerName,
            string amount,
            string disclaimer,
            JpeggerCameraCaptureInformation fingerPrintCaptureInfo)
        {
            var modal = new CaptureSignatureFingerprintAndPictureViewModel(enableSignature,
                enableFingerprint, 
                enablePicture, 
                Guid.Empty, 0,
                receiptNumber, 
                customerId, 
                customerName, 
                amount, 
                disclaimer, 
                fingerPrintCaptureInfo,
                null);

            return this.ViewModal(modal);
        }

        /// <summary>
        /// Like the full overload below, but without a signature capture info, which is passed as
        /// null.
        /// </summary>
        public ActionResult CaptureSignatureFingerprintAndPicture(bool enableSignature,
            bool enableFingerprint,
            bool enablePicture,
            Guid ticketHeadId,
            long ticketNumber,
            long receiptNumber,
            Guid customerId,
            string customerName,
            string amount,
            string disclaimer,
            JpeggerCameraCaptureInformation fingerPrintCaptureInfo)
        {
            var modal = new CaptureSignatureFingerprintAndPictureViewModel(enableSignature,
                enableFingerprint,
                enablePicture,
                ticketHeadId,
                ticketNumber,
                receiptNumber,
                customerId,
                customerName,
                amount,
                disclaimer,
                fingerPrintCaptureInfo,
                null);

            return this.ViewModal(modal);
        }

        /// <summary>
        /// Passes every argument through unchanged. The two other long overloads call this same
        /// twelve-argument constructor with some values filled in.
        /// </summary>
        public ActionResult CaptureSignatureFingerprintAndPicture(bool enableSignature,
            bool enableFingerprint,
            bool enablePicture,
            Guid ticketHeadId,
            long ticketNumber,
            long receiptNumber,
            Guid customerId,
            string customerName,
            string amount,
            string disclaimer,
            JpeggerCameraCaptureInformation fingerPrintCaptureInfo,
            JpeggerCameraCaptureInformation signatureCaptureInfo)
        {
            var modal = new CaptureSignatureFingerprintAndPictureViewModel(enableSignature,
                enableFingerprint,
                enablePicture,
                ticketHeadId,
                ticketNumber,
                receiptNumber,
                customerId,
                customerName,
                amount,
                disclaimer,
                fingerPrintCaptureInfo,
                signatureCaptureInfo);

            return this.ViewModal(modal);
        }

        /// <summary>
        /// Opens the write-off dialog for the selected ticket ids, together with the write-off
        /// settings in data.
        /// </summary>
        public ActionResult MassTicketWriteOff(List<Guid> tktIds, MassTicketWriteOffDataModel data)
        {
            var modal = new MassTicketWriteOffViewModel(tktIds, data);
            return this.ViewModal(modal);
        }

        public ActionResult MassTicketWriteOffSearch()
        {
            return this.View(new MassTicketWriteOffSearchViewModel());
        }

        /// <summary>
        /// Shows the given settlement list in a modal dialog.
        /// </summary>
        public ActionResult SelectSettlement(List<SettlementInformation> settlementList)
        {
            return this.ViewModal(new SelectSettlementViewModel(settlementList));
        }

        /// <summary>
        /// Shows the breakdown of a line payment. The amounts and the includeDeduction flag go to
        /// the view model as given, and nothing is calculated here.
        /// </summary>
        public ActionResult PayLineOverview(decimal lineAmount, decimal roundAmount, decimal deductionAmount, decimal roundedCashPayment, bool includeDeduction)
        {
            return this.ViewModal(new PayLineOverviewViewModel(lineAmount, roundAmount, deductionAmount, roundedCashPayment, includeDeduction));
        }
    }
}
