/*
 * Backs the customer edit screen's secondary commands: linking the customer to ticket approvals
 * and removing them, opening the email editor, showing, exporting and printing the scanned ID,
 * prepaid registration, document-camera scans, closing with an unsaved-edits prompt, orphan scan
 * cleanup, and copying accepted scan data into the customer fields. Each back-office service call
 * sits in a static wrapper that substitutes PopulateNullResponse when the service returns nothing
 * of the expected type. That lets callers check Success without a null test. Screens are opened
 * through Controller.Action, and their results come back through ViewClosed handlers that read the
 * closed view's model. Most methods share the instance state Id, CustomerId, SelectedApproval,
 * IdImage, CustomerFaceImage and the prepaid fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using ScannerUtility;
using ScannerUtility.Models;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using Helper = FenlaRa.Client.BackOffice.Wpf.Classes.Helper;
using MessageBox = System.Windows.MessageBox;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
  public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
  {
    #region Ticket Approvals
    /// <summary>
    /// Handles the approval lookup view closing and links the customer to every approval picked
    /// there in one request. If the closed view's model is another type, or nothing was selected,
    /// no request is sent.
    /// </summary>
    private void GetApprovalsResults(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as TicketApprovalLookupViewModel;
      if (model == null || model.SelectedApprovals == null)
        return;

      // Only the approval ids go to the service. On success the approval list is reloaded so the
      // grid shows the new links; on failure the service's failure text is shown.
      AsyncWorker.Execute(() => SaveCustomerToTicketApprovals(new SaveCustomerToTicketApprovalsRequest { CustomerId = Id, ApprovalLists = model.SelectedApprovals.Select(a => a.Id).ToList() }),
        response =>
        {
          if (response.Success)
            RefreshApprovals();
          else
            MessageBoxHelper.ShowError(response.FailureInformation);

        });
    }

    private void EditApproval()
    {
      if (SelectedApproval == null)
        return;

      // Opens the approval editor for the selected approval. The approval list is reloaded
      // whenever that view closes, whether or not anything was saved. If the action does not
      // return a ViewResult, nothing is subscribed and no reload happens.
      var result = Controller.Action("TicketApproval",
                                     "ApprovalEdit",
                                     new CustomParameter<Guid>(SelectedApproval.Id)).Result as ViewResult;
      if (result != null)
        result.ViewClosed += (s, e) =>
        {

          RefreshApprovals();
        };
    }

    private void RemoveApproval()
    {
      if (SelectedApproval == null)
        return;

      // The removal goes ahead only on an explicit Yes; any other answer leaves the link in place.
      MessageBoxHelper.ShowQuestion("Are you sure you want to remove the customer from this approval?", "Remove Approval", callback: (r) =>
      {
        if (r.ModelMessageBox.Result == MessageBoxResults.Yes)
          RemoveApprovalImplementation();
      });
    }

    private void RemoveApprovalImplementation()
    {
      // The request is built when the work delegate runs, so it uses SelectedApproval as it stands
      // at that moment. A successful delete reloads the approval list.
      AsyncWorker.Execute(() => DeleteCustomerFromApproval(new DeleteCustomerFromApprovalRequest { CustomerId = Id, ListId = SelectedApproval.Id }),
        response =>
        {
          if (response.Success)
            RefreshApprovals();
          else
            MessageBoxHelper.ShowError(response.FailureInformation);

        });
    }

    private static DeleteCustomerFromApprovalResponse DeleteCustomerFromApproval(DeleteCustomerFromApprovalRequest request)
    {
      // If the service result is null or of another type, the wrapper returns a populated null
      // response, so callers can test Success directly.
      return new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteCustomerFromApproval(request)) as
             DeleteCustomerFromApprovalResponse ??
             ServiceHelper.PopulateNullResponse<DeleteCustomerFromApprovalResponse>();
    }
    #endregion

    #region Open Email

    /// <summary>
    /// Opens the email editor for a customer-type email keyed by this record's Id.
    /// </summary>
    private void OpenEmail()
    {
      Controller.Action("Email",
                        "EditEmail", 
                        new CustomParameter<EmailType, Guid>(EmailType.Customer, Id));
    }

    #endregion Open Email

    #region Lookup



    /// <summary>
    /// Opens the scan view preloaded with the current customer's ID data, so the stored license can
    /// be viewed large. GetScanInputClosed receives the result when that view closes.
    /// </summary>
    private void EnlargeLicense()
    {
      var viewResults = new ViewResultEventSinks();
      viewResults.ViewClosed += GetScanInputClosed;

      var informationResponse = PopulateIdentifierInformationResponse();


      Controller.Action("Customer", "Scan",
                                new CustomParameter<Guid, GetIdentifierInformationResponse>(
                                  CustomerId, informationResponse), viewResults);

    }

    /// <summary>
    /// Builds a reader-information payload from the view model. Mapper copies the matching
    /// properties first, and the explicit assignments then set the images, address, dates and
    /// lookup codes.
    /// </summary>
    private GetIdentifierInformationResponse PopulateIdentifierInformationResponse()
    {
      var response = new GetIdentifierInformationResponse();
      Mapper.Map(this, response.ReaderInformation);
      response.Success = true;
      response.ReaderInformation.ImageFullBitmap = IdImage;
      response.ReaderInformation.ImageFaceBitmap = CustomerFaceImage;
      response.ReaderInformation.Address = Address1;
      // Dates are formatted as month/day/year; for example, a birth date of March 5 1980 becomes
      // 03/05/1980. In .NET the "/" in a custom format is replaced by the current culture's date
      // separator.
      response.ReaderInformation.DateOfBirth = BirthDate.ToDateTimeSafe().ToString("MM/dd/yyyy");
      response.ReaderInformation.ExpirationDate = IdExpires.ToDateTimeSafe().ToString("MM/dd/yyyy");
      // The eye, hair and gender ids are turned back into their code values through the lookup
      // lists. An id with no matching entry becomes an empty string.
      var eyeColor = EyeColorList.FirstOrDefault(x => x.Id == EyeColorUdlvId);
      response.ReaderInformation.EyeColor = eyeColor == null ? string.Empty : eyeColor.CodeValue;
      var hairColor = HairColorList.FirstOrDefault(x => x.Id == HairColorUdlvId);
      response.ReaderInformation.HairColor = hairColor == null ? string.Empty : hairColor.CodeValue;
      var gender = GenderList.FirstOrDefault(x => x.Id == GenderUdlvId);
      response.ReaderInformation.Sex = gender == null ? string.Empty : gender.CodeValue;


      return response;
    }

    /// <summary>
    /// Ignores a closed scan view unless the user accepted the scan. For new customers the
    /// duplicate check runs before the scan data is copied into the fields.
    /// </summary>
    private void GetScanInputClosed(object sender, ViewResultEventArgs args)
    {
      var customerScanViewModel = args.ViewResult.Model as CustomerScanViewModel;
      if (customerScanViewModel == null || customerScanViewModel.ScanAccepted == false)
        return;

      if (IsNewCustomer)
        CheckForDuplicateCustomer(customerScanViewModel);

      PopulateScannerModel(customerScanViewModel);
      CustomerFaceImage = customerScanViewModel.ImageFace;
    }

    public BitmapImage CustomerFaceImage
    {
      get { return _customerFaceImage; }
      set { _customerFaceImage = value; NotifyChanged("CustomerFaceImage"); }
    }

    /// <summary>
    /// Does nothing when there is no ID image. Any exception while saving is reported as a
    /// status-bar error rather than thrown.
    /// </summary>
    private void ExportLicense()
    {
      if (IdImage == null)
        return;
      try
      {
        var fd = LoadSaveFileDialogForImage();
        // A null dialog means the user cancelled the save dialog.
        if (fd == null) return;
        // The image is written with the JPEG encoder, even when the chosen file name ends in .png.
        Helper.SaveBitmapImage<JpegBitmapEncoder>(IdImage, fd.FileName);
        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.Exported), ApplicationStatus.Ready);
      }
      catch (Exception)
      {
        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorExportImage), ApplicationStatus.Error);
      }
    }


    private static GetReportByTypeNameResponse GetReportByTypeNameResponse(GetReportByTypeNameRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetReportByTypeName(request)) as
             GetReportByTypeNameResponse ??
             ServiceHelper.PopulateNullResponse<GetReportByTypeNameResponse>();
    }

    /// <summary>
    /// Calls the service synchronously to find the report definition named IdentificationReport. If
    /// the call fails or no report is found, it returns without a message.
    /// </summary>
    private void PrintIdentificationReport()
    {
      const string reportType = "IdentificationReport";
      var response = GetReportByTypeNameResponse(new GetReportByTypeNameRequest { TypeName = reportType });

      if (!response.Success || response.Report == null)
        return;

      var informationResponse = PopulateIdentifierInformationResponse();
      // The customer id and number are added on top of the shared payload, because the scan view
      // does not receive them through this object.
      informationResponse.ReaderInformation.CustomerId = CustomerId;
      informationResponse.ReaderInformation.CustomerNumber = CustomerNumber;
      Controller.Action(
        "Report",
        "Preview",
        new CustomParameter<IdentifierInformation, string, string, string>(informationResponse.ReaderInformation, response.Report.Definition,
                                                                           response.Report.TypeName, response.Report.Name));
    }

    #endregion Scanning

    #region Prepaid Registration

    /// <summary>
    /// Sets the flag first, so the save started after the barcode prompt can tell this is a prepaid
    /// registration. PrepaidRegistrationImplementation clears it again.
    /// </summary>
    private void PrepaidRegistration()
    {
      IsPrepaidRegistration = true;
      var viewResults = new ViewResultEventSinks();
      viewResults.ViewClosed += GetPrepaidBarcodeClosed;
      Controller.Action("Customer", "GetPrepaidBarcode", viewResultEvents: viewResults);
    }

    private void GetPrepaidBarcodeClosed(object sender, ViewResultEventArgs args)
    {
      // The save runs even when the closed view's model is not a GetPrepaidBarcodeModel; in that
      // case PrepaidBarCode keeps its previous value.
      var barcodeScanViewModel = args.ViewResult.Model as GetPrepaidBarcodeModel;
      if (barcodeScanViewModel != null)
        PrepaidBarCode = barcodeScanViewModel.Barcode;

      InitiateSaveProcess(null);
    }

    private static PrepaidPreregistrationResponse PrepaidPreregistration(PrepaidPreregistrationRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.PrepaidPreregistration(request)) as
             PrepaidPreregistrationResponse ??
             ServiceHelper.PopulateNullResponse<PrepaidPreregistrationResponse>();
    }

    private void PrepaidRegistrationImplementation()
    {
      // Clears the flag before the asynchronous call, so it is already reset whether the
      // registration succeeds or fails.
      IsPrepaidRegistration = false;

      AsyncWorker.Execute(() => PrepaidPreregistration(new PrepaidPreregistrationRequest
                                                         {
                                                           CustomerId = Id,
                                                           BarCode = PrepaidBarCode
                                                         }),
                          response =>
                          {
                            if (response.Success)
                            {
                              MessageBoxHelper.Show("Registration Successful! Send Customer to HyperCon!");

                            }
                            else
                              MessageBoxHelper.ShowError(response.FailureInformation);
                          },
                          this);
    }


    #endregion
    #region Print Scans

    /// <summary>
    /// Opens in the temp folder with jpg as the default extension. Returns null unless the user
    /// confirms with OK.
    /// </summary>
    private static System.Windows.Forms.SaveFileDialog LoadSaveFileDialogForImage()
    {
      var fd = new System.Windows.Forms.SaveFileDialog { Filter = "Image(*.jpg;*.jpeg;*.png)|*.jpg;*.jpeg;*.png" };
      fd.Title = "Save License Image:";
      fd.InitialDirectory = Path.GetTempPath();
      fd.DefaultExt = "jpg";
      return fd.ShowDialog() != System.Windows.Forms.DialogResult.OK ? null : fd;
    }

    #endregion Print Scans

    #region Document Scan
    private void SaveScans()
    {
      // Captures a document image from the configured document camera into the customer
      // certificates table. The record is tagged with the customer's number, name and certificate
      // details.
      var jpegSaved = Jpegger.JpeggerCameraScan(new JpeggerCameraCaptureInformation
      {
        CameraName = ComputerSettings.DocumentCamera,
        ReferenceId = CustomerId,
        IpAddress = YardOptions.JpeggerIpAddress,
        IpPort = YardOptions.JpeggerIpPort,
        CustomerNumber = CustomerNumber,
        Location = YardOptions.JpeggerLocationCode,
        EventCode = "DOCUMENT SCAN",
        SpecifyJpeggerTable = "cust_certs",
        CustomerFirstName = FirstName,
        CustomerLastName = LastName,
        CertificationNumber = CertificateNumber,
        CertificationDate = CertificateExpiration.ToString()
      });

      // The capture reports only success or failure, so the user sees a single generic failure
      // message.
      if (!jpegSaved)
        MessageBoxHelper.Show("Jpegger Camera Capture failed.");
    }

    private void ViewCustomerScans()
    {
      Jpegger.ViewPictureByCustomerNumber(CustomerNumber);
    }
    #endregion
    /// <summary>
    /// Runs any pending delete of the old record first. A saved record, or one with an empty Id,
    /// closes at once.
    /// </summary>
    private void Close()
    {
      if (DeleteUpdate)
      {
        Delete(OldCustomerId, true, false);
      }
      if (IsSaved == false && Id != Guid.Empty)
        if (FirstName != string.Empty || LastName != string.Empty || Company != string.Empty)
        {
          var actions = new List<IViewAction>
                          {
                            new MessageBoxViewAction("Save Customer", false,
                                                     (action, model) =>
                                                       {
                                                         // Save Customer starts the save and leaves the view
                                                         // open.
                                                         InitiateSaveProcess(null);
                                                       }),
                            new MessageBoxViewAction("Close", false,
                                                     (action, model) =>
                                                       {
                                                         // Close discards the edits. A customer created in
                                                         // this session is deleted so that no empty record is
                                                         // left behind.
                                                         if (IsNewCustomer)
                                                           Delete(Id, true, false);
                                                         Controller.CloseViewForModel(this);
                                                       })
                          };

            MessageBoxHelper.Show("Any edits have not been saved. How would you like to proceed?", "Save Customer?", icon: MessageBoxImages.Question, actions: actions);
        }
        else
        {
          Controller.CloseViewForModel(this);
        }
      else
        Controller.CloseViewForModel(this);
    }

    #region Delete Orphan Scan

    private static DeleteOrphanScanImageResponse DeleteOrphanScanImage(DeleteOrphanScanImageRequest request)
    {
      return new ServiceHelper().Call<IBackOfficeService>(service => service.DeleteOrphanScanImage(request)) as
             DeleteOrphanScanImageResponse ??
             ServiceHelper.PopulateNullResponse<DeleteOrphanScanImageResponse>();
    }

    private void CheckForOrphanImage()
    {
      // Asks the service to delete orphan scan images for this customer. Success is silent; only a
      // failure shows a message.
      AsyncWorker.Execute(() => DeleteOrphanScanImage(new DeleteOrphanScanImageRequest
                                                        {
                                                          CustomerId = Id
                                                        }),
                          response =>
                          {
                            if (response.Success == false)
                              MessageBoxHelper.ShowError(response.FailureInformation);
                          });
    }
    #endregion Delete Orphan Scan


    #region Update
    /// <summary>
    /// Copies the fields of an accepted scan into the customer properties. If anything in the
    /// mapping throws, the rest of the mapping is skipped and the error is logged, but the ID and
    /// face images are still reloaded afterwards.
    /// </summary>
    private void UpdateCustomerInfo(CustomerScanViewModel scanViewModel)
    {
      try
      {
        FirstName = scanViewModel.FirstName;
        MiddleName = scanViewModel.MiddleName;
        LastName = scanViewModel.LastName;
        Suffix = scanViewModel.NameSuffix;
        Address1 = scanViewModel.Address;
        IdNumber = scanViewModel.IdNumber;
        try
        {
          // An expiration date that Convert.ToDateTime cannot parse falls back to the current date
          // and time instead of aborting the mapping.
          IdExpires = Convert.ToDateTime(scanViewModel.ExpirationDate);
        }
        catch (Exception)
        {
          IdExpires = DateTime.Now;
        }
        County = scanViewModel.County;
        City = scanViewModel.City;
        State = scanViewModel.State;
        IdState = scanViewModel.State;
        Zip = scanViewModel.Zip;
        Height = scanViewModel.Height;
        Weight = scanViewModel.Weight;
        // Each lookup id is set from the entry whose code value equals the scanned text. If
        // several entries match, the last one wins; if none match, the previous id is kept.
        foreach (var clr in HairColorList)
        {
          if (clr.CodeValue != scanViewModel.HairColor) continue;
          HairColorUdlvId = clr.Id;
          NotifyChanged("HairColorUdlvId");
        }
        foreach (var clr in EyeColorList)
        {
          if (clr.CodeValue != scanViewModel.EyeColor) continue;
          EyeColorUdlvId = clr.Id;
          NotifyChanged("EyeColorUdlvId");
        }
        foreach (var t in GenderList)
        {
          if (t.CodeValue != scanViewModel.Sex) continue;
          GenderUdlvId = t.Id;
          NotifyChanged("GenderUdlvId");
        }
        try
        {
          BirthDate = Convert.ToDateTime(scanViewModel.DateOfBirth);
        }
        catch (Exception)
        {
          BirthDate = DateTime.Now;
        }

        // Marks duplicates as already checked, so the save does not repeat the duplicate check for
        // scanned data.
        DuplicatesChecked = true;
        // The ID type is always set to the first entry of the list, whatever document was scanned;
        // an empty list leaves it unchanged.
        var idTypeModel = IdTypeList.FirstOrDefault();

        if (idTypeModel != null)
        {
          IdTypeUdlvId = idTypeModel.Id;
        }
      }
      catch (Exception ex)
      {
        MessageBoxHelper.Show("Error mapping scan information");
        ex.Log(LogEventType.Exception);
      }
      // The ID image is loaded by the scan's customer id, while the face image is loaded by this
      // record's Id.
      LoadIdImage(scanViewModel.CustomerId);
      NotifyChanged("IdImage");
      LoadFaceImage(Id);
    }

    #endregion Update
  }
}
