/*
 * Backs a WPF view for adding or editing one certificate type. The constructor builds an empty
 * CertificateTypeDataViewModel, starts an asynchronous fetch when given a non-empty id, and
 * registers Save and Cancel actions. Loaded data is mapped into the view model, and its first
 * report parameter becomes a ReportParameterViewModel whose options at sequences 0 to 3 set the
 * checked state of the purchase, cash, EZCash and check pay-enforce entries. Saving runs PreSave's
 * validation chain, which stops at the first missing field, then maps the view model back into a
 * CertificateTypeInformation, sends it through the back-office service and closes the view on
 * success.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Dispatch;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;
using System.Windows.Threading;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class EditCertificateTypeViewModel : ViewModel
    {
        #region Properties And Constructors

        public EditCertificateTypeViewModel(Guid id)
        {

            // CertificateType and Labels must exist before LoadData, because the asynchronous
            // callback maps fetched data into this existing CertificateType instance rather than
            // replacing it.
            CertificateType = new CertificateTypeDataViewModel();
            Labels = new CertificateTypeLabels();
            LoadData(id);
            // Save goes through PreSave so validation and field clean-up happen before anything is
            // sent; the action itself never closes the view, Save does that only after a
            // successful response.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Save), false,
               (a, o) =>
               {
                  PreSave();
               }
               , null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Save"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false,
               (a, o) =>
               {
                  Controller.CloseViewForModel(this);
               }
               , null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
        }
        public string ViewTitle { get { return Helper.GetTextOptionsText(TextBindingName.CertificateTypeAddEditTitle); } }
        public string GeneralDisplay { get { return Helper.GetTextOptionsText(TextBindingName.General); } }
        public CertificateTypeLabels Labels { get; set; }
        public CertificateTypeDataViewModel CertificateType { get; set; }

        #endregion
        #region Conversions

        /// <summary>
        /// Converts only the first service parameter: the target collection is always cleared,
        /// stays empty when the list has none, and any further parameters are dropped.
        /// ParameterControlType is copied to ParameterType by hand after the map, and each option
        /// is mapped into a new option view model.
        /// </summary>
        private void ParameterListToReportParameterViewModelList(ParameterList parameterList, ObservableCollection<ReportParameterViewModel> reportParameters)
        {
            reportParameters.Clear();

            var parameter = parameterList.Parameters.FirstOrDefault();
            if (parameter == null)
                return;

            var reportParameter = new ReportParameterViewModel();
            Mapper.Map(parameter, reportParameter);

            reportParameter.ParameterType = parameter.ParameterControlType;
            foreach (var option in parameter.AvailableOptions)
            {
                var optionVm = new ReportParameterOptionViewModel();
                Mapper.Map(option, optionVm);
                reportParameter.AvailableOptions.Add(optionVm);
            }
            
            reportParameters.Add(reportParameter);
        }

        /// <summary>
        /// Reverse of the conversion above: clears the service list and writes back at most one
        /// parameter, built from the first view-model parameter. An option whose Value equals
        /// TextValue gets BoolValue true, and other options keep whatever BoolValue the mapping
        /// gave them; with TextValue "B" and options "A" and "B", "B" is forced true.
        /// </summary>
        private void ReportParameterViewModelListToParameterList(ObservableCollection<ReportParameterViewModel> reportParameters, ParameterList parameterList)
        {
            parameterList.Parameters.Clear();

            var reportParameter = reportParameters.FirstOrDefault();
            if (reportParameter == null)
                return;

            var parameter = new ParameterInformation();
            Mapper.Map(reportParameter, parameter);
            parameter.ParameterControlType = reportParameter.ParameterType;
            foreach (var optionVm in reportParameter.AvailableOptions)
            {
                var option = new ParameterValueInformation();
                Mapper.Map(optionVm, option);
                if (reportParameter.TextValue == optionVm.Value)
                    option.BoolValue = true;
                parameter.AvailableOptions.Add(option);
            }

            parameterList.Parameters.Add(parameter);
        }
        #endregion
        #region Methods
        private void LoadData(Guid id)
        {
            // An empty id loads nothing, so the view edits the defaults created in the
            // constructor.
            if (id == Guid.Empty)
                return;

            // The service call runs in the background and the second lambda handles the response;
            // on failure an error box is shown and CertificateType keeps its defaults.
            AsyncWorker.Execute(() =>
            {
                return GetCertificateType(new GetCertificateTypeRequest { Id = id });
            }, response =>
            {
                if (response.Success)
                    LoadDataImplementation(response);
                else
                    MessageBoxHelper.ShowError(response.FailureInformation);
            }
            , this);
        }

        private void LoadDataImplementation(GetCertificateTypeResponse response)
        {
            Mapper.Map(response.CertificateType, CertificateType);
            // IsActive is derived here as the inverse of the mapped IsDisabled flag.
            CertificateType.IsActive = !CertificateType.IsDisabled;

            ParameterListToReportParameterViewModelList(response.CertificateType.ParameterList, CertificateType.Parameters);
            var pv = CertificateType.Parameters.FirstOrDefault();
            if (pv != null)
            {
                var options = pv.AvailableOptions;
                // Option sequence numbers map to pay-enforce types: 0 Purchase, 1 Cash, 2 EZCash,
                // 3 Check. A missing sequence leaves that entry's IsChecked unchanged, and each
                // First call expects the list to contain its item type; for example an option with
                // sequence 1 and BoolValue true checks Cash.
                var o = options.FirstOrDefault(opt => opt.Sequence == 0);
                var eEc = CertificateType.CertificatePayEnforceTypeList.First(itm => itm.ItemType == CertificatePayEnforceType.Purchase);
                if (o != null && eEc != null)
                    eEc.IsChecked = o.BoolValue;

                o = options.FirstOrDefault(opt => opt.Sequence == 1);
                var eC = CertificateType.CertificatePayEnforceTypeList.First(itm => itm.ItemType == CertificatePayEnforceType.Cash);
                if (o != null && eC != null)
                    eC.IsChecked = o.BoolValue;

                o = options.FirstOrDefault(opt => opt.Sequence == 2);
                eEc = CertificateType.CertificatePayEnforceTypeList.First(itm => itm.ItemType == CertificatePayEnforceType.EZCash);
                if (o != null && eEc != null)
                    eEc.IsChecked = o.BoolValue;

                o = options.FirstOrDefault(opt => opt.Sequence == 3);
                var eCh = CertificateType.CertificatePayEnforceTypeList.First(itm => itm.ItemType == CertificatePayEnforceType.Check);
                if (o != null && eCh != null)
                    eCh.IsChecked = o.BoolValue;
            }
          
            // Raises change notification once all fields are set so bound controls show the loaded
            // values.
            NotifyChanged();
        }

        private static GetCertificateTypeResponse GetCertificateType(GetCertificateTypeRequest request)
        {
            // A response that is null or not a GetCertificateTypeResponse is replaced by
            // PopulateNullResponse, so the caller can read Success without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.GetCertificateType(request)) as GetCertificateTypeResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCertificateTypeResponse>();
            return response;
        }

        private static SaveCertificateTypeResponse SaveCertificateType(SaveCertificateTypeRequest request)
        {
            // Same fallback as for loading, so Save's callback can always read Success.
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveCertificateType(request)) as SaveCertificateTypeResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SaveCertificateTypeResponse>();
            return response;
        }

        /// <summary>
        /// Checks run in a fixed order; the first failure shows a message naming the missing field
        /// and returns without saving. The yard is always required, the report, application type,
        /// number type, expiration time and its unit only for yard-generated types, and commodities
        /// unless ApplyAllCommodities is set.
        /// </summary>
        private void PreSave()
        {
            var certType = CertificateType;

            if (certType.OriginationYardId == Guid.Empty)
            {
                MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.Yard)}!");
                return;
            }

            if (certType.IsYardGenerated)
            {
                if (certType.ApplicationType == null)
                {
                    MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.CertificateTypeApplicationTypeRequired)}!");
                    return;
                }

                // A null ReportId and Guid.Empty both count as missing.
                if ((certType.ReportId == null) || (certType.ReportId == Guid.Empty))
                {
                    MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.Report)}!");
                    return;
                }

                if (certType.DefaultNumberType == null)
                {
                    MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.CertificateTypeDefaultNumberTypeRequired)}!");
                    return;
                }

                // A TimeToExpiration of zero counts as missing, the same as null.
                if ((certType.TimeToExpiration == null) || (certType.TimeToExpiration.Equals(0)))
                {
                    MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.CertificateTypeTimeToExpirationRequired)}!");
                    return;
                }

                if (certType.ExpirationDateType == null)
                {
                    MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.CertificateTypeTimeToExpirationUnitRequired)}!");
                    return;
                }
            }

            if (!certType.ApplyAllCommodities && !certType.RelatedCommodities.Any())
            {
                MessageBoxHelper.Show($"{Helper.GetTextOptionsText(TextBindingName.Commodity)}!");
                return;
            }

            // When cash, check and EZCash are all required, purchase is marked required too;
            // otherwise RequiredForPurchase stays as the user set it.
            if ((certType.RequiredForCash) && (certType.RequiredForCheck) && (certType.RequiredForEzCash))
                certType.RequiredForPurchase = true;

            // For customer-provided types the yard-generated fields are sent as null; this runs
            // after validation, so it applies even when IsYardGenerated is also set.
            if (certType.IsProvidedByCustomer)
            {
                //Set default values off...
                certType.ReportId = null;
                certType.ApplicationType = null;
                certType.DefaultNumberType = null;
                certType.TimeToExpiration = null;
                certType.ExpirationDateType = null;
            }
            Save();
        }

        private  void Save()
        {
         
            // A new service object is filled from the view model, then its ParameterList is
            // cleared and rebuilt from the view-model parameters, so it must be non-null after the
            // map.
            var certType = new CertificateTypeInformation();
            Mapper.Map(CertificateType, certType);

            ReportParameterViewModelListToParameterList(CertificateType.Parameters, certType.ParameterList);

            AsyncWorker.Execute(() =>
            {
                return SaveCertificateType(new SaveCertificateTypeRequest { CertificateType = certType });
            }, response =>
            {
                // On failure a status message is shown at idle priority and the view stays open
                // with the user's edits.
                if (response.Success)
                    Controller.CloseViewForModel(this);
                else
                    StatusMessageHelper.Show(response.FailureInformation,CODE.Framework.Wpf.Mvvm.ApplicationStatus.Failed, DispatcherPriority.ApplicationIdle); 
            }
            , this);
        }
        #endregion

    }
}
