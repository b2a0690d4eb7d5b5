/*
 * Drives the view for creating or editing one customer certificate. Each constructor stores the
 * certificate type to preselect, plus the loaded certificate if there is one, then starts two
 * background service calls for the customer and the certificate types. Once both return, the UI
 * callback stores the customer, fills the type list and builds Certificate; until then the
 * Save/Update and Scan actions stay disabled. Save hands persistence to Certificate and closes the
 * view when it succeeds. Scan builds a Jpegger capture request for the document camera, stamps the
 * print time and, if the selected type saves to customer certificates, runs the scan and records
 * the file name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Application = System.Windows.Application;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class EditCustomerCertificateViewModel : ViewModel, IViewModelExtended
    {
		/// <summary>
		/// Both fields are read only later, in LoadCertificate, after the async loads finish.
		/// _loadedCertificate is null when the create constructor was used.
		/// </summary>
		readonly CertificateInformation _loadedCertificate;
		readonly Guid _loadedCertTypeId;
		ObservableCollection<CertificateTypeListDataViewModel> _certificateTypeCollection = new ObservableCollection<CertificateTypeListDataViewModel>();

		#region Constructors
        /// <summary>
        /// Create mode: the type to preselect is given, but there is no existing certificate to
        /// copy.
        /// </summary>
        public EditCustomerCertificateViewModel(Guid custId, Guid certTypeId)
        {
            _loadedCertTypeId = certTypeId;
			LoadCertificateLists(custId);

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(), (a, o) => Certificate != null));
			// Scan, like Save, stays disabled until Certificate exists.
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Scan), false, (a, o) => Scan(), (a, o) => Certificate != null, visualResourceKey: "CODE.Framework-Icon-Save"));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(), visualResourceKey: "CODE.Framework-Icon-ClosePane"));
        }
		/// <summary>
		/// Edit mode: the customer and type are taken from the certificate passed in, whose values
		/// are copied onto Certificate later.
		/// </summary>
		public EditCustomerCertificateViewModel(CertificateInformation certificate)
		{
			_loadedCertificate = certificate;
			_loadedCertTypeId = certificate.CertificateTypeId;
			LoadCertificateLists(certificate.CustomerId);

			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Update), false, (a, o) => Save(), (a, o) => Certificate != null));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Scan), false, (a, o) => Scan(), (a, o) => Certificate != null, visualResourceKey: "CODE.Framework-Icon-Save"));
			Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => this.Cancel(), visualResourceKey: "CODE.Framework-Icon-ClosePane"));
		}
		#endregion Constructors

		#region Properties
		public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.EditCertificate); } }
		public string CustomerDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Customer); } }
		public string UserDisplay { get { return Helper.GetTextOptionsText(TextBindingName.User); } }
		public string OriginationYardDisplay { get { return Helper.GetTextOptionsText(TextBindingName.OriginationYard); } }
		public string IsRenewalDisplay { get { return Helper.GetTextOptionsText(TextBindingName.IsRenewal); } }
		public string NewDisplay { get { return Helper.GetTextOptionsText(TextBindingName.New); } }
		public string CertificateDisplay { get { return Helper.GetTextOptionsText(TextBindingName.Certificate); } }
		public string FirstNameDisplay { get { return Helper.GetTextOptionsText(TextBindingName.FirstName); } }
		public string MiddleNameDisplay { get { return Helper.GetTextOptionsText(TextBindingName.MiddleName); } }
		public string LastNameDisplay { get { return Helper.GetTextOptionsText(TextBindingName.LastName); } }
		public string CustomerNumberDisplay { get { return Helper.GetTextOptionsText(TextBindingName.CustomerNumber); } }
        public bool IsCancel { get; set; }
		public CustomerListInformation Customer { get; set; }
		public ObservableCollection<CertificateTypeListDataViewModel> CertificateTypeCollection
		{
			get { return _certificateTypeCollection; }
			set { _certificateTypeCollection = value; }
		}
		/// <summary>
		/// Null until the customer and type lists have loaded. The action predicates test for that.
		/// </summary>
		public CertificateListDataViewModel Certificate { get; set; }
		#endregion Properties

		#region Methods
		/// <summary>
		/// A null response means the service call failed outright. A failed response keeps the view
		/// open and shows the service's message. Only success closes the view.
		/// </summary>
		private void Save()
		{
			var response = Certificate.Save();

			if (response == null)
			{
				MessageBoxHelper.ShowError(Helper.GetTextOptionsText(TextBindingName.ErrorOccuredServiceCall));
				return;
			}
			if (response.Success)
			{
				Controller.CloseViewForModel(this);
				return;
			}
		    MessageBoxHelper.ShowError(response.FailureInformation);
		}
		private void SetCustomerInformation(CustomerListInformation customer)
		{
			Customer = customer;
			NotifyChanged("Customer");
		}
		/// <summary>
		/// The "as" cast yields null both for no reply and for a reply of another type; either way
		/// it is replaced with ServiceHelper.PopulateNullResponse's result, so the callback can
		/// read Success directly.
		/// </summary>
		private static GetCustomerListInformationResponse GetCustomerListInformation(GetCustomerListInformationRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomerListInformation(request)) as GetCustomerListInformationResponse;
			if (response == null)
				response = ServiceHelper.PopulateNullResponse<GetCustomerListInformationResponse>();
			return response;
		}
		/// <summary>
		/// The work is split into two server calls and one UI step so the calls can run off the UI
		/// thread while the results are applied on it.
		/// </summary>
		private void LoadCertificateLists(Guid custId)
		{
            // Create function delegates to server service calls
            Func<GetCustomerListInformationResponse> custResponse = () => GetCustomerListInformation(new GetCustomerListInformationRequest { Id = custId });
            Func<GetCertificateTypesResponse> certResponse = () => GetCertificateTypeList(new GetCertificateTypesRequest());

            // These are the UI updates to perform after the server calls have completed.
            Action<GetCustomerListInformationResponse, GetCertificateTypesResponse> updateUIAction = (r0, r1) =>
                                                                                                     {
                                                                                                         // The customer must load first, because
                                                                                                         // LoadCertificate, reached through
                                                                                                         // SetCertificateTypeCollection, reads Customer.Id.
                                                                                                         if (r0.Success)
                                                                                                             SetCustomerInformation(
                                                                                                                 r0.Customer);
                                                                                                         else
                                                                                                         {
                                                                                                             StatusMessageHelper
                                                                                                                 .Show(r0.FailureInformation,
                                                                                                                       ApplicationStatus.Error,DispatcherPriority.ApplicationIdle);
                                                                                                             // If the customer fails, the type list is never
                                                                                                             // filled and Certificate is never built, so the Save
                                                                                                             // and Scan actions stay disabled.
                                                                                                             return;
                                                                                                         }

                                                                                                         if (r1.Success)
                                                                                                             SetCertificateTypeCollection(
                                                                                                                 r1.CertificateTypes);
                                                                                                         else
                                                                                                             StatusMessageHelper.Show(r1.FailureInformation, ApplicationStatus.Error,DispatcherPriority.ApplicationIdle);
                                                                                                     };

            // Busy status is shown while the calls run; this method returns before any results
            // arrive.
            AsyncWorker.Execute(custResponse, certResponse, updateUIAction, null, ModelStatus.Busy);
			NotifyChanged("CertificateCollection");
		}
		private static GetCertificateTypesResponse GetCertificateTypeList(GetCertificateTypesRequest request)
		{
			var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificateTypes(request)) as GetCertificateTypesResponse;
			if (response == null)
				response = ServiceHelper.PopulateNullResponse<GetCertificateTypesResponse>();
			
			return response;
		}
		/// <summary>
		/// The collection is cleared and refilled in place, so bindings to the same instance see
		/// the change.
		/// </summary>
		private void SetCertificateTypeCollection(IEnumerable<CertificateTypeListInformation> certificateTypeCollection)
		{
			CertificateTypeCollection.Clear();
			// Duplicate ids are collapsed to their first entry, then sorted by Description. Three
			// entries with ids A, A, B become two view models.
			var certCollection = certificateTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c=>c.Description);
			foreach (var dataModel in certCollection)
			{
				var viewModel = new CertificateTypeListDataViewModel();
				Mapper.Map(dataModel, viewModel);
				CertificateTypeCollection.Add(viewModel);
			}
			// Certificate is built only after the type list exists, because its type selection
			// looks in that list.
			LoadCertificate();
		}

		private void LoadCertificate()
		{
			// The mapped copy of a loaded certificate comes after the initializer, so its own
			// CustomerId and CertificateTypeId replace the ones set here.
			Certificate = new CertificateListDataViewModel(CertificateTypeCollection, true)
			              	                      {
			              	                      	CustomerId = Customer.Id,
			              	                      	CertificateTypeId = _loadedCertTypeId
			              	                      };
			if (_loadedCertificate != null)
				Mapper.Map(_loadedCertificate, Certificate);
			// FirstOrDefault leaves the selection null when no loaded type has a matching id, for
			// example Guid.Empty.
			Certificate.SelectedCertificateType = Certificate.CertificateTypeCollection.FirstOrDefault(type => type.Id == Certificate.CertificateTypeId);
			// These two assignments come after the mapping, so every certificate leaves this
			// method marked new and Active, whether loaded or not.
			Certificate.IsNew = true;
			Certificate.Status = CertificateStatus.Active;
			NotifyChanged("Certificate");

            // Ensure certificate actions get checked.  We know the certificate is loaded now:
            InvalidateAllActions();
		}

        private void Scan()
        {
            SavePdf();
        }

        /// <summary>
        /// A new GUID identifies each capture. The request ties the scan to this certificate
        /// through ReferenceId and to the customer's name and number.
        /// </summary>
        private void SavePdf()
        {
            string guid = Guid.NewGuid().ToString();

            // The PDF name is the company, or last name then first name with no separator when
            // Company is empty, followed by the certificate number and a yyyyMMdd_hhmmss
            // timestamp, joined by underscores.
            var data = new JpeggerCameraCaptureInformation
            {
                CameraName = ComputerSettings.DocumentCamera,
                HasFileName = true,
                GuidId = guid,
                ReferenceId = Certificate.Id,
                IpAddress = YardOptions.JpeggerIpAddress,
                IpPort = YardOptions.JpeggerIpPort,
                CustomerNumber = Customer.CustomerNumber,
                Location = YardOptions.JpeggerLocationCode,
                EventCode = "CERTIFICATE",
                SpecifyJpeggerTable = "cust_certs",
                CustomerFirstName = Customer.FirstName,
                CustomerLastName = Customer.LastName,
                CertificationNumber = Certificate.CertificateNumber,
                CertificationDate = Certificate.DateCreated.ToString(),
				SingleFileDelete = false,
                FileName = string.Format("{0}_{1}_{2}.pdf", string.IsNullOrEmpty(Customer.Company) ? Customer.LastName + Customer.FirstName : Customer.Company, 
                                                            Certificate.CertificateNumber, 
                                                            DateTime.Now.ToString("yyyyMMdd_hhmmss"))
            };

            SingleFileCapture(data);
        }

        /// <summary>
        /// The print time is stamped first, whatever the selected type, so LastPrinted changes even
        /// when no scan follows.
        /// </summary>
        public void SingleFileCapture(JpeggerCameraCaptureInformation jpgInfo)
		{
			UpdatePrintDate();
			// Only types flagged SaveToCustCerts scan anything. With no type selected, nothing
			// beyond the print time happens.
			if (Certificate.SelectedCertificateType != null && Certificate.SelectedCertificateType.SaveToCustCerts)
			{
				// The file name is built again with the current time, replacing the one SavePdf
				// set.
				jpgInfo.FileName = string.Format("{0}_{1}_{2}.pdf", string.IsNullOrEmpty(Customer.Company) ? Customer.LastName + Customer.FirstName : Customer.Company, Certificate.CertificateNumber, DateTime.Now.ToString("yyyyMMdd_hhmmss"));

				SaveScanToCustCerts(jpgInfo);
                Certificate.SaveCertificateImage(jpgInfo.FileName);			
			}
        }

        private void SaveScanToCustCerts(JpeggerCameraCaptureInformation captureData)
		{
            // A failed camera scan only shows a status message; nothing is thrown to the caller.
            if (!Jpegger.JpeggerCameraScan(captureData))
            {
				StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ScanFailure), ApplicationStatus.Error, DispatcherPriority.ApplicationIdle);
            }
		}

		/// <summary>
		/// Setting LastPrinted also makes the certificate's actions check again whether they can
		/// run.
		/// </summary>
		private void UpdatePrintDate()
		{
			Certificate.LastPrinted = DateTime.Now;
		}
		#endregion Methods
    }
}
