/*
 * Loads a customer's certificate types, certificates, currencies and ticket approval lists from
 * the back-office service and fills the view-model collections that the customer edit screen binds
 * to. Each service call runs off the UI thread, through Task.Run or AsyncWorker. A null or wrongly
 * typed reply is replaced by a populated null response, so callers can always check Success.
 * LoadCertificateLists waits for the certificate types before fetching certificates, because every
 * certificate view model is built with CertificateTypeCollection. A failed request shows an error
 * box instead of throwing, and leaves the matching collection as it was.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Certificate;
using FenlaRa.Client.BackOffice.Wpf.Models.TicketApproval;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Customer
{
  public partial class CustomerEditViewModel : ScannerViewModel, IVisitable<IGovernmentReportValidationVisitor>
  {
    private Task<GetCertificatesByCustomerResponse> GetCertificatesByCustomer(
      GetCertificatesByCustomerRequest request)
    {
      // Task.Run keeps the synchronous service call off the dispatcher. The `as` cast followed by
      // `??` means the caller never receives null, even when the call returns nothing or another
      // response type.
      return Task.Run<GetCertificatesByCustomerResponse>(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificatesByCustomer(request), false, null) as GetCertificatesByCustomerResponse ?? ServiceHelper.PopulateNullResponse<GetCertificatesByCustomerResponse>());
    }
    /// <summary>
    /// Because this is async void, callers cannot await the end of loading, and an exception thrown
    /// after an await is raised on the synchronization context rather than returned.
    /// </summary>
    public async void LoadCertificateLists(Guid custId)
    {

      GetCertificateTypesResponse response = await GetCertificateTypeList(new GetCertificateTypesRequest());
        if (response.Success)
        {
          SetCertificateTypeCollection(response.CertificateTypes);
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation, "Error Loading Certificate Types", MessageBoxButtons.Ok, null, 15, null, null, DispatcherPriority.ApplicationIdle);
        }

        // Certificates are requested only after the type request finishes, so the type list handed
        // to each certificate model is already refilled, or unchanged if that request failed.
        GetCertificatesByCustomerResponse response2 = await GetCertificatesByCustomer(new GetCertificatesByCustomerRequest
          {
            CustomerId = custId
          });
        

       
        if (response2.Success)
        {
          SetCertificatesImplementation(response2.Certificates);
        }
        else
        {
          MessageBoxHelper.Show(response2.FailureInformation, "Error Loading Customer Certificates", MessageBoxButtons.Ok, MessageBoxImages.Error, null, 15, null, null, DispatcherPriority.ApplicationIdle);
        }
        // This is raised on both success and failure, so bindings re-read CertificateCollection
        // either way.
        NotifyChanged("CertificateCollection");
    }

    private Task<GetCertificateTypesResponse> GetCertificateTypeList(GetCertificateTypesRequest request)
    {
      return Task.Run<GetCertificateTypesResponse>(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificateTypes(request), false, null) as GetCertificateTypesResponse ?? ServiceHelper.PopulateNullResponse<GetCertificateTypesResponse>());
    }
    /// <summary>
    /// The setter raises no change notification. SetCertificateTypeCollection therefore clears and
    /// refills the existing instance rather than replacing it.
    /// </summary>
    public ObservableCollection<CertificateTypeListDataViewModel> CertificateTypeCollection
    {
      get
      {
        return _certificateTypeCollection;
      }
      set
      {
        _certificateTypeCollection = value;
      }
    }
    private void SetCertificateTypeCollection(IEnumerable<CertificateTypeListInformation> certificateTypeCollection)
    {
      CertificateTypeCollection.Clear();
      // Duplicate Ids keep the first item in incoming order, and the result is sorted by
      // Description. For example, input {7,"Resale"}, {3,"Agri"}, {7,"Exempt"} yields Agri, then
      // Resale.
      foreach (var certificate in certificateTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
        {
          var model = new CertificateTypeListDataViewModel();
          Mapper.Map(certificate, model);
          CertificateTypeCollection.Add(model);
        }
    }
    private void SetCertificatesImplementation(IEnumerable<CertificateListInformation> certificateCollection)
    {
      CertificateCollection.Clear();
      // Certificates are de-duplicated by Id, keeping the first occurrence. Any certificate whose
      // status is not Inactive sorts ahead of the inactive ones, and each group is ordered by
      // CertificateNumber, so statuses 1, 2, 3 come out as 1 and 3 first, then 2.
      foreach (var certificate in certificateCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderByDescending(c => c.Status != (int)CertificateStatus.Inactive).ThenBy(c => c.CertificateNumber))
      {
        // Every certificate model shares CertificateTypeCollection, which is why the types must be
        // loaded before this runs.
        var model = new CertificateListDataViewModel(CertificateTypeCollection, true);
        Mapper.Map(certificate, model);
        // These callbacks let a certificate model ask this view model to reload the certificate
        // list or to clear and reload the scanner.
        model.Refresh = RefreshCertificates;
        model.ClearScanner = ClearScanner;
        model.ReloadScanner = ReloadScanner;
        model.IsLoaded = true;
        model.LoadType();
        // For scanned certificates, the save command's caption is replaced with the clear-scanner
        // option text.
        if (model.IsScan)
        {
          model.SaveScanCommand.Caption = Helper.GetTextOptionsText(TextBindingName.SSTextClearScannerId);
        }
        CertificateCollection.Add(model);
      }

      // This is null when the customer has no certificates.
      SelectedCertificate = CertificateCollection.FirstOrDefault();
    }
    public async void LoadCurrencies()
    {
      GetCurrencyListResponse response = await GetCurrencyList(new GetCurrencyListRequest());
      if (response.Success)
      { 
        SetCurrencies(response.CurrencyList);
      }
      else
      {
        MessageBoxHelper.ShowError(response.FailureInformation, "Error Loading Currencies", MessageBoxButtons.Ok, null, 15, null, null, DispatcherPriority.ApplicationIdle);
      }
    }
    private Task<GetCurrencyListResponse> GetCurrencyList(GetCurrencyListRequest request)
    {
      return Task.Run<GetCurrencyListResponse>(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetCurrencyList(request), false, null) as GetCurrencyListResponse ?? ServiceHelper.PopulateNullResponse<GetCurrencyListResponse>());
    }
    /// <summary>
    /// CurrencyList is not cleared first, so every call appends the full returned list again.
    /// </summary>
    private void SetCurrencies(IEnumerable<CurrencyInformation> currencyInformation)
    {
      foreach (CurrencyInformation information in currencyInformation)
      {
        CurrencyList.Add(new UserDefinedComboListViewModel { Id = information.Id, CodeValue = information.Code, ReportDescription = information.Description });
      }
    }

    /// <summary>
    /// Unlike the other fetchers, this one is synchronous. AsyncWorker runs it in the background
    /// and hands the result to the callback below.
    /// </summary>
    static GetTicketApprovalListsForCustomerResponse GetTicketApprovalListsForCustomer(GetTicketApprovalListsForCustomerRequest request)
    {
      return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetTicketApprovalListsForCustomer(request), false) as GetTicketApprovalListsForCustomerResponse) ?? ServiceHelper.PopulateNullResponse<GetTicketApprovalListsForCustomerResponse>();
    }
    private void RefreshApprovals()
    {
      // A new collection is assigned before the request starts. The callback adds every approval
      // list, including inactive ones, and then raises NotifyChanged so bindings re-read
      // Approvals.
      Approvals = new ObservableCollection<ApprovalListDataViewModel>();
      /* Execute Async - no need for await since we are working with events as a result of the async request */
      AsyncWorker.Execute(
          () => GetTicketApprovalListsForCustomer(new GetTicketApprovalListsForCustomerRequest { CustomerId = Id, IncludeInactive = true }),
          response =>
          {
            if (response.Success)
            {
              foreach (var approvalInformation in response.ApprovalLists)
              {
                // Only each entry's Info part is mapped into the list view model.
                var model = FenlaRaMapper.Map<ApprovalListDataViewModel>(approvalInformation.Info);
                Approvals.Add(model);
              }
              NotifyChanged("Approvals");
            }
            else
            {
              // On failure, Approvals stays as the empty collection created above.
              MessageBoxHelper.ShowError(response.FailureInformation);
            }
          });
       
      
    }

    #region Customer Details
    /// <summary>
    /// This follows the same Task.Run and null-response pattern as the other fetchers, so awaiting
    /// it never yields null.
    /// </summary>
    private Task<GetCustomerResponse> GetCustomer(GetCustomerRequest request)
    {
      return Task.Run<GetCustomerResponse>(() => new ServiceHelper().Call<IBackOfficeService>(service => service.GetCustomer(request), false, null) as GetCustomerResponse ?? ServiceHelper.PopulateNullResponse<GetCustomerResponse>());
    }
    #endregion
  }
}
