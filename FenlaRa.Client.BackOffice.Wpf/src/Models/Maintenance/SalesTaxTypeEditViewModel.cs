/*
 * Backs the sales tax type edit screen. The constructor builds an empty list, calls LoadData, then
 * registers Save and Close as view actions and the add/remove row commands. LoadTaxTypes fetches
 * the types with their related taxes through the back office service. On success it replaces the
 * list, sets _taxTypesLoaded and refreshes every binding. Add and remove only change the in-memory
 * list. Save sends the whole list only once a load has succeeded, and closes the view when the
 * service reports success. The *Display properties return localized labels for the view.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Maintenance
{
  public class SalesTaxTypeEditViewModel : ViewModel
  {
    public SalesTaxTypeEditViewModel()
    {
      // Initialize runs first so SalesTaxTypesList is non-null; AddTaxRow or RemoveTaxRow would
      // otherwise hit a null list before any load has succeeded.
      Initialize();
      LoadData();

      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false, (a, o) => Save(), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
      Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), brushResourceKey: "CODE.Framework-Icon-ClosePane"));
      // The row commands are kept out of Actions and exposed as their own properties.
      AddSalesTaxRowCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (a, o) => AddTaxRow());
      RemoveSalesTaxRowCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.Remove), false, (a, o) => RemoveTaxRow());
    }

    private ViewAction _addSalesTaxCommmand;
    public string ViewTitle
    {
      get { return Helper.GetTextOptionsText(TextBindingName.SalesTaxType); }
    }
    public string NameDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Name);
      }
    }

    public string DescriptionDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Description);
      }
    }

    public string SalesTaxDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.SalesTax);
      }
    }

    public string PercentDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Percent);
      }
    }

    public string AccountDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Account);
      }
    }

    public string YardDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.Yard);
      }
    }

    public string GeneralDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.General);
      }
    }

    public string SalesTaxTypesDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.SalesTaxTypes);
      }
    }

    public string RelatedSalesTaxDisplay
    {
      get
      {
        return Helper.GetTextOptionsText(TextBindingName.RelatedSalesTax);
      }
    }

    /// <summary>
    /// Visible only when a type is selected and it has at least one related tax; a selected type
    /// with a null or empty RelatedTaxes gives Collapsed. The SelectedSalesTaxType setter notifies
    /// this property so it is re-evaluated.
    /// </summary>
    public Visibility SalesTaxVisibility
    {
      get
      {
        return SelectedSalesTaxType == null || SelectedSalesTaxType.RelatedTaxes == null || !SelectedSalesTaxType.RelatedTaxes.Any()
           ? Visibility.Collapsed
           : Visibility.Visible;
      }
    }

    public ViewAction AddSalesTaxRowCommand
    {
      get { return _addSalesTaxCommmand; }
      set
      {
        // Assigning the same instance again raises no notification.
        if (ReferenceEquals(_addSalesTaxCommmand, value)) return;
        _addSalesTaxCommmand = value;
        NotifyChanged("AddSalesTaxRowCommand");
      }
    }

    private ViewAction _removeSalesTaxCommand;
    public ViewAction RemoveSalesTaxRowCommand
    {
      get { return _removeSalesTaxCommand; }
      set
      {
        if (ReferenceEquals(_removeSalesTaxCommand, value)) return;
        _removeSalesTaxCommand = value;
        NotifyChanged("RemoveSalesTaxRowCommand");
      }
    }

    private SalesTaxTypeInformation _selectedSalesTaxType;
    /// <summary>
    /// The setter has no equality check, so it raises both notifications on every assignment.
    /// </summary>
    public SalesTaxTypeInformation SelectedSalesTaxType
    {
      get { return _selectedSalesTaxType; }

      set
      {
        _selectedSalesTaxType = value;
        NotifyChanged("SalesTaxVisibility");
        NotifyChanged("SelectedSalesTaxType");
      }
    }

    /// <summary>
    /// Set only after a successful load and never cleared; Save checks it before sending.
    /// </summary>
    private bool _taxTypesLoaded;
    private ObservableCollection<SalesTaxTypeInformation> _salesTaxTypesList;
    public ObservableCollection<SalesTaxTypeInformation> SalesTaxTypesList
    {
      get { return _salesTaxTypesList; }

      // The setter raises no change notification; LoadTaxTypes follows its replacement with
      // NotifyChanged("").
      set { _salesTaxTypesList = value; }
    }

    private void AddTaxRow()
    {
       // The new row is a default SalesTaxTypeInformation and is sent as-is on Save unless edited.
       SalesTaxTypesList.Add(new SalesTaxTypeInformation());
      NotifyChanged("SalesTaxTypesList");
    }

    private void RemoveTaxRow()
    {
      // With nothing selected the command does nothing.
      if (SelectedSalesTaxType == null)
        return;

      SalesTaxTypesList.Remove(SelectedSalesTaxType);
      NotifyChanged("SalesTaxTypesList");
    }

    #region Initialization

    private void Initialize()
    {
      SalesTaxTypesList = new ObservableCollection<SalesTaxTypeInformation>();
    }

    #endregion

    #region Load/Refresh/Save

    private void LoadData()
    {
      LoadTaxTypes();
    }

    private void Save()
    {
     if (!_taxTypesLoaded)
     {
       // Shown while the load is still pending or has failed; the SalesTaxTypes label serves as
       // both message and caption.
       MessageBoxHelper.ShowError(Helper.GetTextOptionsText(TextBindingName.SalesTaxTypes), Helper.GetTextOptionsText(TextBindingName.SalesTaxTypes), priority: DispatcherPriority.ApplicationIdle);
       return;
     }

     // The request carries a snapshot of the list as it stands when the work runs.
     AsyncWorker.Execute(() => SaveTaxTypes(new SaveTaxTypesRequest
      {
        SalesTaxTypes = SalesTaxTypesList.ToList()
      }), response =>
      {
        // On failure the view stays open and the edits remain in the list.
        if (!response.Success)
        {
          MessageBoxHelper.ShowError(response.FailureInformation, response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
          return;
        }

        Controller.CloseViewForModel(this);
      }, this);
    }

    #endregion


    #region Service Calls
    private static SaveTaxTypesResponse SaveTaxTypes(SaveTaxTypesRequest request)
    {
      // Falls back to PopulateNullResponse when the call result is null or not a
      // SaveTaxTypesResponse.
      return new ServiceHelper().Call<IBackOfficeService>(service => service.SaveTaxTypes(request)) as SaveTaxTypesResponse
             ?? ServiceHelper.PopulateNullResponse<SaveTaxTypesResponse>();
    }

    private static GetTaxTypesResponse GetTaxTypes(GetTaxTypesRequest request)
    {
      // Uses the same fallback as SaveTaxTypes when the result is null or not a
      // GetTaxTypesResponse.
      return new ServiceHelper().Call<IBackOfficeService>(service => service.GetTaxTypes(request)) as GetTaxTypesResponse
        ?? ServiceHelper.PopulateNullResponse<GetTaxTypesResponse>();
    }
  
    private void LoadTaxTypes()
    {
      // Related taxes are requested so SalesTaxVisibility can reflect them for the selected type.
      AsyncWorker.Execute(() => GetTaxTypes(new GetTaxTypesRequest { IncludeRelatedTaxes = true }), delegate(GetTaxTypesResponse response)
      {

        // On failure the list stays as it was, the failure is shown as in Save, and saving stays blocked.
        if (response.Success)
        {
          _taxTypesLoaded = true;
          // A fresh collection replaces the old one, so any rows added before the load finished
          // are discarded.
          SalesTaxTypesList = new ObservableCollection<SalesTaxTypeInformation>();
          response.SalesTaxTypes.ForEach(SalesTaxTypesList.Add);
          // An empty property name signals that all properties changed, which refreshes bindings
          // to the replaced list and to every label.
          NotifyChanged("");
        }
        else
        {
          MessageBoxHelper.ShowError(response.FailureInformation, response.FailureInformation, priority: DispatcherPriority.ApplicationIdle);
        }
      }, this);
    }

    #endregion
  }
}
