namespace FenlaRa.Client.BackOffice.Wpf.Controllers {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using CODE.Framework.Wpf.Mvvm;
    using Models.Certificate;
    using Models.Report;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.Information;

    /// <summary>
    /// Defines a class for using the mvvm pattern to operate on CertificateType modal dialoges
    /// </summary>
    /// <seealso cref="CODE.Framework.Wpf.Mvvm.Controller" />
    public class CertificateController: Controller {
        /// <summary>
        /// Controller action uses to show the Batch Print Certificate window
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult BatchPrint() {
            // Same View overload with false as the AchTransfer screen uses.
            return View(new BatchPrintCertificateViewModel(), false);
        }

        /// <summary>
        /// Controller action uses to open the Certificate Type List window
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult CertificateTypeList() {
            return View(new ListCertificateTypeViewModel());
        }

        /// <summary>
        /// Controller action uses to open the Certificate Type Edit window
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult CertificateTypeEdit(Guid id) {
            return View(new EditCertificateTypeViewModel(id));
        }

        /// <summary>
        /// Controller action uses to open the Certificate Type Edit window,
        /// starting in an add state
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult CertificateTypeAdd() {
            // Add reuses the edit view by name. Guid.Empty tells the edit view model to start a
            // new certificate type.
            return View("CertificateTypeEdit", new EditCertificateTypeViewModel(Guid.Empty));
        }

        /// <summary>
        /// Controller action uses to open the certificate List window
        /// </summary>
        /// <param name="custId">The customer identifier.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult CertificateList(Guid custId) {
            return View(new ListCertificateViewModel(custId));
        }

        /// <summary>
        /// Controller action uses to open the show certificates modal window
        /// </summary>
        /// <param name="custId">The customer identifier.</param>
        /// <param name="certs">The list of certificates to show.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult ViewCertificates(Guid custId, List<CertificateNeededInformation> certs) {
            return ViewModal(new ViewCertificatesViewModel(custId, certs));
        }

        /// <summary>
        /// Controller action uses to open the certificate Edit modal window
        /// </summary>
        /// <param name="custId">The customer identifier.</param>
        /// <param name="certNumber">The certificate number.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult CertificateEdit(Guid custId, string certNumber) {
            return ViewModal(new EditCertificateViewModel(custId, certNumber));
        }

        /// <summary>
        /// Controller action uses to open the certificate Edit modal window in an add mode
        /// </summary>
        /// <param name="custId">The customer identifier.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult CertificateAdd(Guid custId) {
            // Passing a null certificate number puts the shared CertificateEdit view into add
            // mode.
            return ViewModal("CertificateEdit", new EditCertificateViewModel(custId, null));
        }

        /// <summary>
        /// Controller action uses to open the certificate Edit modal window in a renew mode
        /// </summary>
        /// <param name="renewModel">The renew model.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult CertificateEdit(CertificateDataViewModel renewModel) {
            // This overload renews from an existing certificate model, rather than loading one by
            // customer id and number.
            return ViewModal(new EditCertificateViewModel(renewModel));
        }
        /// <summary>
        /// Controller action uses to open the Certificate Type Lookup window
        /// </summary>
        /// <returns>ActionResult.</returns>
        public ActionResult LookupCertificateType() {
            // A null list is passed when there are no preset options to restrict the lookup to.
            return ViewModal(new LookupCertificateTypeViewModel(null));
        }

        /// <summary>
        /// Controller action uses to open the Certificate Type Lookup window
        /// </summary>
        /// <param name="availableOptions">collection of objects that are available to lookup</param>
        /// <returns>ActionResult.</returns>
        public ActionResult LookupCertificateType(ObservableCollection<ReportParameterOptionViewModel> availableOptions) {
            return ViewModal(new LookupCertificateTypeViewModel(availableOptions));
        }

        /// <summary>
        /// Controller action uses to open the Add Customer Cert window
        /// </summary>
        /// <param name="custId">The customer identifier.</param>
        /// <param name="certTypeId">The certificate type identifier.</param>
        /// <returns>Certificate Control.</returns>
        public ActionResult AddCustomerCertificate(Guid custId, Guid certTypeId) {
            // Add and edit of a customer certificate share the CustomerCertificateEdit view. The
            // add path is keyed by customer and certificate type.
            return ViewModal("CustomerCertificateEdit", new EditCustomerCertificateViewModel(custId, certTypeId));
        }

        /// <summary>
        /// Controller action uses to open the Edit Customer Cert window
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <returns>Certificate window control.</returns>
        public ActionResult EditCustomerCertificate(CertificateInformation certificate) {
            // The edit path is built from an existing CertificateInformation instead of ids.
            return ViewModal("CustomerCertificateEdit", new EditCustomerCertificateViewModel(certificate));
        }

     
        /// <summary>
        /// Controller action uses to open the View Certificate Type window
        /// </summary>
        /// <param name="vmData">The certificate type.</param>
        /// <returns>ActionResult.</returns>
        public ActionResult ViewCertificateType(ViewCertificateTypeDataModel vmData) {
            return ViewModal(new ViewCertificateTypeListViewModel(vmData));
        }

        /// <summary>
        /// Controller action uses to open the Scan modal window
        /// </summary>
        /// <param name="model">Prefilled model</param>
        /// <param name="closeAction">Action to take when scan completes</param>
        /// <returns>ActionResult.</returns>
        public ActionResult ScanCertificate(CertificateDataViewModel model, Action closeAction) {
            // The closeAction passed in is handed to the scan view model to run when the scan
            // finishes.
            return ViewModal(new ScanCertificateViewModel(model, closeAction));
        }
    }
}
