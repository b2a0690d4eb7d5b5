/*
 * Backs a searchable list of certificate types with Add, Edit and Close actions. The constructor
 * registers the actions and then starts loading the full list. ShowAll and TriggerSearch, called
 * through the SearchViewModel base, run a service call on AsyncWorker. On success, the results go
 * to SetCertificateTypeCollection, which removes duplicates, sorts, rebuilds the list and selects
 * the first row. On failure, the failure information is shown as a status message. Add and Edit
 * reload through RefreshData once the view they opened is closed, repeating whichever query
 * matches the current search text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class ListCertificateTypeViewModel : SearchViewModel
    {
        /// <summary>
        /// Actions are registered before the first load, so they exist before any row is selected.
        /// </summary>
        public ListCertificateTypeViewModel()
            : base(AutoCompleteType.CertificateType)
        {
            LoadActions();
            ShowAllMethod();
        }

        public string ViewTitle
        {
            // First throws if TextOptions has no entry for the binding code; the same holds for
            // the other display texts and action captions.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.CertificateTypeList).Text; }
        }

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": "; }
        }

        /// <summary>
        /// Read only when a request is built, so changing it has no effect until the next ShowAll
        /// or search.
        /// </summary>
        public bool IncludeInactive { get; set; }

        public string IncludeInactiveDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactive).Text + "?"; }
        }

        private ObservableCollection<CertificateTypeListDataViewModel> _certificateTypeCollection = new ObservableCollection<CertificateTypeListDataViewModel>();
        public ObservableCollection<CertificateTypeListDataViewModel> CertificateTypeCollection
        {
            get { return _certificateTypeCollection; }
            set
            {
                _certificateTypeCollection = value;
                // SetCertificateTypeCollection clears and refills the existing instance, so this
                // notification fires only when the whole collection is replaced.
                NotifyChanged("CertificateTypeCollection");
            }
        }

        private CertificateTypeListDataViewModel _selectedCertificateType;
        public CertificateTypeListDataViewModel SelectedCertificateType
        {
            get { return _selectedCertificateType; }
            set
            {
                _selectedCertificateType = value;
                // Re-evaluates each action's can-execute check, which is how Edit becomes enabled
                // only while a row is selected.
                InvalidateAllActions();
                NotifyChanged("SelectedCertificateType");
            }
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text,
                                       false,
                                       (action, o) =>
                                       {
                                           // The refresh is attached only when the controller
                                           // returns a ViewResult; any other result opens nothing
                                           // to wait for.
                                           var result = Controller.Action("Certificate", "CertificateTypeAdd", null).Result as ViewResult;
                                           if (result != null)
                                               result.ViewClosed += (s, e) => RefreshData();
                                       },
                                       null, null, null, "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,
                                       false,
                                       (action, o) =>
                                       {
                                           // Reads SelectedCertificateType.Id; the can-execute
                                           // check below keeps this from running with no
                                           // selection.
                                           var result = Controller.Action("Certificate", "CertificateTypeEdit", new ActionParameter<Guid>(SelectedCertificateType.Id)).Result as ViewResult;
                                           if (result != null)
                                               result.ViewClosed += (s, e) => RefreshData();
                                       },
                                       (action, o) => SelectedCertificateType != null,
                                       null, null, "CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                                       false,
                                       (action, o) => Controller.CloseViewForModel(this),
                                       null, null, null, "CODE.Framework-Icon-ClosePane"));
        }

        /// <summary>
        /// An empty SearchString reloads the full list; otherwise the current search is run again,
        /// so the list matches what the user last asked for.
        /// </summary>
        private void RefreshData()
        {
            if (string.IsNullOrEmpty(SearchString))
                ShowAll();
            else
                TriggerSearch();
        }

        private void SetCertificateTypeCollection(IEnumerable<CertificateTypeListInformation> certificateTypeCollection)
        {
            CertificateTypeCollection.Clear();
            // Keeps the first record for each Id, then sorts by Description. For example, records
            // (A, "Zinc"), (A, "Alpha") and (B, "Brass") become Brass, then Zinc.
            var listItems = certificateTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description);
            foreach (var item in listItems)
            {
                var itemVm = new CertificateTypeListDataViewModel();
                CODE.Framework.Core.Utilities.Mapper.Map(item, itemVm);
                CertificateTypeCollection.Add(itemVm);
            }
            // An empty result selects null, which disables Edit through the
            // SelectedCertificateType setter.
            SelectedCertificateType = CertificateTypeCollection.FirstOrDefault();
        }

        #region ShowAllMethod

        private static GetCertificateTypesResponse GetCertificateTypeList(GetCertificateTypesRequest request)
        {
            var response =
                new ServiceHelper().Call(service => service.GetCertificateTypes(request)) as
                GetCertificateTypesResponse;

            // A null or wrong-typed response is replaced by a populated empty one, so the callback
            // can always read Success.
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCertificateTypesResponse>();

            return response;
        }

        private void ShowAllMethod()
        {
            // The request is built inside the worker lambda, so it uses IncludeInactive as it
            // stands when the work runs; the callback receives that lambda's response.
            AsyncWorker.Execute(() => GetCertificateTypeList(new GetCertificateTypesRequest
                {
                    IncludeInactive = IncludeInactive
                }), response =>
                {
                    if (response.Success)
                        SetCertificateTypeCollection(response.CertificateTypes);
                    else
                        StatusMessageHelper.Show(response.FailureInformation);
                }, this);
        }

        #endregion ShowAllMethod


        #region TriggerSearchMethod

        private static SearchCertificateTypeResponse SearchCertificateType(SearchCertificateTypeRequest request)
        {
            var response =
                new ServiceHelper().Call(service => service.SearchCertificateType(request)) as
                SearchCertificateTypeResponse;

            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchCertificateTypeResponse>();

            return response;
        }

        private void TriggerSearchMethod()
        {
            // A search string that is empty or only spaces sends no request.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;

            var split = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Drops one-letter words. For example, "a steel b" gives split count 3 and newValue
            // ["steel"], so SearchString becomes "steel" and the user is told; "a b" leaves
            // nothing, and no request is sent.
            var newValue = split.Where(t => t.Trim().Length > 1).ToArray();
            if (split.Count != newValue.Length)
            {
                SearchString = string.Join(" ", newValue);
                Controller.Notification("Single letters will be ignored in the search");
                if (newValue.Length == 0)
                    return;
            }

            AsyncWorker.Execute(() => SearchCertificateType(new SearchCertificateTypeRequest
                {
                    SearchText = SearchString,
                    IncludeInactive = IncludeInactive
                }), response =>
                {
                    if (response.Success)
                        SetCertificateTypeCollection(response.Types);
                    else
                        StatusMessageHelper.Show(response.FailureInformation);
                }, this);
        }

        #endregion TriggerSearchMethod


        /// <summary>
        /// ShowAll and TriggerSearch are the entry points the base class calls; each one passes
        /// straight to its private method.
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
        /// Left empty, so calls from the base class to ShowAllParent do nothing for this list.
        /// </summary>
        internal override void ShowAllParent()
        {
        }


    }
}
