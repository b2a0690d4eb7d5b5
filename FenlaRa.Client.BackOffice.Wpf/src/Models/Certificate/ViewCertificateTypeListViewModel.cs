/*
 * Shows the certificate types a ticket needs for one customer, and lets the user add, edit or
 * preview that customer's certificate for the selected type. The constructor copies the ids and
 * builds the actions, then requests the types from the back-office service through AsyncWorker. A
 * successful response rebuilds the collection and selects its first entry. Each selection change
 * re-evaluates the actions, and Add and Edit open other views; when those close without
 * cancelling, the whole list is reloaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using CODE.Framework.Core.Utilities.Extensions;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Customer;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class ViewCertificateTypeListViewModel : ViewModel
    {
        public Guid CustomerId;
        public Guid TicketId;
        public List<Guid> TypeIds;

        private CertificateTypeTicketDataModel _selectedCertificateType;
        private ObservableCollection<CertificateTypeTicketDataModel> _certificateTypeCollection = new ObservableCollection<CertificateTypeTicketDataModel>();

        public ViewCertificateTypeListViewModel(ViewCertificateTypeDataModel vmData)
        {
            CustomerId = vmData.CustomerId;
            Customer = vmData.CustomerName;
            TicketId = vmData.TicketId;
            TicketNumber = vmData.TicketNumber.ToString();
            TypeIds = vmData.TypeIds;

            Labels = new CertificateLabels();
            // LoadTypes runs last, after TypeIds and TicketId are set, because its request is
            // built from them.
            LoadActions();
            LoadTypes();
        }

        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.ViewCertificateTypes); }
        }

        public string CustomerDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Customer); }
        }

        public string TicketNumberDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.TicketNumber); }
        }

        public string NumberOfCertificateTypesDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.NumberOf) + " " + Helper.GetTextOptionsText(TextBindingName.CertificateTypes); }
        }

        public CertificateLabels Labels { get; set; }

        public string Customer { get; set; }

        public string TicketNumber { get; set; }
        public int CertificateTypesNeededCount
        {
            // Counts distinct type ids; SetCertificateTypeCollection already keeps one entry per
            // id, so for a loaded list this equals the item count.
            get { return CertificateTypeCollection.GroupBy(itm => itm.CertificateTypeInfo.Id).Count(); }
        }

        public ViewAction ViewRelatedCommoditiesCommand { get; set; } 

        public ObservableCollection<CertificateTypeTicketDataModel> CertificateTypeCollection
        {
            get { return _certificateTypeCollection; }
            set
            {
                _certificateTypeCollection = value;
                NotifyChanged("CertificateTypeCollection");
            }
        }

        public CertificateTypeTicketDataModel SelectedCertificateType
        {
            get { return _selectedCertificateType; }
            set
            {
                _selectedCertificateType = value;
                // Re-running every canDelegate here is what switches between Add and Edit as the
                // selected type does or does not have a customer certificate.
                InvalidateAllActions();
                NotifyChanged("SelectedCertificateType");
            }
        }

        public CertificateInformation RelatedCertificate { get; set; }
        public List<EnumsForBinding<CertificateStatus>> StatusList
        {
            get
            {
                // Each read calls EnumSupport again and returns a new list.
                return EnumSupport.GetEnumForBinding<CertificateStatus>();
            }
        }

        public List<EnumsForBinding<CertificateApplicationType>> ApplicationList
        {
            get
            {
                return EnumSupport.GetEnumForBinding<CertificateApplicationType>();
            }
        }

        private void Refresh()
        {
            LoadTypes();
        }

        private void LoadActions()
        {
            // Add needs a selection without a customer certificate, while Edit and ExaminePictures
            // need one with a certificate, so at most one of Add and Edit is enabled.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add),
                actionDelegate: (a, o) => AddCertificate(),
                canDelegate: (a, o) => SelectedCertificateType != null && SelectedCertificateType.CustomerRelatedCertificate == null));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit),
                actionDelegate: (a, o) => EditCertificate(),
                canDelegate: (a, o) => SelectedCertificateType != null && SelectedCertificateType.CustomerRelatedCertificate != null));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ExaminePictures),
                actionDelegate: (a, o) => ViewScans(),
                canDelegate: (a, o) => SelectedCertificateType != null && SelectedCertificateType.CustomerRelatedCertificate != null));

            // Close has no canDelegate and closes this view through the controller.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                    actionDelegate: (a, o) => Controller.CloseViewForModel(this),
                    brushResourceKey: "CODE.Framework-Icon-ClosePane"));

            // Kept out of Actions and exposed as a property for direct binding. It is enabled for
            // any non-null commodity list, even an empty one, which ViewCommodities then ignores.
            ViewRelatedCommoditiesCommand =  new ViewAction("View Commodities",
                                             actionDelegate: (a, o) => ViewCommodities(),
                                             canDelegate: (a, o) => SelectedCertificateType != null && SelectedCertificateType.RestrictedCommodities != null);

        }

        private void ViewCommodities()
        {
            if (SelectedCertificateType == null) return;
            if(!SelectedCertificateType.RestrictedCommodities.Any()) return;

            // Each item's string form is wrapped in newlines; items X and Y give a newline, X, two
            // newlines, Y and a newline.
            MessageBoxHelper.Show(SelectedCertificateType.RestrictedCommodities
                .Aggregate("", (current, next) => current + (Environment.NewLine) + next + (Environment.NewLine)));
        }

        private void AddCertificate()
        {
            if (SelectedCertificateType == null) return;

            ViewResultEventSinks sinks = new ViewResultEventSinks();
            // Types the customer provides open AddCustomerCertificate with the customer id and
            // type id. Other types open CertificateEdit with a new CertificateDataViewModel preset
            // to this type and marked as neither renewal nor application.
            if (SelectedCertificateType.CertificateTypeInfo.IsProvidedByCustomer)
            {
                // The flag passed to EditCertificateClosed selects which result model type is
                // tested when the view closes.
                sinks.ViewClosed += (a, o) => EditCertificateClosed(true, o);
                Controller.Action("Certificate", "AddCustomerCertificate",new {CustomerId, certificateTypeId = SelectedCertificateType.CertificateTypeInfo.Id } , sinks);
                return;
            }

            var viewModel = new CertificateDataViewModel(CustomerId)
            {
                SelectedCertificateType = SelectedCertificateType.CertificateTypeInfo,
                IsRenewal = false,
                IsApplication = false
            };

            sinks.ViewClosed += (a, o) => EditCertificateClosed(false, o);
            Controller.Action("Certificate", "CertificateEdit", new { viewModel }, sinks);
        }


        private void EditCertificate()
        {
            if (SelectedCertificateType == null) return;
            if (SelectedCertificateType.CustomerRelatedCertificate == null) return;

            var certificate = SelectedCertificateType.CustomerRelatedCertificate;
            // A certificate that has been printed is shown as a report preview instead of being
            // opened for editing.
            if (certificate.LastPrinted != null)
            {
                PreviewCertificate(certificate);
                return;
            }

            var sinks = new ViewResultEventSinks();

            if (SelectedCertificateType.CertificateTypeInfo.IsProvidedByCustomer)
            {
                // The customer edit view receives CertificateInformation, so the list entry is
                // converted first.
                var customerCertificateToEdit = certificate.ConvertToType<CertificateListInformation, CertificateInformation>();
                sinks.ViewClosed += (a, o) => EditCertificateClosed(true, o);
                Controller.Action("Certificate", "EditCustomerCertificate", new { customerCertificateToEdit }, sinks);
                return;
            }

            sinks.ViewClosed += (a, o) => EditCertificateClosed(false, o);
            // Certificates not provided by the customer are reopened by customer id and
            // certificate number.
            Controller.Action("Certificate", "CertificateEdit", new { CustomerId, CertificateNumber = certificate.CertificateNumber }, sinks);
        }

        /// <summary>
        /// The result model checked is EditCustomerCertificateViewModel when isCustomer is true and
        /// EditCertificateViewModel otherwise; a null or cancelled result skips the reload.
        /// </summary>
        private void EditCertificateClosed(bool isCustomer, ViewResultEventArgs args)
        {
            if (isCustomer)
            {
                var result = args.ViewResult.Model as EditCustomerCertificateViewModel;
                if (result == null || result.IsCancel) return;
            }
            else
            {
                var result = args.ViewResult.Model as EditCertificateViewModel;
                if (result == null || result.IsCancel) return;
            }

            // Refresh reloads all types from the service, which replaces the collection and resets
            // the selection to its first entry.
            Refresh();
        }

        private void ViewScans()
        {
            if (SelectedCertificateType.CustomerRelatedCertificate == null) return;
            // Looks up the customer number from the certificate's customer id; any exception from
            // the lookup or the picture viewer becomes a notification instead of propagating.
            try
            {
                Jpegger.ViewPictureByCustomerNumber(Helper.GetCustomerListInfo(SelectedCertificateType.CustomerRelatedCertificate.CustomerId).CustomerNumber);
            }
            catch (Exception)
            {
                Controller.Notification("View Pix unavailable.");
            }
        }

        private void PreviewCertificate(CertificateListInformation certificate)
        {
            var reportId = Guid.Empty;
            var type = SelectedCertificateType.CertificateTypeInfo.ApplicationType;
            // With no application type the method returns without showing any message.
            if (type == null) return;
            var report = new ReportQuickInformation();

            // Only BelmeVex maps to a report; any other type keeps the empty
            // ReportQuickInformation and ends in the "unable to preview" message.
            switch ((CertificateApplicationType)type)
            {
                case CertificateApplicationType.BelmeVex:
                    report = Helper.LoadInternalReport("CashTransactionCard");
                    break;
            }

            // If the loaded report is null or has an empty id, reportId stays empty and the
            // message below is shown.
            if (report != null && report.ReportId != Guid.Empty)
                reportId = report.ReportId;

            if (reportId == Guid.Empty)
            {
                MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.UnableToPreviewTheReport));
                return;
            }

            // Passes the certificate id as a Guid filter, and the picture database name from
            // YardOptions as a hidden text parameter.
            var parameters = new List<ReportParameterViewModel>
            {
                new ReportParameterViewModel { ParameterName = "CertificateId", GuidValue = certificate.Id, IsFilter = true, ParameterType = ReportParameterControlTypes.Guid },
                new ReportParameterViewModel { ParameterName = "JpeggerDatabase", IsFilter = true, TextValue = YardOptions.JpeggerDatabaseName, ParameterType = ReportParameterControlTypes.Hidden }
            };

            Helper.PreviewReportByIdPopUp(reportId, parameters);
        }

        private void SetCertificateTypeCollection(IEnumerable<CertificateTypeForTicketListInformation> certificateTypeCollection)
        {
            // Clearing and refilling the existing ObservableCollection keeps the same bound
            // instance, so the CertificateTypeCollection setter is not used here.
            CertificateTypeCollection.Clear();
            // Entries with the same type id keep only the first one, and the rest are ordered by
            // code: ids A, A, B with codes Z, Z, C yield B then A.
            foreach (var c in certificateTypeCollection.GroupBy(itm => itm.CertificateTypeInfo.Id).Select(itm => itm.First()).OrderBy(c => c.CertificateTypeInfo.Code))
            {
                var newItem = new CertificateTypeTicketDataModel()
                {
                    CertificateTypeInfo = c.CertificateTypeInfo.ConvertToType<CertificateTypeListInformation, CertificateTypeListDataViewModel>(),
                    CustomerHasValidType = c.CustomerHasValidType,
                    CustomerRelatedCertificate = c.CustomerRelatedCertificate,
                    RestrictsAllCommodities = c.RestrictsAllCommodities,
                    RestrictedCommodities = c.RestrictedCommodities,
                    PaymentRestriction = c.PaymentRestriction
                };
                CertificateTypeCollection.Add(newItem);
            }

            // Null when the response held no types, which disables every action that depends on a
            // selection.
            SelectedCertificateType = CertificateTypeCollection.FirstOrDefault();

            NotifyChanged("");
        }

        #region Calls to the business layer
        private static GetCertificateTypesForTicketResponse GetCertificateTypesForTicket(GetCertificateTypesForTicketRequest request)
        {
            // A null or differently typed response, made null by the as cast, is replaced by
            // ServiceHelper.PopulateNullResponse, and LoadTypes reads Success from whatever comes
            // back.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificateTypesForTicket(request)) as GetCertificateTypesForTicketResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetCertificateTypesForTicketResponse>();
        }
        #endregion

        #region Loading

        private void LoadTypes()
        {
            // The request filters by the type ids and ticket from construction, and the completion
            // delegate receives the response.
            AsyncWorker.Execute(() => GetCertificateTypesForTicket(new GetCertificateTypesForTicketRequest { Ids = TypeIds, TicketId = TicketId }),
                                    delegate(GetCertificateTypesForTicketResponse response)
            {
                if (response.Success)
                {
                    SetCertificateTypeCollection(response.CertificateTypes);
                }
                else
                {
                    // On failure the previous collection and selection stay unchanged and only a
                    // warning status is shown.
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Warning);
                }
            }, this);
        }
        #endregion
    }
}
