/*
 * Shows existing customers that may duplicate a customer being added, either from an ID scan or
 * from a customer record, and lets the user pick one to edit. The constructor stores the source
 * model and duplicate ids, then starts an asynchronous load that fetches the duplicates, turns
 * their face images into WPF bitmaps and appends a goldenrod tile for the new customer at the end.
 * Picking a tile through EditCommand sets the DeleteAdded, IsExistingCustomer or ContinueSave
 * flags or opens the customer edit view, then closes this view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
    public class CustomerDuplicateListViewModel : ViewModel
    {
        /// <summary>
        /// Backing list for Customers; it is cleared and refilled by LoadDuplicateCustomers, with
        /// the new customer's tile added last.
        /// </summary>
        private ObservableCollection<CustomerListDataViewModel> _customers = new ObservableCollection<CustomerListDataViewModel>();

        public bool IsExistingCustomer;
        public bool DeleteAdded;
        public bool ContinueSave;
        public List<Guid> CustomerDuplicateIdList;
        public CustomerListDataViewModel CustomerDataModel;
        public CustomerScanViewModel ScanViewModel;

        #region Constructor
        public CustomerDuplicateListViewModel(List<Guid> duplicateList, CustomerScanViewModel scanViewModel = null, CustomerListDataViewModel custDataModel = null)
        {
            //need this if you clicked yes to the dup customer alert after scanning and you have to delete the old one so he can save the new one.
            CustomerDuplicateIdList = duplicateList;
            // The scan model wins when both are passed, so only one of ScanViewModel and
            // CustomerDataModel is set; the load below relies on that choice.
            if (scanViewModel != null)
            {
                ScanViewModel = scanViewModel;
            }
            else if (custDataModel != null)
            {
                CustomerDataModel = custDataModel;
            }
            // Runs after the fields are set because the load reads CustomerDuplicateIdList,
            // ScanViewModel and CustomerDataModel.
            LoadDuplicateCustomers();
            EditCommand = new ViewAction("Edit",
              false,
              delegate
              {
                  // With no selection the command does nothing and the view stays open.
                  if (SelectedCustomer == null) return;
                  // A non-empty id together with a scan model selects the scan path; an empty id
                  // falls through to the branches below.
                  if (SelectedCustomer.Id != Guid.Empty && ScanViewModel != null) //selected to edit an existing customer
                  {
                      // Picking any tile other than the newly scanned customer flags that the
                      // added record is to be deleted and an existing one kept.
                      if (SelectedCustomer.Id != ScanViewModel.CustomerId) //they are not editing the new customer
                      {
                          DeleteAdded = true;
                          IsExistingCustomer = true;
                      }
                      // Navigation to the edit view happens only when BuyActive is false; the view
                      // is closed below either way.
                      if (ComputerSettings.BuyActive == false)
                      {
                          //edit the selected existing customer but don't save it until you get out of this view.  Pass over the id of the new customer
                          Controller.Action("Customer", "CustomerEditFromDuplicate", new { id = SelectedCustomer.Id, customerScanViewModel = ScanViewModel }); //customer view
                      }
                  }
                  else if (SelectedCustomer.Id == custDataModel.Id) //if they don't want to delete and the id is the same then it must be an exisitng customer and let them save
                  {
                      // Picking the tile of the record being saved in the non-scan flow only sets
                      // ContinueSave, which lets the save go ahead.
                      ContinueSave = true;
                  }
                  else
                  {
                      // Opens the selected customer for editing without a scan model.
                      Controller.Action("Customer", "CustomerEditFromDuplicate", new { id = SelectedCustomer.Id }); //customer view
                  }
                  // Reached on every path except a null selection, so choosing a tile always
                  // closes this list.
                  Controller.CloseViewForModel(this);
              });
        }
        #endregion

        #region Properties
        public ViewAction EditCommand { get; set; }
        public ObservableCollection<CustomerListDataViewModel> Customers { get { return _customers; } set { _customers = value; } }
        public CustomerListDataViewModel SelectedCustomer { get; set; }
        #endregion

        #region Service Helpers

        /// <summary>
        /// A null or mistyped service result is replaced by PopulateNullResponse, so callers can
        /// test Success without a null check.
        /// </summary>
        private static GetDuplicateCustomerListResponse GetDuplicateCustomerList(GetDuplicateCustomerListRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetDuplicateCustomerList(request)) as GetDuplicateCustomerListResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetDuplicateCustomerListResponse>();
        }

        private void LoadDuplicateCustomers()
        {
            Customers.Clear();
            // With no source model there is no new-customer tile to build, so the list stays empty
            // and no service call is made.
            if (CustomerDataModel == null && ScanViewModel == null) return;
            // The service call runs through AsyncWorker and the callback fills Customers, so the
            // list is empty until the response arrives.
            AsyncWorker.Execute(() => GetDuplicateCustomerList(new GetDuplicateCustomerListRequest { CustomerIdList = CustomerDuplicateIdList }), response =>
            {
                if (response.Success)
                {
                    foreach (var result in response.Customers)
                    {
                        var viewModel = new CustomerListDataViewModel
                        {
                            Id = result.Id,
                            Company = result.Company,
                            CustomerNumber = result.CustomerNumber,
                            FirstName = result.FirstName,
                            MiddleName = result.MiddleName,
                            LastName = result.LastName,
                            Address1 = result.Address1,
                            Address2 = result.Address2,
                            City = result.City,
                            State = result.State,
                            Zip = result.Zip,
                            Phone = result.Phone,
                            Extension = result.Extension
                        };

                        // A customer with no face image gets a null IdImage and is still listed.
                        if (result.FaceImage != null)
                        {
                            try
                            {
                                var binary = result.FaceImage;
                                using (var ms = new MemoryStream(binary))
                                {
                                    // Set initial buffer
                                    ms.Write(binary, 0, binary.Length);
                                    // Writing moves the position to the end, so it is reset before
                                    // the image is read from the start.
                                    ms.Position = 0;
                                    System.Drawing.Image img;
                                    img = System.Drawing.Image.FromStream(ms);
                                    var imageSource = new BitmapImage();
                                    imageSource.BeginInit();
                                    var memoryStream = new MemoryStream();
                                    // The decoded image is re-encoded as a BMP into a fresh
                                    // stream, which the BitmapImage reads as its StreamSource.
                                    img.Save(memoryStream, ImageFormat.Bmp);
                                    memoryStream.Seek(0, SeekOrigin.Begin);
                                    imageSource.StreamSource = memoryStream;
                                    imageSource.EndInit();
                                    viewModel.IdImage = imageSource;
                                }
                            }
                            catch (Exception e)
                            {
                                // If decoding throws, continue skips Customers.Add, so that
                                // customer does not appear in the list.
                                continue;
                            }
                        }
                        else
                            viewModel.IdImage = null;

                        Customers.Add(viewModel);
                    }
                    var customer = string.Empty;
                    if (CustomerDataModel != null)
                    {
                        // An empty Company shows as "New Customer"; a null Company is kept as
                        // null, since only string.Empty is matched.
                        customer = CustomerDataModel.Company == string.Empty ? "New Customer" : CustomerDataModel.Company;
                    }
                    // The new customer's tile is built from whichever source model is set and
                    // added last with a Goldenrod background so it stands apart; a scanned
                    // customer gets the fixed number "0000".
                    var customerListDataViewModelNewCustomer = new CustomerListDataViewModel
                    {
                        Id = ScanViewModel != null ? ScanViewModel.CustomerId : CustomerDataModel.Id,
                        Company = ScanViewModel != null ? "New Customer" : customer,
                        CustomerNumber = ScanViewModel != null ? "0000" : CustomerDataModel.CustomerNumber,
                        FirstName = ScanViewModel != null ? ScanViewModel.FirstName : CustomerDataModel.FirstName,
                        MiddleName = ScanViewModel != null ? ScanViewModel.MiddleName : CustomerDataModel.MiddleName,
                        LastName = ScanViewModel != null ? ScanViewModel.LastName : CustomerDataModel.LastName,
                        Address1 = ScanViewModel != null ? ScanViewModel.Address : CustomerDataModel.Address1,
                        City = ScanViewModel != null ? ScanViewModel.City : CustomerDataModel.City,
                        State = ScanViewModel != null ? ScanViewModel.State : CustomerDataModel.State,
                        Zip = ScanViewModel != null ? ScanViewModel.Zip : CustomerDataModel.Zip,
                        IdImage = ScanViewModel != null ? GetIdImage(ScanViewModel.CustomerId) : GetIdImage(CustomerDataModel.Id),
                        TileBackgroundBrush = Brushes.Goldenrod
                    };
                    Customers.Add(customerListDataViewModelNewCustomer);
                }
                else
                {
                    // On failure nothing is added, so the list stays empty and the service's
                    // failure text is shown.
                    MessageBoxHelper.ShowError(response.FailureInformation, "");
                }
            }, this);
        }

        #endregion

        #region Service Helpers

        private static GetIdentificationFaceImageResponse GetIdentificationFaceImage(GetIdentificationFaceImageRequest request)
        {
            var result = new ServiceHelper().Call<IBackOfficeService>(service => service.GetIdentificationFaceImage(request)) as GetIdentificationFaceImageResponse;
            return result ?? ServiceHelper.PopulateNullResponse<GetIdentificationFaceImageResponse>();
        }

        #endregion
        /// <summary>
        /// Fetches the face image synchronously and returns a BitmapImage, the bundled
        /// NoIdImage.png placeholder, or null.
        /// </summary>
        private BitmapImage GetIdImage(Guid id)
        {
            BitmapImage bitmapSource = null;

            var result = GetIdentificationFaceImage(new GetIdentificationFaceImageRequest() { CustomerId = id });
            if (result.Success)
            {
                // A successful response that still carries failure text is taken as having no
                // image, and the placeholder is used.
                if (string.IsNullOrEmpty(result.FailureInformation))
                {

                    var binary = result.ImageInformation.Image;
                    using (var ms = new MemoryStream(binary))
                    {
                        // Set initial buffer
                        ms.Write(binary, 0, binary.Length);
                        // Rewinds after the write so the image decoder starts at the first byte.
                        ms.Position = 0;
                        System.Drawing.Image img;
                        img = System.Drawing.Image.FromStream(ms);
                        bitmapSource = new BitmapImage();
                        bitmapSource.BeginInit();
                        var memoryStream = new MemoryStream();
                        // Converted to BMP through a new stream, in the same way as in
                        // LoadDuplicateCustomers.
                        img.Save(memoryStream, ImageFormat.Bmp);
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        bitmapSource.StreamSource = memoryStream;
                        bitmapSource.EndInit();
                    }
                }
                else
                {

                    bitmapSource = new BitmapImage(new Uri("pack://application:,,,/Images/NoIdImage.png"));
                }
            }
            else
            {
                // A failed call shows the error and leaves bitmapSource null, so the tile has no
                // image.
                MessageBoxHelper.ShowError(result.FailureInformation, "");
            }

            return bitmapSource;
        }

    }
}
