/*
 * Holds the editable settings of one certificate type for a WPF back-office screen, starting from
 * the defaults set in the constructor. Two pairs of flags mirror each other: IsActive with
 * IsDisabled, and IsProvidedByCustomer with IsYardGenerated. Visibility values for the view are
 * derived from these flags and from ApplyAllCommodities. Pay enforce choices are kept in two
 * places that stay in step: the items of CertificatePayEnforceTypeList, whose check changes reach
 * ItemCheck and set the RequiredFor flags, and one check-list report parameter, whose options the
 * RequiredFor setters update. Two commands open popups through the controller, and their close
 * handlers copy back the chosen report or merge the chosen commodity ids.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;

using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Models.Commodity;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Client.BackOffice.Wpf.Controllers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    /// <summary>
    /// Only properties whose setters call NotifyChanged refresh their bindings when changed in
    /// code; auto properties such as Code, Description and ReportId raise no change notification.
    /// </summary>
    public class CertificateTypeDataViewModel : StandardViewModel
    {
        #region Model Declarations ****************************************************************

        /// <summary>
        /// _isActive and _isDisabled are always written as opposites by both setters, so either one
        /// alone defines the state.
        /// </summary>
        private bool _isActive;
        private bool _isDisabled;
        private string _reportName;
        private bool _isProvidedByCustomer;
        private bool _isYardGenerated;
        private bool _applyAllCommodities;
        private bool _requiredForPurchase;
        private bool _requiredForCash;
        private bool _requiredForEzCash;
        private bool _requiredForCheck;
        /// <summary>
        /// Filled by LoadPayEnforceTypes with one item for each entry of PayEnforceTypeList.
        /// </summary>
        private ObservableCollection<EnumExtendedClass<CertificatePayEnforceType>> _certificatePayEnforceTypeList= new ObservableCollection<EnumExtendedClass<CertificatePayEnforceType>>();
        private Visibility _yardGeneratedVisibility = Visibility.Collapsed;
        private Visibility _selectCommoditiesVisibility = Visibility.Collapsed;
        /// <summary>
        /// Ids of the commodities chosen for this type; CommodityDisplay and GetMultiCommodity both
        /// read it.
        /// </summary>
        private List<Guid> _relatedCommodities = new List<Guid>();
        private ObservableCollection<ReportParameterViewModel> _parameters = new ObservableCollection<ReportParameterViewModel>();


        #endregion Model Declarations *************************************************************





        #region Constructor ***********************************************************************

        public CertificateTypeDataViewModel()
        {
            // Each new instance gets a fresh Id, so a view model that stands for an existing
            // record needs Id assigned afterwards.
            Id = Guid.NewGuid();
            ReportId = null;
            Code = string.Empty;
            Description = string.Empty;
            // Setting this to false makes IsYardGenerated true and YardGeneratedVisibility
            // Visible, so a new type starts as yard generated.
            IsProvidedByCustomer = false;
            ApplicationType = null;
            DefaultNumberType = null;
            TimeToExpiration = null;
            ExpirationDateType = null;
            IsOneTimeUse = false;
            // False sets SelectCommoditiesVisibility to Visible, so commodity selection is shown
            // for a new type.
            ApplyAllCommodities = false;
            SaveToCustCerts = true;
            RelatedCommodities = new List<Guid>();
            // Taken from YardOptions.YardId at the moment of construction.
            OriginationYardId = YardOptions.YardId;
            AutoGenerateCertificate = false;
            // False here also sets _isActive to true, so InactiveVisible reads Collapsed for a new
            // type.
            IsDisabled = false;

            // The lambda ignores both of its arguments and only calls GetMultiCommodity.
            GetMultiCommodityCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectOtherCommodities), false, (a, o) => GetMultiCommodity(),
               null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, "");
            GetFormSearchCommand = new ViewAction(Helper.GetTextOptionsText(TextBindingName.SelectFormTemplate), false, (a, o) => GetForms(),
              null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, "");

            // Order matters: LoadParameters copies its options from CertificatePayEnforceTypeList,
            // so calling it first would leave the check list with no options.
            LoadPayEnforceTypes();
            LoadParameters();
        }

        #endregion Constructor ********************************************************************

        #region Public Properties ****************************************************************
        /// <summary>
        /// This is a flag to that keeps track if Type of certificate is active or not.
        /// </summary>
        public bool IsActive
        {
            get { return _isActive; }
            set
            {
                _isActive = value;
                // Writes the field directly, so the IsDisabled setter is not entered; only
                // IsActive and InactiveVisible are raised, and bindings to IsDisabled refresh only
                // when IsDisabled itself is set.
                _isDisabled = !value;

                NotifyChanged("IsActive");
                NotifyChanged("InactiveVisible");
            }
        }

        public Visibility InactiveVisible
        {
            get
            {
                // Example: IsActive false gives Visible, true gives Collapsed.
                return IsActive ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public bool IsDisabled
        {
            get { return _isDisabled; }
            set
            {
                _isDisabled = value;
                _isActive = !value;

                NotifyChanged("IsDisabled");
            }
        }

        /// <summary>
        /// Action command to launch popup for selecting Multi Commodities to apply certificate to.
        /// </summary>
        public ViewAction GetMultiCommodityCommand { get; set; }

        /// <summary>
        /// Action command to launch popup for selecting form to launch when adding Certificate Type.
        /// </summary>
        public ViewAction GetFormSearchCommand { get; set; }
    
        //*********************************** ITEM BINDINGS ****************************************
        public List<EnumsForBinding<CertificateApplicationType>> ApplicationTypeList
        {
            // Each read of these lists calls EnumSupport.GetEnumForBinding again; nothing is
            // cached in this class.
            get { return EnumSupport.GetEnumForBinding<CertificateApplicationType>(); }
        }

        public List<EnumsForBinding<CertificateNumberType>> DefaultNumberTypeList
        {
            get { return EnumSupport.GetEnumForBinding<CertificateNumberType>(); }
        }

        public List<EnumsForBinding<DateFormatType>> ExpirationDateTypeList
        {
            get { return EnumSupport.GetEnumForBinding<DateFormatType>(); }
        }

        public List<EnumsForBinding<CertificatePayEnforceType>> PayEnforceTypeList
        {
            get { return EnumSupport.GetEnumForBinding<CertificatePayEnforceType>(); }
        }

        /// <summary>
        /// ItemCheck only acts on items contained in the current list, so after this setter
        /// replaces the collection, checks on items of the old list no longer change the
        /// RequiredFor flags; no change notification is raised.
        /// </summary>
        public ObservableCollection<EnumExtendedClass<CertificatePayEnforceType>> CertificatePayEnforceTypeList
        {
            get { return _certificatePayEnforceTypeList; }
            set { _certificatePayEnforceTypeList = value; }
        }
        private void LoadParameters()
        {
            // The RequiredFor setters and the loop below both use Parameters.First(), so this
            // check-list parameter has to remain the first entry.
            Parameters.Add(new ReportParameterViewModel
            {
                ParameterName = "Enforce Options",
                Caption = "Required For",
                IsOptional = false,
                ParameterType = ReportParameterControlTypes.CheckList,
                AvailableOptions = new ObservableCollection<ReportParameterOptionViewModel>()
            });

            foreach (var ct in CertificatePayEnforceTypeList)
            {
                // Sequence is the key the RequiredFor setters match against the enum value cast to
                // int; BoolValue starts from the item's IsChecked.
                Parameters.First().AvailableOptions.Add(new ReportParameterOptionViewModel
                                                        {
                                                            Value = ct.Display,
                                                            Sequence = ct.Value,
                                                            BoolValue = ct.IsChecked
                                                        });
            }
        }

       
        private void LoadPayEnforceTypes()
        {
            foreach (var item in PayEnforceTypeList)
            {
                // Items keep the order in which PayEnforceTypeList returns the enum entries.
                CertificatePayEnforceTypeList.Add(new EnumExtendedClass<CertificatePayEnforceType>(item.ItemType));
            }
            // ItemChecked is shared by the generic type, not kept per instance, so every view
            // model adds its handler and ItemCheck keeps to the items of its own list.
            EnumExtendedClass<CertificatePayEnforceType>.ItemChecked += ItemCheck;
        }
        /// <summary>
        /// Copies a checked or unchecked pay enforce type of this view model's list into the
        /// matching RequiredFor flag. Any enum value not listed here is ignored.
        /// </summary>
        private void ItemCheck(EnumExtendedClass<CertificatePayEnforceType> obj)
        {
            if (!CertificatePayEnforceTypeList.Contains(obj)) return;
            switch (obj.ItemType)
            {
                case CertificatePayEnforceType.Purchase:
                    // Setting the flag through its property also writes the value into the
                    // matching check-list option, keeping both copies in step.
                    RequiredForPurchase = obj.IsChecked;
                    break;
                case CertificatePayEnforceType.Cash:
                    RequiredForCash = obj.IsChecked;
                    break;
                case CertificatePayEnforceType.EZCash:
                    RequiredForEzCash = obj.IsChecked;
                    break;
                case CertificatePayEnforceType.Check:
                    RequiredForCheck = obj.IsChecked;
                    break;
            }
        }

        public Guid Id { get; set; }
        /// <summary>
        /// Stays null until GetFormClosed sets it from the report picked in the popup.
        /// </summary>
        public Guid? ReportId { get; set; }

        public string ReportName {
            get { return _reportName; }
            set
            {
                _reportName = value;
                NotifyChanged("ReportName");
            }
        }
        public string Code { get; set; }

        public string Description { get; set; }

        public bool IsProvidedByCustomer {
            get { return _isProvidedByCustomer; }
            set
            {
                _isProvidedByCustomer = value;
                // The partner field is written directly so the IsYardGenerated setter is not
                // re-entered, and both names are raised so both bindings refresh. Example: true
                // here gives _isYardGenerated false and YardGeneratedVisibility Collapsed.
                _isYardGenerated = !value;
                YardGeneratedVisibility = _isYardGenerated ? Visibility.Visible : Visibility.Collapsed;

                NotifyChanged("IsProvidedByCustomer");
                NotifyChanged("IsYardGenerated");
            }
        }

        public bool IsYardGenerated
        {
            get { return _isYardGenerated; }
            set
            {
                _isYardGenerated = value;
                // Mirror of IsProvidedByCustomer: true here sets _isProvidedByCustomer false and
                // YardGeneratedVisibility Visible.
                _isProvidedByCustomer = !value;
                YardGeneratedVisibility = _isYardGenerated ? Visibility.Visible : Visibility.Collapsed;

                NotifyChanged("IsYardGenerated");
                NotifyChanged("IsProvidedByCustomer");
            }
        }

        public Visibility YardGeneratedVisibility
        {
            get { return _yardGeneratedVisibility; }
            set
            {
                _yardGeneratedVisibility = value;
                NotifyChanged("YardGeneratedVisibility");
            }
        }

        

        public int? ApplicationType { get; set; }

        public int? DefaultNumberType { get; set; }

        public int? TimeToExpiration { get; set; }

        public int? ExpirationDateType { get; set; }

        public bool IsOneTimeUse { get; set; }

        public bool AutoGenerateCertificate { get; set; }

        public bool ApplyAllCommodities {
            get { return _applyAllCommodities; }
            set
            {
                _applyAllCommodities = value;
                // Example: true gives Collapsed, hiding commodity selection; false gives Visible.
                SelectCommoditiesVisibility = _applyAllCommodities ? Visibility.Collapsed : Visibility.Visible;
                NotifyChanged("ApplyAllCommodities");
            }
        }

        public Visibility SelectCommoditiesVisibility {
            get { return _selectCommoditiesVisibility; }
            set
            {
                _selectCommoditiesVisibility = value;
                NotifyChanged("SelectCommoditiesVisibility");
            }
        }

        public bool SaveToCustCerts { get; set; }

        public bool SaveToImagesOnTktClose { get; set; }

        public Guid OriginationYardId { get; set; }

        /// <summary>
        /// The setter replaces the list without notification; GetMultiCommodityClosed changes the
        /// list in place instead.
        /// </summary>
        public List<Guid> RelatedCommodities
        {
            get { return _relatedCommodities; }
            set { _relatedCommodities = value; }
        }

        /// <summary>
        /// Set by GetMultiCommodityClosed, and shown by CommodityDisplay only when exactly one
        /// commodity id is held.
        /// </summary>
        public string Commodity { get; set; }

        public string CommodityDisplay
        {
            get
            {
                // ApplyAllCommodities wins over the list. Examples: not all and one id gives
                // Commodity; three ids gives the multiple options text; no ids gives an empty
                // string.
                var returnValue = string.Empty;
                if (ApplyAllCommodities)
                {
                    returnValue = Helper.GetTextOptionsText(TextBindingName.AllCommodities);
                   
                }
                else if (RelatedCommodities.Count == 1)
                {
                    returnValue = Commodity;
                }
                else if (RelatedCommodities.Count > 1)
                {
                    returnValue = Helper.GetTextOptionsText(TextBindingName.MultipleOptions);
                }
                return returnValue;
            }
        }

        public ObservableCollection<ReportParameterViewModel> Parameters
        {
            get { return _parameters; }
            set { _parameters = value; }
        }

        /// <summary>
        /// Each RequiredFor setter stores the flag, finds the option of the first parameter whose
        /// Sequence equals the enum value, and sets its BoolValue; it raises no change notification
        /// and does not write back to the EnumExtendedClass item.
        /// </summary>
        public bool RequiredForPurchase
        {
            get { return _requiredForPurchase; }
            set
            {
                _requiredForPurchase = value;
                // Parameters can be replaced through its setter, so a null or empty collection or
                // a missing option ends the setter after the flag is stored.
                if (Parameters == null) return;
                if (Parameters.FirstOrDefault() == null) return;
                var itm = Parameters.First().AvailableOptions.FirstOrDefault(opt => opt.Sequence == (int)CertificatePayEnforceType.Purchase);
                if (itm == null) return;
                itm.BoolValue = _requiredForPurchase;
            }
        }
        public bool RequiredForCash
        {
            get { return _requiredForCash; }
            set
            {
                // Same steps as RequiredForPurchase, matched on the Cash value.
                _requiredForCash = value;
                if (Parameters == null) return;
                if (Parameters.FirstOrDefault() == null) return;
                var itm = Parameters.First().AvailableOptions.FirstOrDefault(opt => opt.Sequence == (int)CertificatePayEnforceType.Cash);
                if (itm == null) return;
                itm.BoolValue = _requiredForCash;
            }
        }

        public bool RequiredForEzCash
        {
            get { return _requiredForEzCash; }
            set
            {
                // Same steps as RequiredForPurchase, matched on the EZCash value.
                _requiredForEzCash = value;
                if (Parameters == null) return;
                if (Parameters.FirstOrDefault() == null) return;
                var itm = Parameters.First().AvailableOptions.FirstOrDefault(opt => opt.Sequence == (int)CertificatePayEnforceType.EZCash);
                if (itm == null) return;
                itm.BoolValue = _requiredForEzCash;
            }
        }
        public bool RequiredForCheck
        {
            get { return _requiredForCheck; }
            set
            {
                // Same steps as RequiredForPurchase, matched on the Check value.
                _requiredForCheck = value;
                if (Parameters == null) return;
                if (Parameters.FirstOrDefault() == null) return;
                var itm = Parameters.First().AvailableOptions.FirstOrDefault(opt => opt.Sequence == (int)CertificatePayEnforceType.Check);
                if (itm == null) return;
                itm.BoolValue = _requiredForCheck;
            }
        }




        #endregion

        #region Commands **************************************************************************
        private void GetForms()
        {
            // A new sink is made on each call, so each popup gets its own closed handler.
            var eventSink = new ViewResultEventSinks();
            eventSink.ViewClosed += GetFormClosed;
            // Passes FormType Certificate_Application as the popup's argument; the outcome arrives
            // later through GetFormClosed.
            Controller.Action("Report", "SelectReportSqlPopUp", new { FormType = FormType.Certificate_Application }, eventSink);
        }

        private void GetFormClosed(object sender, ViewResultEventArgs args)
        {
            // Leaves ReportId and ReportName unchanged when the model is of another type, the
            // popup was cancelled or no report was selected.
            if (!(args.ViewResult.Model is SelectReportViewModel selectReport)) return;
            if (selectReport.IsCancel) return;

            var selectedReport = selectReport.SelectedReport;
            if (selectedReport == null) return;

            ReportId = selectedReport.Id;
            // ReportName raises a change for its binding; ReportId does not.
            ReportName = selectedReport.Name;
        }

        private void GetMultiCommodity()
        {
            var availableOptions = new ObservableCollection<ReportParameterOptionViewModel>();


            // The current selection is passed to the popup as options that carry only GuidValue.
            RelatedCommodities.ForEach(cm =>
            {
                var opt = new ReportParameterOptionViewModel
                {
                    GuidValue = cm
                };
                availableOptions.Add(opt);
            });


            var eventSink = new ViewResultEventSinks();
            eventSink.ViewClosed += GetMultiCommodityClosed;
            // The anonymous object exposes the options under the property name availableOptions.
            Controller.Action("Commodity", "CommodityLookupMultiSelectAllYards", new { availableOptions }, eventSink);
        }

        private void GetMultiCommodityClosed(object sender, ViewResultEventArgs args)
        {
            if (!(args.ViewResult.Model is CommodityLookupMultiSelectViewModel multiCommodity)) return;
            if (multiCommodity.IsCancel) return;

            // Without IsClear the ids are only merged, so the list can only grow. Example: holding
            // A and B, a return of B and C gives A, B and C.
            if (multiCommodity.IsClear)
            {
                RelatedCommodities.Clear();
            }
            var item = multiCommodity.SelectedCommodities;
            // If IsClear emptied the list and SelectedCommodities is null, this returns with the
            // list empty and CommodityDisplay is not raised.
            if (item == null) return;

            foreach (var commodity in item)
            {
                // Skips ids already held, so each id is stored once.
                if (RelatedCommodities.Any(c => c == commodity.Id)) continue;
                RelatedCommodities.Add(commodity.Id);
            }
            // Commodity holds a name only when exactly one is chosen. It takes the name of the
            // returned item that matches the one commodity left, and keeps the current name if
            // that commodity was not returned.
            if (RelatedCommodities.Count == 1)
            {
                var single = item.FirstOrDefault(c => c.Id == RelatedCommodities[0]);
                if (single != null) Commodity = single.PrintDescription;
            }
            // CommodityDisplay is computed, so it is raised once after the merge.
            NotifyChanged("CommodityDisplay");
        }

        #endregion Commands



    }
}
