/*
 * Lists one customer's certificates and offers Add, Edit and Close actions. Rows come either from
 * a fetch by customer or from a free-text search, each run through AsyncWorker against the
 * back-office service. Both paths end in SetCertificateCollection, which rebuilds the list and
 * selects its first row. Changing the selection re-evaluates the actions, so Edit is enabled only
 * while a row is selected. After an add or edit view closes, RefreshData reloads with whichever
 * path fits the current search text.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

#endregion

namespace FenlaRa.Client.BackOffice.Wpf.Models.Certificate
{
    public class ListCertificateViewModel : SearchViewModel
    {
        /// <summary>
        /// Set in the constructor and used both as the fetch key and as the filter that drops rows
        /// of other customers.
        /// </summary>
        public Guid CustomerId;
        ObservableCollection<CertificateListDataViewModel> _certificateCollection = new ObservableCollection<CertificateListDataViewModel>();
        CertificateListDataViewModel _selectedCertificate;

        /// <summary>
        /// The actions are registered once here; each later reload keeps the same actions.
        /// </summary>
        public ListCertificateViewModel(Guid custId) : base(AutoCompleteType.Certificate)
        {
            CustomerId = custId;
            LoadActions();
            
        }
        public string ViewTitle
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Certificates); }
        }

        public string FilterDisplay
        {
            get { return Helper.GetTextOptionsText(TextBindingName.Filtered) + ": "; }
        }

        public ObservableCollection<CertificateListDataViewModel> CertificateCollection
        {
            get { return _certificateCollection; }
            set
            {
                _certificateCollection = value;
                NotifyChanged("CertificateCollection");
            }
        }

        public CertificateListDataViewModel SelectedCertificate
        {
            get { return _selectedCertificate; }
            set
            {
                _selectedCertificate = value;
                // Invalidation makes the Edit action's enabled check (SelectedCertificate != null)
                // run again against the new value.
                InvalidateAllActions();
                NotifyChanged("SelectedCertificate");
            }
        }

        void LoadActions()
        {
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Add), false, (a, o) =>
            {
                // Only a ViewResult gets the close handler, so for any other result the list is
                // not reloaded after adding.
                var result = Controller.Action("Certificate", "CertificateAdd", new { CustomerId }).Result as ViewResult;
                if (result != null)
                    result.ViewClosed += (s, e) =>
                    {
                        RefreshData();
                        
                    };
            }, null,"","","",0,false,false,ViewActionSignificance.Normal,null,"CODE.Framework-Icon-Add") );


            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (a, o) =>
            {
                // Edit can only run while a certificate is selected, so SelectedCertificate is not
                // null when its fields are read here.
                var viewResult = Controller
                    .Action("Certificate", "CertificateEdit", new { SelectedCertificate.CustomerId, SelectedCertificate.CertificateNumber }).Result as
                    ViewResult;
                if (viewResult != null)
                    viewResult.ViewClosed += (s, e) =>
                    {
                        RefreshData();
                    };
            },
                                         (a, o) => SelectedCertificate != null,"", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit"));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close), false, (a, o) => Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));

            
        }
        

        /// <summary>
        /// With search text present the search is repeated, so the list keeps its filter; otherwise
        /// the whole customer list is loaded. Text made only of spaces goes to TriggerSearch, which
        /// returns without reloading.
        /// </summary>
        void RefreshData()
        {
            if (!string.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
                return;
            }
            ShowAll();
        }
       
      

        /// <summary>
        /// Keeps the first record for each Id, sorts by CertificateNumber, and drops any row whose
        /// mapped CustomerId is not this customer's. For example, records with Ids A, A and B and
        /// numbers 20, 20 and 10 give the rows B(10) and A(20). An empty result leaves the list
        /// empty and the selection null.
        /// </summary>
        void SetCertificateCollection(IEnumerable<CertificateListInformation> certificateCollection)
        {
            CertificateCollection.Clear();
            foreach (var typeInformation in certificateCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.CertificateNumber))
            {
                var item = new CertificateListDataViewModel(null);
                

                Mapper.Map(typeInformation, item);
                if (item.CustomerId != CustomerId)
                    continue;
                CertificateCollection.Add(item);
            }
            SelectedCertificate = CertificateCollection.FirstOrDefault();

        }

        

        /// <summary>
        /// A null or wrongly typed reply is replaced by PopulateNullResponse, so callers can read
        /// Success without a null check.
        /// </summary>
        static GetCertificatesByCustomerResponse GetCertificatesByCustomer(GetCertificatesByCustomerRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.GetCertificatesByCustomer(request)) as
                GetCertificatesByCustomerResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<GetCertificatesByCustomerResponse>();
            return response;
        }

        
        static SearchCertificateResponse SearchCertificate(SearchCertificateRequest request)
        {
            var response =
                new ServiceHelper().Call<IBackOfficeService>(
                    service => service.SearchCertificate(request)) as
                SearchCertificateResponse;
            if (response == null)
                response = ServiceHelper.PopulateNullResponse<SearchCertificateResponse>();
            return response;
        }

        void ShowAllMethod()
        {
            // The first delegate fetches the data and the second handles the response. A failure
            // is reported silently and leaves the current list unchanged.
            AsyncWorker.Execute(() => GetCertificatesByCustomer(new GetCertificatesByCustomerRequest() { CustomerId = CustomerId }),
                                response =>
                                {
                                    if (response.Success)
                                        SetCertificateCollection(response.Certificates);
                                    else
                                        StatusMessageHelper.Show(
                                            response.FailureInformation,
                                            ApplicationStatus.FailureSilent);
                                }, this);
        }

        void TriggerSearchMethod()
        {
            // Empty or whitespace-only text sends no request.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            var origWords = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            // Words of one character are dropped. For example, "ab c de" splits into ab, c and de,
            // and the filtered list keeps only ab and de.
            var filteredWords = origWords.Where(t => t.Trim().Length > 1).ToArray();
            // The search box is rewritten and the user notified only when a word was removed. A
            // search made only of single letters therefore ends up empty and is not sent.
            if (origWords.Count != filteredWords.Length)
            {
                // In the example above the search box becomes "ab de" before that text is sent.
                SearchString = string.Join(" ", filteredWords);

                Controller.Notification("Single letters will be ignored in the search");
                if (filteredWords.Length == 0)
                    return;
            }

            // The request carries SearchString, which may have just been rewritten above. Matching
            // rows still pass through the customer filter in SetCertificateCollection.
            AsyncWorker.Execute(() => SearchCertificate(new SearchCertificateRequest() { SearchText = SearchString }),
                        response =>
                        {

                            if (response.Success)
                                SetCertificateCollection(response.Types);
                            else
                                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.FailureSilent);
                        }, this);
        }

        /// <summary>
        /// Routes the base class's show-all hook to the per-customer fetch.
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        /// Routes the base class's search hook to the word-filtered search.
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        /// <summary>
        /// Left empty, so calling it has no effect on this list.
        /// </summary>
        internal override void ShowAllParent()
        {
        }
    }
}
