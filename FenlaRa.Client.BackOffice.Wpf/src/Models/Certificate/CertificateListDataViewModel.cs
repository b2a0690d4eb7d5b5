/*
 * View model for one certificate row in a customer's certificate list. It holds the certificate's
 * fields and builds commands that open edit, renew and scan views, preview a report, and save
 * customer-provided certificates through the back-office service. Choosing a certificate type
 * fills in CertificateTypeId, shows the action buttons and may work out a default expiration date.
 * The IsLoaded and ActionButtonsVisibility setters raise change notices for the visibility
 * properties that depend on them. Views opened through Controller.Action call RefreshData when
 * they close, which runs the owner's Refresh delegate.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Models.User;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Controller = CODE.Framework.Wpf.Mvvm.Controller;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
	using Helpers = FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
	public class CertificateListDataViewModel : StandardViewModel
	{
		/// <summary>
		/// typeList becomes CertificateTypeCollection, which LoadType searches later. When
		/// loadActionsLabels is false, no commands are built, so every command property and Labels
		/// stay null.
		/// </summary>
		public CertificateListDataViewModel(ObservableCollection<CertificateTypeListDataViewModel> typeList = null, bool loadActionsLabels = false)
		{
			Id = Guid.Empty;
			CustomerId = Guid.Empty;
			Customer = string.Empty;
			User = FenlaRaPrincipal.CurrentUserName;
			CertificateTypeId = Guid.Empty;
			// The SelectedCertificateType setter stores null and returns at once, so this neither
			// changes CertificateTypeId nor shows the action buttons.
			SelectedCertificateType = null;
			CertificateType = string.Empty;
			CertificateNumber = string.Empty;
			// DateCreated must be set before a type is chosen, because the SelectedCertificateType
			// setter adds the type's expiration period to it.
			DateCreated = DateHelper.Now();
			LastModifiedDate = DateHelper.Now();
			LastPrinted = null;
			ExpirationDate = null;
			BatchPrint = false;
			Status = CertificateStatus.Pending;
			Yard = YardOptions.YardName;

			CertificateTypeCollection = typeList;

			if (loadActionsLabels)
			{
				LoadActionsAndLabels();
			}
		}

		private bool _isLoaded;
		/// <summary>
		/// True once the certificate has been saved or loaded. The setter raises notices for the
		/// four properties computed from it, so bound buttons update.
		/// </summary>
		public bool IsLoaded
		{
			get { return _isLoaded; }
			set
			{
				_isLoaded = value;
				NotifyChanged(() => Editable);
				NotifyChanged(() => ViewButtonVisibility);
				NotifyChanged(() => CustomerProvidedButtonsVisibility);
				NotifyChanged(() => ScanCertificateButtonVisibility);
			}
		}

		/// <summary>
		/// Reads SelectedCertificateType.IsProvidedByCustomer, so a type must be selected before
		/// this is read.
		/// </summary>
		public bool Editable
		{
			get { return !IsLoaded && !SelectedCertificateType.IsProvidedByCustomer; }
		}

		/// <summary>
		/// False when no type is selected; true only for types whose number the customer provides.
		/// </summary>
		public bool EditCertNumber
		{
			get { return SelectedCertificateType != null && SelectedCertificateType.IsProvidedByCustomer; }
		}
		
		public ViewAction ViewScansCommand { get; set; }
		public ViewAction EditCommand { get; set; }
		public ViewAction ViewCertificateCommand { get; set; }
		public ViewAction SaveCommand { get; set; }
		public ViewAction RenewCommand { get; set; }
		private ViewAction _saveScanCommand;
		/// <summary>
		/// The setter raises a change notice because the command is replaced after construction and
		/// its caption depends on IsScan.
		/// </summary>
		public ViewAction SaveScanCommand
		{
			get { return _saveScanCommand; }
			set
			{
				_saveScanCommand = value;
				NotifyChanged(() => SaveScanCommand);
			}
		}

		/// <summary>
		/// The owner of this row assigns these delegates. RefreshData calls Refresh only when it
		/// has been set. ScanCertificate calls ClearScanner before it opens the scan view and
		/// passes ReloadScanner into the controller action.
		/// </summary>
		public Action Refresh;
		public Action ReloadScanner;
		public Action ClearScanner;

		public CertificateLabels Labels { get; set; }

		/// <summary>
		/// Each command only wraps a private method of this class. Captions come from the text
		/// options. The scan caption is chosen once, from IsScan as it stands when this runs.
		/// </summary>
		private void LoadActionsAndLabels()
		{
			ViewScansCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewScans), false,
				(a, o) =>
				{
					ViewScans();
				});
			EditCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false,
				(a, o) =>
				{
					Edit();
				});
			ViewCertificateCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.ViewCertificate), false,
				(a, o) =>
				{
					PreviewCertificate();
				});

			RenewCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Renew), false,
				(a, o) =>
				{
					Renew();
				});
			SaveCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false,
				(a, o) =>
				{
					SaveNew();
				});
			SaveScanCommand = new ViewAction(IsScan ? Helper.GetTextOptionsText(TextBindingName.Rescan) : Helper.GetTextOptionsText(TextBindingName.ScanCertificate), false,
				(a, o) =>
				{
					ScanCertificate();
				});
			Labels = new CertificateLabels();
		}

		/// <summary>
		/// Synchronous form of SaveNew. It returns null when the type is not customer-provided or
		/// when no number can be found (a message is shown in the second case). Otherwise it
		/// returns the service response, which SaveCertificate never leaves null.
		/// </summary>
		public SaveCertificateResponse Save()
		{
			if (!SelectedCertificateType.IsProvidedByCustomer)
			{
				return null;
			}
			// An empty number is filled from the type's default numbering. For example,
			// Auto_Generate takes the next certificate number; if that still yields nothing, the
			// check below stops the save.
			if (string.IsNullOrEmpty(CertificateNumber))
			{
				if (SelectedCertificateType.DefaultNumberType != null)
				{
					CertificateNumber = SetCertificateNumber();
				}
			}
			if (string.IsNullOrEmpty(CertificateNumber))
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.PermitRequired));
				return null;
			}

			// Keeps an existing Id so repeated saves of this row send the same Id. Only a row with
			// an empty Id gets a new one.
			Id = Id != Guid.Empty ? Id : Guid.NewGuid();
			return SaveCertificate(new SaveCertificateRequest
			{
				Certificate = new CertificateInformation
				{
					Id = Id, 
					CustomerId = CustomerId,
					UserId = FenlaRaPrincipal.CurrentUserId,
					CertificateTypeId = CertificateTypeId,
					CertificateNumber = CertificateNumber,
					DateCreated = DateHelper.Now(),
					LastModifiedDate = DateHelper.Now(),
					LastPrinted = null,
					ExpirationDate = ExpirationDate,
					Status = (int) Status,
					IssuingYardId = YardOptions.YardId,
					IsRenewal = false,
					IsApplication = IsApplication
				}
			});
		}

		/// <summary>
		/// Stops with an error status when OCR scanning is switched off. Otherwise it opens the
		/// scan view with a new model marked Active and printed now. A fresh Id is given only to
		/// that model; this row's Id is left as it is.
		/// </summary>
		private void ScanCertificate()
		{
			if (!ComputerSettings.OcrScannerEnabled)
			{
				Helpers.StatusMessageHelper.Show("No OCR scanner configured!", ApplicationStatus.Error);
				return;
			}
			ClearScanner.Invoke();
			var model = new CertificateDataViewModel(CustomerId)
							{
								Id=Id == Guid.Empty ? Guid.NewGuid() : Id,
								CertificateTypeId = CertificateTypeId,
								Status = CertificateStatus.Active,
								ExpirationDate = ExpirationDate,
								CertificateNumber = CertificateNumber,
								LastPrinted= DateTime.Now
							};

			var result = Controller.Action("Certificate", "ScanCertificate", new { model, reloadScanner = ReloadScanner });
			// Only a ViewResult exposes ViewClosed; for any other result no refresh is hooked up.
			var viewResult = result.Result as ViewResult;
			if(viewResult != null)
				{
					viewResult.ViewClosed += (s, e) =>
					{
						RefreshData(true);
					};
				}
		}

		/// <summary>
		/// Applies the same checks as Save, then runs the service call through AsyncWorker with
		/// this model and ModelStatus.Saving. The handler below sees the response.
		/// </summary>
		private void SaveNew()
		{
			if (!SelectedCertificateType.IsProvidedByCustomer)
			{
				return;
			}
			if (string.IsNullOrEmpty(CertificateNumber))
			{
				if (SelectedCertificateType.DefaultNumberType != null)
				{
					CertificateNumber = SetCertificateNumber();
				}
			}
			if (string.IsNullOrEmpty(CertificateNumber))
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.PermitRequired));
				return;
			}

			Id = Id != Guid.Empty ? Id : Guid.NewGuid();
			AsyncWorker.Execute(() =>
								SaveCertificate(new SaveCertificateRequest
					{
						Certificate = new CertificateInformation
						{
							Id = Id, 
							CustomerId = CustomerId,
							UserId = FenlaRaPrincipal.CurrentUserId,
							CertificateTypeId = CertificateTypeId,
							CertificateNumber = CertificateNumber,
							DateCreated = DateHelper.Now(),
							LastModifiedDate = DateHelper.Now(),
							LastPrinted = null,
							ExpirationDate = ExpirationDate,
							BatchPrint = BatchPrint,
							Status = (int) Status,
							IssuingYardId = YardOptions.YardId,
							IsRenewal = false,
							IsApplication = IsApplication
						}
					}),
				response =>
				{
					if (response.Success)
					{
						Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Saved));
						// Once this is true, Editable is false, the customer-provided buttons
						// collapse and the view button appears if the action buttons are visible.
						IsLoaded = true;
					}
					else
					{
						Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
					}
				}, this, ModelStatus.Saving);
		}
		/// <summary>
		/// When the service returns null or an object of another type, PopulateNullResponse
		/// supplies a response, so callers read Success directly. The other private service
		/// wrappers follow the same pattern.
		/// </summary>
		private static SaveCertificateResponse SaveCertificate(SaveCertificateRequest request)
		{
			return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCertificate(request)) as SaveCertificateResponse ?? ServiceHelper.PopulateNullResponse<SaveCertificateResponse>();
		}

		private static SaveCertificateImageResponse SaveCertificateImage(SaveCertificateImageRequest request)
		{
			return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCertificateImage(request)) as SaveCertificateImageResponse ?? ServiceHelper.PopulateNullResponse<SaveCertificateImageResponse>();
		}

		/// <summary>
		/// The image is linked to this row's Id, so Id should already be set, for example by a
		/// save.
		/// </summary>
		private void SaveImage(byte[] img)
		{
			var image = new CertificateImageInformation { CertificateId = Id , CertificateImage = img};
			AsyncWorker.Execute(() =>
								SaveCertificateImage(new SaveCertificateImageRequest{ CertificateImage = image}),
				response =>
				{
					if (response.Success)
					{
						Helpers.StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Saved));
					}
					else
					{
						Helpers.MessageBoxHelper.ShowError(response.FailureInformation);
					}
				}, this, ModelStatus.Saving);
		}

		/// <summary>
		/// Reads the file into bytes and hands them to SaveImage, which saves them in the
		/// background.
		/// </summary>
		public void SaveCertificateImage(string filename)
		{
			var certImage = GetCertificateImage(filename);

			SaveImage(certImage);
		}

		/// <summary>
		/// Any exception while reading the file returns null instead of raising it.
		/// </summary>
		private byte[] GetCertificateImage(string fileName)
		{
			try
			{
				return Helper.GetByteArrayFromFile(fileName);
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Opens CertificateEdit with a model that copies this row's type, number, batch-print
		/// flag, status and application flag, marked as not a renewal. The list refreshes when the
		/// view closes.
		/// </summary>
		private void Edit()
		{
			var model = new CertificateDataViewModel(CustomerId)
							{
								CertificateTypeId = CertificateTypeId,
								CertificateNumber = CertificateNumber,
								BatchPrint = BatchPrint,
								Status = Status,
								IsRenewal = false,
								IsApplication = IsApplication
							};

			var result = Controller.Action("Certificate", "CertificateEdit", new { model });
			var viewResult = result.Result as ViewResult;
			if(viewResult != null)
				{
					viewResult.ViewClosed += (s, e) =>
					{
						RefreshData();
					};
				}
		}

		/// <summary>
		/// Like Edit, but marked as a renewal with LastPrinted set to now. Unlike RenewCertificate,
		/// it does not first mark the current certificate Inactive.
		/// </summary>
		private void Renew()
		{
			var model = new CertificateDataViewModel(CustomerId)
							{
								CertificateTypeId = CertificateTypeId,
								CertificateNumber = CertificateNumber,
								BatchPrint = BatchPrint,
								Status = Status,
								IsRenewal = true,
								IsApplication = IsApplication,
								LastPrinted= DateHelper.Now()
							};

			
			var result = Controller.Action("Certificate", "CertificateEdit", new { model });
			var viewResult = result.Result as ViewResult;
			if(viewResult != null)
				{
					viewResult.ViewClosed += (s, e) =>
					{
						RefreshData();
					};
				}
		}

		/// <summary>
		/// Does nothing when the owner has not assigned Refresh.
		/// </summary>
		public void RefreshData(bool reloadScanner = false)
		{
			if (Refresh != null)
			{
				Refresh.Invoke();
			}
		}

		/// <summary>
		/// Any failure, including the customer lookup, becomes a notification instead of an
		/// exception.
		/// </summary>
		private void ViewScans()
		{
			try
			{
				Jpegger.ViewPictureByCustomerNumber(Helper.GetCustomerListInfo(CustomerId).CustomerNumber);
			}
			catch (Exception)
			{
				Controller.Notification("View Pix unavailable.");
			}
		}

		/// <summary>
		/// A type with no application type falls back to showing the customer's scans.
		/// Texas_Compliance is the only type mapped to a report: applications use
		/// TexasDPSApplication, anything else uses CashTransactionCard. For other types, tx stays
		/// the newly created object, so reportId remains empty unless its ReportId is set, and the
		/// NoCertificate message is shown.
		/// </summary>
		private void PreviewCertificate(bool withActions = false)
		{
			var reportId = Guid.Empty;
			if ((SelectedCertificateType.ApplicationType) == null)
			{
				ViewScans();
				return;
			}

			var tx = new ReportQuickInformation();
			switch (SelectedCertificateType.ApplicationType.Value)
			{
				case (int) CertificateApplicationType.Texas_Compliance:
					tx = IsApplication ? Helper.LoadInternalReport("TexasDPSApplication") : Helper.LoadInternalReport("CashTransactionCard");
					break;
			}

			if (tx != null && tx.ReportId != Guid.Empty)
			{
				reportId = tx.ReportId;
			}

			if (reportId == Guid.Empty)
			{
				MessageBoxHelper.Show(Helper.GetTextOptionsText(TextBindingName.NoCertificate));
				return;
			}

			// The report is filtered by this row's Id through a hidden parameter. It also receives
			// the yard's picture database name.
			var parameters = new List<ReportParameterViewModel>
			{
				new ReportParameterViewModel
				{
					ParameterName = "CertificateId",
					GuidValue = Id,
					IsFilter = true,
					ParameterType = ReportParameterControlTypes.Hidden
				},
				new ReportParameterViewModel
				{
					ParameterName = "JpeggerDatabase",
					IsFilter = true,
					TextValue = YardOptions.JpeggerDatabaseName,
					ParameterType = ReportParameterControlTypes.DatabaseList
				}
			};

			// Adds popup actions: Renew always, and CashCard only for an application that has no
			// certificate yet. Each action closes the popup before it runs.
			if (withActions)
			{
				var internalActions = new List<ViewAction>();

				var clm = new ListCertificateViewModel(CustomerId);
				Mapper.Map(this, clm);

				internalActions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Renew), false, (a, o) =>
				{
					Controller.CloseViewForModel(a.ActionViewModel);
					RenewCertificate(a, o);
				}, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Folder", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, "RenewCertificate"));
				if (IsApplication && CreateCertificateAvailable())
				{
					internalActions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CashCard), false, (a, o) =>
					{
						Controller.CloseViewForModel(a.ActionViewModel);
						CreateCashCard(a, o);
					}, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, "CreateCashCard"));
				}

				Helper.PreviewReportByIdPopUp(reportId, parameters, internalActions);
				return;
			}

			Helper.PreviewReportByIdPopUp(reportId, parameters);


		}

		/// <summary>
		/// Asks the service for a certificate issued from this application, by number and Id. It
		/// returns true only when the call succeeds and finds none; a failed call returns false,
		/// which hides the cash card action.
		/// </summary>
		private bool CreateCertificateAvailable()
		{
			var result = GetCertificateForApplication(
				new GetCertificateForApplicationRequest { CertificateNumber = CertificateNumber, ApplicationId = Id });

			return result.Success && result.Certificate == null;
		}

		/// <summary>
		/// First marks the existing certificate Inactive, matched by number because
		/// UpdateBasedOnNumber is true. Only if that succeeds does it open CertificateEdit with a
		/// Pending renewal model; on failure it shows the error and opens no view.
		/// </summary>
		public void RenewCertificate(IViewAction a, object o)
		{
			var edit = new List<CertificateShortListInformation>
			{
				new CertificateShortListInformation
				{
					Id = Id,
					CustomerId = CustomerId,
					CertificateTypeId = CertificateTypeId,
					CertificateNumber = CertificateNumber,
					LastModifiedDate = LastModifiedDate,
					ExpirationDate = ExpirationDate,
					BatchPrint = BatchPrint,
					IsApplication = IsApplication,
					Status = (int) CertificateStatus.Inactive
				}
			};

			var response = UpdateCertificateListData(new UpdateCertificateListDataRequest
			{
				Certificates = edit,
				UpdateBasedOnNumber = true
			});

			if (response.Success)
			{
				var model = new CertificateDataViewModel(CustomerId)
				{
					CertificateTypeId = CertificateTypeId,
					CertificateNumber = CertificateNumber,
					BatchPrint = BatchPrint,
					Status = CertificateStatus.Pending,
					IsRenewal = true,
					IsApplication = IsApplication
				};


				var result = Controller.Action("Certificate", "CertificateEdit", new { model });
				var viewResult = result.Result as ViewResult;
				if (viewResult != null)
				{
					viewResult.ViewClosed += (s, e) => RefreshData();
				}
			}
			else
			{
				MessageBoxHelper.ShowError(response.FailureInformation);
			}
		}

		/// <summary>
		/// Loads the application by Id, copies it into a new certificate record and saves that as
		/// the cash card. On success it calls Refresh, so the owner must have assigned that
		/// delegate.
		/// </summary>
		public void CreateCashCard(IViewAction a, object o)
		{
			var application = GetCertificate(
				new GetCertificateRequest{Id = Id});
			if (application.Success)
			{
				var cert = new CertificateInformation();
				// The excluded fields are not copied, so the new record does not take the
				// application's Id, creation date, application flag, print date or status. Those
				// keep the defaults of a new CertificateInformation.
				Mapper.Map(application.Certificate, cert,new MappingOptions
				{
					ExcludedFields = new List<string> {"Id", "DateCreated", "IsApplication", "LastPrinted", "LastModified", "Status"}
				});
				var response = SaveCertificate(
					new SaveCertificateRequest { Certificate = cert});
				if (response.Success)
				{
					Helpers.StatusMessageHelper.Show("Cash card created successfully");
					Refresh();	
				}
				else
				{
					MessageBoxHelper.ShowError(response.FailureInformation);
				}
			}
			else
			{
				MessageBoxHelper.Show(application.FailureInformation);
			}
		}

		private static UpdateCertificateListDataResponse UpdateCertificateListData(UpdateCertificateListDataRequest request)
		{
			return new ServiceHelper().Call<IBackOfficeService>(service => service.UpdateCertificateListData(request)) as UpdateCertificateListDataResponse ?? ServiceHelper.PopulateNullResponse<UpdateCertificateListDataResponse>();
		}

		private static GetCertificateForApplicationResponse GetCertificateForApplication(GetCertificateForApplicationRequest request)
		{
			return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificateForApplication(request)) as GetCertificateForApplicationResponse ?? ServiceHelper.PopulateNullResponse<GetCertificateForApplicationResponse>();
		}
		private static GetCertificateResponse GetCertificate(GetCertificateRequest request)
		{
			return new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificate(request)) as GetCertificateResponse ?? ServiceHelper.PopulateNullResponse<GetCertificateResponse>();
		}

		/// <summary>
		/// Picks the type that matches CertificateTypeId, or else the first in the collection. An
		/// empty collection gives null, which the setter ignores. CertificateTypeCollection must be
		/// assigned before this is called.
		/// </summary>
		public void LoadType()
		{
			SelectedCertificateType = CertificateTypeCollection.FirstOrDefault(type => type.Id == CertificateTypeId) ??
			                              CertificateTypeCollection.FirstOrDefault();
		}

		private CertificateTypeListDataViewModel _selectedCertificateType;
		/// <summary>
		/// For a non-null type, the setter syncs CertificateTypeId and makes the action buttons
		/// visible. A default expiration is computed only when the type has both an expiration unit
		/// and a length and ExpirationDate is still null, so an existing date is never overwritten.
		/// For example, Weeks with TimeToExpiration 2 gives DateCreated plus 14 days, with the time
		/// of day cut off by Date. An unlisted unit leaves ExpirationDate null.
		/// </summary>
		public CertificateTypeListDataViewModel SelectedCertificateType
		{
			get { return _selectedCertificateType; }
			set
			{
				_selectedCertificateType = value;
				if (_selectedCertificateType == null)
				{
					return;
				}
				NotifyChanged(() => Editable);
				NotifyChanged(() => EditCertNumber);
				CertificateTypeId = _selectedCertificateType.Id;
				ActionButtonsVisibility = Visibility.Visible;

				//set expiration date
				if (_selectedCertificateType.ExpirationDateType == null ||
				    _selectedCertificateType.TimeToExpiration == null)
				{
					return;
				}
				if (ExpirationDate != null)
				{
					return;
				}
				var time = (int) _selectedCertificateType.TimeToExpiration;
				switch ((DateFormatType) _selectedCertificateType.ExpirationDateType.Value)
				{
					case DateFormatType.Days:
						ExpirationDate = DateCreated.AddDays(time).Date;
						break;
					case DateFormatType.Weeks:
						ExpirationDate = DateCreated.AddDays(time*7).Date;
						break;
					case DateFormatType.Months:
						ExpirationDate = DateCreated.AddMonths(time).Date;
						break;
					case DateFormatType.Years:
						ExpirationDate = DateCreated.AddYears(time).Date;
						break;
				}
				NotifyChanged(() => ExpirationDate);
			}
		}

		/// <summary>
		/// Returns null when no type is selected. An existing number is kept. Customer_Number uses
		/// the customer's number. Drivers_License fills the number only when the customer has an ID
		/// type and a non-empty ID number; otherwise the number stays empty and callers then show
		/// the PermitRequired message. The customer is looked up even for Auto_Generate.
		/// </summary>
		private string SetCertificateNumber()
		{
			if (SelectedCertificateType == null)
			{
				return null;
			}
			if (string.IsNullOrEmpty(CertificateNumber))
			{
				if (_selectedCertificateType.DefaultNumberType != null)
				{
					var customer = Helper.GetCustomerListInfo(CustomerId);
					switch ((CertificateNumberType) _selectedCertificateType.DefaultNumberType)
					{
						case CertificateNumberType.Auto_Generate:
							CertificateNumber = Helper.GetNextNumber(NextNumberType.Certificate).ToString();
							break;
						case CertificateNumberType.Customer_Number:
							CertificateNumber = customer.CustomerNumber;
							break;
						case CertificateNumberType.Drivers_License:
							if (customer.IdTypeUdlvId != null && !string.IsNullOrEmpty(customer.IdNumber))
							{
								CertificateNumber = customer.IdNumber;
							}
							break;
						default:
							break;
					}
				}
			}
			NotifyChanged(() => CertificateNumber);
			return CertificateNumber;
		}

		public ObservableCollection<CertificateTypeListDataViewModel> CertificateTypeCollection { get; set; }

		/// <summary>
		/// Collapsed until a type is selected. The setter notifies every visibility computed from
		/// it; the rescan property is notified by its name string.
		/// </summary>
		private Visibility _actionButtonsVisibility = Visibility.Collapsed;
		public Visibility ActionButtonsVisibility
		{
			get { return _actionButtonsVisibility; }
			set
			{
				_actionButtonsVisibility = value;
				NotifyChanged(() => ActionButtonsVisibility);
				NotifyChanged(() => EditButtonsVisibility);
				NotifyChanged(() => RenewButtonVisibility);
				NotifyChanged(() => ViewButtonVisibility);
				NotifyChanged(() => CustomerProvidedButtonsVisibility);
				NotifyChanged(() => ScanCertificateButtonVisibility);
				NotifyChanged("RescanButtonVisibility");
			}
		}

		/// <summary>
		/// Visible only when the action buttons are visible, the row is not a scan and the type is
		/// not customer-provided. With no type selected, the type check is skipped.
		/// </summary>
		public Visibility EditButtonsVisibility
		{
			get
			{
				bool enable = ActionButtonsVisibility == Visibility.Visible && !IsScan;
				if (SelectedCertificateType != null)
				{
					enable = enable && !SelectedCertificateType.IsProvidedByCustomer;
				}
				return enable ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public Visibility RenewButtonVisibility
		{
			get
			{
				bool enable = ActionButtonsVisibility == Visibility.Visible && !IsScan;
				if (SelectedCertificateType != null)
				{
					enable = enable && !SelectedCertificateType.IsProvidedByCustomer;
				}
				return enable ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Appears only after a save or load, through IsLoaded, and only while the action buttons
		/// are visible.
		/// </summary>
		public Visibility ViewButtonVisibility
		{
			get { return ActionButtonsVisibility == Visibility.Visible && IsLoaded ? Visibility.Visible : Visibility.Collapsed; }
		}

		/// <summary>
		/// Does not depend on ActionButtonsVisibility. It is visible while the row is not loaded
		/// and either no type is selected or the type is customer-provided.
		/// </summary>
		public Visibility CustomerProvidedButtonsVisibility
		{
			get
			{
				bool enable = !IsLoaded;
				if (SelectedCertificateType != null)
				{
					enable = enable && SelectedCertificateType.IsProvidedByCustomer;
				}
				return enable ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Visible, with the action buttons showing, when the row is not yet loaded, or when it is
		/// loaded and is a scan. A loaded row that is not a scan hides the button.
		/// </summary>
		public Visibility ScanCertificateButtonVisibility
		{
			get
			{
				bool enable = ActionButtonsVisibility == Visibility.Visible && (IsLoaded && IsScan || !IsLoaded);
				return enable ? Visibility.Visible : Visibility.Collapsed;
			}
		}

		public Guid Id { get; set; }
		public Guid CustomerId { get; set; }
		public string Customer { get; set; }
		public string User { get; set; }
		private Guid _certificateTypeId;
		public Guid CertificateTypeId
		{
			get { return _certificateTypeId; }
			set
			{
				_certificateTypeId = value;
			}
		}

		public string CertificateType { get; set; }
		public string CertificateNumber { get; set; }
		public DateTime DateCreated { get; set; }
		public DateTime LastModifiedDate { get; set; }
		public string LastModifiedDisplay
		{
			get { return LastModifiedDate.ToShortDateString(); }
		}
		public bool BatchPrint { get; set; }
		public bool IsScan { get; set; }
		/// <summary>
		/// Builds a new list on every read.
		/// </summary>
		public List<EnumsForBinding<CertificateStatus>> StatusList
		{
			get { return EnumSupport.GetEnumForBinding<CertificateStatus>(); }
		}
		private CertificateStatus _status;

		/// <summary>
		/// The setter notifies IsActive, which is true for every status except Inactive, Pending
		/// included.
		/// </summary>
		public CertificateStatus Status
		{
			get { return _status; }
			set
			{
				_status = value;
				NotifyChanged(() => IsActive);
			}
		}

		public bool IsActive
		{
			get { return Status != CertificateStatus.Inactive; }
		}

		private bool _isNew;
		/// <summary>
		/// IsNew and IsRenewal mirror each other: setting one writes the opposite value into the
		/// other's backing field and raises notices for both. Until one of them is set, both read
		/// false.
		/// </summary>
		public bool IsNew
		{
			get { return _isNew; }
			set
			{
				_isNew = value;
				_isRenewal = !value;
				NotifyChanged(() => IsNew);
				NotifyChanged(() => IsRenewal);
			}
		}
		private bool _isRenewal;

		public bool IsRenewal
		{
			get { return _isRenewal; }
			set
			{
				_isRenewal = value;
				_isNew = !value;
				NotifyChanged(() => IsRenewal);
				NotifyChanged(() => IsNew);
			}
		}

		public Visibility ApplicationVisibility
		{
			get { return IsApplication ? Visibility.Visible : Visibility.Collapsed; }
		}
		private bool _isApplication;
		
		public bool IsApplication
		{
			get { return _isApplication; }
			set
			{
				_isApplication = value;
				NotifyChanged(() => IsApplication);
				NotifyChanged(() => ApplicationVisibility);
			}
		}

		public DateTime? LastPrinted { get; set; }
		/// <summary>
		/// Shows a "/ /" placeholder when the row has never been printed; otherwise the short date
		/// in the current culture.
		/// </summary>
		public string LastPrintedDisplay
		{
			get
			{
				if(LastPrinted == null)
				{
					return "/ /";
				}
				return ((DateTime)LastPrinted).ToShortDateString();
			}
		}

		private DateTime? _expirationDate;
		public DateTime? ExpirationDate
		{
			get { return _expirationDate; }
			set
			{
				_expirationDate = value;
				NotifyChanged(() => ExpirationDate);
			}
		}
		/// <summary>
		/// Uses the same placeholder and short-date format as LastPrintedDisplay.
		/// </summary>
		public string ExpirationDateDisplay
		{
			get
			{
				if (ExpirationDate == null)
				{
					return "/ /";
				}
				return ((DateTime)ExpirationDate).ToShortDateString();
			}
		}

		private string _yard;
		/// <summary>
		/// Starts as the configured yard name from the constructor. The setter raises a change
		/// notice so bound views update.
		/// </summary>
		public string Yard
		{
			get
			{
				return _yard;
			}
			set
			{
				_yard = value;
				NotifyChanged(() => Yard);
			}
		}
	}
}
