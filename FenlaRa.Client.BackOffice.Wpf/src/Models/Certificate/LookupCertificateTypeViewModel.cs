/*
 * Backs a certificate type lookup dialog. The constructor first registers the dialog's actions,
 * then starts an asynchronous load of the full type list. When preselected options are passed, it
 * also starts an id lookup that adds any types still missing and then marks the matching ones as
 * selected. Both callbacks write to CertificateTypeCollection, and their completion order is not
 * fixed. A search replaces the list with the server's result after single-letter words are
 * stripped from the search text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Layout;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Report;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    /// <summary>
    /// Lookup dialog for certificate types; the selection left in SelectedCertificateTypeCollection
    /// is the result when Success is set by Select or Reset, and null means the caller asked for a reset.
    /// </summary>
    public class LookupCertificateTypeViewModel : SearchViewModel
    {
        /// <summary>
        /// Rows shown in the dialog; it is refilled in place by SetCertificateTypeCollection and
        /// extended by the id lookup.
        /// </summary>
        private ObservableCollection<CertificateTypeListDataViewModel> _certificateTypeCollection = new ObservableCollection<CertificateTypeListDataViewModel>();

        /// <summary>
        /// Holds instances taken from CertificateTypeCollection at the moment they were selected;
        /// ClearSelection sets it to null.
        /// </summary>
        private ObservableCollection<CertificateTypeListDataViewModel> _selectedCertificateTypeCollection = new ObservableCollection<CertificateTypeListDataViewModel>();

        /// <summary>
        /// Taken only around the add in the id lookup callback.
        /// </summary>
        private readonly object _listLock = new object();

        /// <summary>
        /// A null or empty availableOptions skips the preselection step entirely; only the full
        /// list is loaded.
        /// </summary>
        public LookupCertificateTypeViewModel(ObservableCollection<ReportParameterOptionViewModel> availableOptions = null)
            : base(AutoCompleteType.CertificateType, false)
        {
            // Must be assigned before LoadSelectedCertificateTypes runs, because that method reads
            // it to decide whether to start the id lookup.
            AvailableOptions = availableOptions;
            LoadActions();
            ShowAllMethod();
            LoadSelectedCertificateTypes();
        }

        public ObservableCollection<ReportParameterOptionViewModel> AvailableOptions { get; set; }

        /// <summary>
        /// Stays false when the view is closed through Close or Cancel, since neither action sets
        /// it.
        /// </summary>
        public bool Success { get; set; }

        public string ViewTitle
        {
            get
            {
                // Compares the enum values as ints; First throws InvalidOperationException if no
                // text entry has the SelectCertificateType code.
                return TextOptions.TextList.First(t => ((int) t.BindingCodeEnum) == ((int) TextBindingName.SelectCertificateType)).Text;
            }
        }
        /// <summary>
        /// Appends ": " to the Filter text, so "Filter" becomes "Filter: ".
        /// </summary>
        public string FilterDisplay { get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": "; } }

        public ObservableCollection<CertificateTypeListDataViewModel> CertificateTypeCollection
        {
            get { return _certificateTypeCollection; }
            // Raises a change notification only when the whole collection is replaced; adds and
            // removes are reported by the ObservableCollection itself.
            set { _certificateTypeCollection = value; NotifyChanged("CertificateTypeCollection");}
        }

        public ObservableCollection<CertificateTypeListDataViewModel> SelectedCertificateTypeCollection
        {
            get { return _selectedCertificateTypeCollection; }
            set { _selectedCertificateTypeCollection = value; NotifyChanged("SelectedCertificateTypeCollection"); }
        }
        
      /// <summary>
        /// Calls the back office service to get certificate types by their ids.
        /// </summary>
        private static GetCertificateTypesByIdsResponse GetCertificateTypesByIds(GetCertificateTypesByIdsRequest request)
        {
            // If the call's result is not a GetCertificateTypesByIdsResponse, the object from
            // PopulateNullResponse is returned instead, and the callbacks read Success on it
            // without a null check.
            var response = new ServiceHelper().Call<IBackOfficeService>((x => x.GetCertificateTypesByIds(request))) as GetCertificateTypesByIdsResponse ?? ServiceHelper.PopulateNullResponse<GetCertificateTypesByIdsResponse>();
            return response;
        }

        private void LoadSelectedCertificateTypes()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                // Sends the GuidValue of every option as it stands, so repeated option ids go into
                // the request unchanged.
                AsyncWorker.Execute(() => GetCertificateTypesByIds(new GetCertificateTypesByIdsRequest
                {
                    Ids = AvailableOptions.Select(ao => ao.GuidValue).ToList()
                }),
                (response =>
                {
                    // On failure an error box is shown and nothing is preselected.
                    if (response.Success)
                    {
                        foreach (var certificateType in response.CertificateTypes)
                        {
                            // Types already in the list are skipped; the rest are converted and
                            // added to the list.
                            var exitingCertificateType = CertificateTypeCollection.FirstOrDefault(c => c.Id == certificateType.Id);
                            if (exitingCertificateType == null)
                            {
                                lock (_listLock)
                                {
                                    CertificateTypeCollection.Add(certificateType.ConvertToType<CertificateTypeListInformation, CertificateTypeListDataViewModel>());
                                }
                            }
                        }

                        // Runs after the ids reply; the full list load started earlier may not
                        // have finished yet, so the types added above make the options selectable.
                        SelectCertificateTypesFromAvailableOptions();
                    }
                    else
                        MessageBoxHelper.ShowError(response.FailureInformation);
                }), this);
            }
        }
        /// <summary>
        /// For each option, adds the listed type whose Id equals its GuidValue, unless that type is
        /// already selected. Options with no matching type are skipped. For example, options A, B,
        /// A with only A listed select A once.
        /// </summary>
        private void SelectCertificateTypesFromAvailableOptions()
        {
            if (AvailableOptions != null && AvailableOptions.Any())
            {
                foreach (var availableOption in AvailableOptions)
                {
                    var certificateTypeExists = CertificateTypeCollection.Any(c => c.Id == availableOption.GuidValue);
                    var alreadySelected = SelectedCertificateTypeCollection.Any(c => c.Id == availableOption.GuidValue);
                    if (certificateTypeExists && !alreadySelected)
                    {
                        SelectedCertificateTypeCollection.Add(CertificateTypeCollection.FirstOrDefault(c => c.Id == availableOption.GuidValue));
                    }
                }
            }
        }

        /// <summary>
        /// Registers four actions. Reset clears the selection, Select confirms it, and Close and
        /// Cancel both close the view without setting Success.
        /// </summary>
        private void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Reset)).Text, false, (a, o) => ClearSelection(), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane"));
            // Looks up the Select text by comparing the enum values as ints, like ViewTitle.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => ((int)t.BindingCodeEnum) == ((int)TextBindingName.Select)).Text, false, (a, o) => Select(), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == (TextBindingName.Close)).Text, false, (a, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Cancel), false, (a, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, default(ViewActionSignificance), null, "CODE.Framework-Icon-ClosePane"));
        }

        private void Select()
        {
            // The selection is null only after ClearSelection, so an empty selection still closes
            // the view with Success true.
            if (SelectedCertificateTypeCollection == null)
                return;

            Success = true;
            Controller.CloseViewForModel(this);
        }

        private void ClearSelection()
        {
            // A null selection together with Success set to true is how a reset is told apart from
            // an empty confirmed selection.
            SelectedCertificateTypeCollection = null;
            Success = true;
            Controller.CloseViewForModel(this);
        }

        /// <summary>
        /// Reruns the current search when there is search text; otherwise reloads the full list.
        /// </summary>
        private void RefreshData()
        {
            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
                return;
            }
            ShowAll();
        }

        /// <summary>
        /// Clears the list, keeps the first item seen for each Id and sorts by Description. For
        /// example, (1,"B"), (2,"A"), (1,"C") becomes (2,"A"), (1,"B"). Types added earlier by the
        /// id lookup stay in the list only if this input contains them.
        /// </summary>
        private void SetCertificateTypeCollection(IEnumerable<CertificateTypeListInformation> certificateTypeCollection)
        {
            CertificateTypeCollection.Clear();
            foreach (var certificateType in certificateTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var certificateTypeViewModel = new CertificateTypeListDataViewModel();
                Mapper.Map(certificateType, certificateTypeViewModel);
                CertificateTypeCollection.Add(certificateTypeViewModel);
            }
        }
        /// <summary>
        /// Calls the back office service to get the certificate type list.
        /// </summary>
        private static GetCertificateTypesResponse GetCertificateTypeList(GetCertificateTypesRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>((x => x.GetCertificateTypes(request))) as GetCertificateTypesResponse ?? ServiceHelper.PopulateNullResponse<GetCertificateTypesResponse>();
            return response;
        }
        /// <summary>
        /// Requests every type with an empty request. A failure here goes to the status bar,
        /// whereas a failed id lookup shows an error box.
        /// </summary>
        private void ShowAllMethod()
        {
            AsyncWorker.Execute(() => GetCertificateTypeList(new GetCertificateTypesRequest()), response =>
            {
                if (response.Success)
                    SetCertificateTypeCollection(response.CertificateTypes);
                else
                    StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// Calls the back office service to search certificate types.
        /// </summary>
        private static SearchCertificateTypeResponse SearchCertificateType(SearchCertificateTypeRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>((x => x.SearchCertificateType(request))) as SearchCertificateTypeResponse ?? ServiceHelper.PopulateNullResponse<SearchCertificateTypeResponse>();
            return response;
        }
        private void TriggerSearchMethod()
        {
            // Search text that is blank or only whitespace sends nothing.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            // Example: "ab c de" splits into ab, c and de; de and ab survive the filter, so the
            // box becomes "ab de", the notification shows, and "ab de" is searched. "a b" leaves
            // nothing and returns after clearing the box.
            var searchParameters = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var fixedSearchParameters = searchParameters.Where(t=>t.Trim().Length > 1).ToArray();

            if (searchParameters.Count != fixedSearchParameters.Length)
            {
                // The search box is rewritten to the filtered words so the user sees what was
                // sent; if every word was one letter, nothing is sent.
                SearchString = String.Join(" ", fixedSearchParameters);
                Controller.Notification("Single letters will be ignored in the search");
                if (fixedSearchParameters.Length == 0)
                    return;
            }
            // Sends the filtered SearchString as one text and not the split words.
            AsyncWorker.Execute(() => SearchCertificateType(new SearchCertificateTypeRequest
            {
                SearchText = SearchString
            }), response =>
            {
                if (response.Success)
                {
                    // Results pass through the same dedupe and sort, replacing whatever rows were
                    // shown.
                    SetCertificateTypeCollection(response.Types);
                }
                else
                    StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        /// <summary>
        /// These overrides route the SearchViewModel show-all and search operations to this class's
        /// service calls.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Left empty, so this operation has no effect for this dialog.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
