/*
 * Shows one customer's certificates and lets the user add more through Add, Pix and Cancel
 * actions. The constructor keeps one certificate type per type Id, turns every needed entry that
 * has a related certificate into a row, selects the first row and registers the actions. Add
 * either opens the scan or create view directly, or first asks the user to pick a type. When that
 * view closes, its handler reloads the saved certificate from the service and appends a row that
 * copies commodity details from an existing row of the same type. Changing the selection
 * invalidates the actions so Pix's enabled state is checked again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
  public class ViewCertificatesViewModel : ViewModel
  {
    public ViewCertificatesViewModel(Guid custId, List<CertificateNeededInformation> certs)
    {
      // Keeps the first CertificateType seen for each type Id, in order of first appearance.
      // Example: entries of types A, A, B give [A, B].
      _certTypesNeeded = certs.GroupBy(i => i.CertificateType.Id).Select(i => i.First().CertificateType).ToList();
      CustomerId = custId;
      SetCertificateCollection(certs);
      LoadActions();
    }

    public String ViewTitle => "View Certificates";

    public ObservableCollection<CertificateNeededQuickListDataModel> CertificateCollection
    {
      get { return _certificateCollection; }

      set
      {
        _certificateCollection = value;
        NotifyChanged("CertificateCollection");
      }
    }

    public CertificateNeededQuickListDataModel SelectedCertificate
    {
      get { return _selectedCertificate; }

      set
      {
        _selectedCertificate = value;
        // Pix is enabled only while a row is selected, so every selection change must trigger
        // re-evaluation.
        InvalidateAllActions();
        NotifyChanged("SelectedCertificate");
      }
    }

    #region Private Properties
    /// <summary>
    /// Distinct needed types, used by AddNew to choose between adding directly and showing a type
    /// menu.
    /// </summary>
    public List<CertificateTypeInformation> _certTypesNeeded;
    private ObservableCollection<CertificateNeededQuickListDataModel> _certificateCollection =
      new ObservableCollection<CertificateNeededQuickListDataModel>();
    public Guid CustomerId;
    private CertificateNeededQuickListDataModel _selectedCertificate;
    #endregion

    #region Private Methods

    /// <summary>
    /// A customer not found does nothing. Any exception is turned into a notification instead of
    /// propagating.
    /// </summary>
    private void DisplayPix()
    {
      try
      {
        var customer = Helper.GetCustomerListInfo(CustomerId);
        if (customer != null)
          Jpegger.ViewPictureByCustomerNumber(customer.CustomerNumber);
      }
      catch (Exception)
      {
        Controller.Notification("View Pix unavailable.");
      }
    }

    private void LoadCertificate(Guid certId)
    {
      // On failure the service's failure information is shown and no row is added.
      var certResponse = GetCertificate(new GetCertificateRequest { Id = certId });
      if (certResponse.Success)
      {
        var newCertDataModel = new CertificateNeededQuickListDataModel
        {
          RelatedCertificate = certResponse.Certificate,
          IsPending = certResponse.Certificate.Status == (int)CertificateStatus.Pending
        };

        var match = CertificateCollection.FirstOrDefault(i => i.RelatedCertificate.CertificateTypeId == certResponse.Certificate.CertificateTypeId);
        if (match != null)
        {
          newCertDataModel.RestrictsAllCommodities = match.RestrictsAllCommodities;
          newCertDataModel.CommodityId = match.CommodityId;
          newCertDataModel.CommodityDescription = match.CommodityDescription;
          newCertDataModel.Description = match.Description;
        }
        else
        {
          // The row is still appended without commodity details. Only an information status is
          // shown.
          StatusMessageHelper.Show("Matching Type not found!", ApplicationStatus.Information);
        }

        CertificateCollection.Add(newCertDataModel);
        NotifyChanged("");
      }
      else
      {
        MessageBoxHelper.Show(certResponse.FailureInformation);
      }
    }
    
    private void LoadActions()
    {
      // First throws when TextOptions has no entry with the requested binding code.
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text,
        executeMethod: (a, o) => AddNew(), iconKey: "CODE.Framework-Icon-Add"));
      Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Pix).Text,
        executeMethod: (a, o) => DisplayPix(), enableMethod: (a, o) => SelectedCertificate != null, iconKey: "CODE.Framework-Icon-Pictures"));
      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Controller.CloseViewForModel(this), iconKey: "CODE.Framework-Icon-ClosePane"));
    }

    private void AddNew()
    {
      var menuList = new List<IViewAction>();
      // Example: a single customer-provided type opens the scan view at once. Two types show a
      // menu with one button per type Code. No types produce a question with an empty action list.
      if (_certTypesNeeded.Count == 1)
      {
        var onlyType = _certTypesNeeded.First();
        if (onlyType.IsProvidedByCustomer)
          ScanCertificate(onlyType.Id);
        else
          CreateCertificate();
      }
      else
      {
        foreach (var typeInfo in _certTypesNeeded)
        {
          if (typeInfo != null)
            menuList.Add(new MessageBoxViewAction(typeInfo.Code,
                                                  executeMethod: (a, o) =>
                                                  {
                                                    // Each lambda captures its own iteration's typeInfo,
                                                    // so every button acts on the type it is labelled
                                                    // with.
                                                    if (a is MessageBoxViewAction)
                                                    {
                                                      if (typeInfo.IsProvidedByCustomer)
                                                        ScanCertificate(typeInfo.Id);
                                                      else
                                                        CreateCertificate();
                                                    }
                                                  }));
        }

        MessageBoxHelper.ShowQuestion("Please Select a Certificate Type to Add:", "Add New Certificate", actions: menuList);
      }
    }

    private void ScanCertificate(Guid certTypeId)
    {
      var viewResultEvents = new ViewResultEventSinks();
      // The close handler is subscribed before the view opens so its result reaches
      // LoadCertificate.
      viewResultEvents.ViewClosed += ScanCertificateClosed;
      Controller.Action("Certificate", "AddCustomerCertificate", new { CustomerId, certTypeId }, viewResultEvents);
    }

    private void ScanCertificateClosed(object sender, ViewResultEventArgs args)
    {
      // A model of another type or a cancelled view leads to no reload.
      var model = args.ViewResult.Model as EditCustomerCertificateViewModel;
      if (model == null || model.IsCancel)
        return;

      LoadCertificate(model.Certificate.Id);
    }

    private void CreateCertificate()
    {
      var viewResultEvents = new ViewResultEventSinks();
      viewResultEvents.ViewClosed += CreateCertificateClosed;
      // Unlike the scan path, only CustomerId is passed and no certificate type.
      Controller.Action("Certificate", "CertificateAdd", new { CustomerId }, viewResultEvents);
    }

    private void CreateCertificateClosed(object sender, ViewResultEventArgs args)
    {
      var model = args.ViewResult.Model as EditCertificateViewModel;
      if (model == null || model.IsCancel)
        return;

      LoadCertificate(model.Certificate.Id);
    }
    
    private void SetCertificateCollection(IEnumerable<CertificateNeededInformation> certificateCollection)
    {
      // Replaces all rows. Entries without a related certificate are dropped before mapping.
      CertificateCollection.Clear();

      var tempLoadCol = new List<CertificateNeededInformation>();
      certificateCollection.ToList().Where(i => i.RelatedCertificate != null).ToList().ForEach(tempLoadCol.Add);

      foreach (var item in tempLoadCol)
      {
        var newCertDataModel = Client.Helpers.FenlaRaMapper.Map<CertificateNeededQuickListDataModel>(item);
        CertificateCollection.Add(newCertDataModel);
      }

      // Becomes null when no rows remain. The setter also invalidates the actions.
      SelectedCertificate = CertificateCollection.FirstOrDefault();
      NotifyChanged("");
    }

    private static GetCertificateResponse GetCertificate(GetCertificateRequest request)
    {
      // A null result, or one that is not a GetCertificateResponse, is replaced by the
      // PopulateNullResponse object. This lets LoadCertificate read Success directly.
      return new ServiceHelper().Call<IBackOfficeService>(s => s.GetCertificate(request)) as GetCertificateResponse ?? ServiceHelper.PopulateNullResponse<GetCertificateResponse>();
    }
    #endregion

  }
}
