/*
 * Lists batch report emails and offers add, edit, delete and close actions over them. Loading goes
 * through one service wrapper, either with ReturnAll or with the current SearchString, and every
 * successful load replaces the contents of the shared BatchReportEmailListModel and resets its
 * selection. Add and edit open the same EditBatchReportEmail view and call RefreshData when it
 * closes. Delete sends the selected item's Id and, on success, reloads with the same search rule
 * so the user's filter is kept. Failures at each step are shown as status messages rather than
 * thrown.
 */
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Email
{
    public class BatchReportEmailListViewModel : SearchViewModel
    {
        #region Member Variables

        private BatchReportEmailListModel _batchReportEmailListModel;

        #endregion

        #region Constructor

        public BatchReportEmailListViewModel()
            : base(AutoCompleteType.BatchReportEmail)
        {
            InitializeData();
            LoadActions();
        }

        #endregion

        #region Properties

        public BatchReportEmailListModel BatchReportEmailListModel
        {
            get => _batchReportEmailListModel;
            set
            {
                _batchReportEmailListModel = value;
                NotifyChanged(() => BatchReportEmailListModel);
            }
        }
        public ViewAction EditBatchReportEmailCommand { get; set; }

        #endregion

        #region Public Functions

        private static DeleteBatchReportEmailResponse DeleteBatchReportEmail(DeleteBatchReportEmailRequest request)
        {
            // If the call yields null or a different type, the cast gives null and
            // PopulateNullResponse supplies the response, so callers read Success directly.
            var response = new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(service => service.DeleteBatchReportEmail(request), false) as
                DeleteBatchReportEmailResponse ?? ServiceHelper.PopulateNullResponse<DeleteBatchReportEmailResponse>();
            return response;
        }


        private static GetBatchReportEmailListResponse GetBatchReportEmailList(
            GetBatchReportEmailListRequest request)
        {
            // Same fallback as the delete wrapper; ShowAll and TriggerSearch differ only in the
            // request they pass here.
            var response =
                new ServiceHelper().Call<Service.Contracts.BackOffice.IBackOfficeService>(
                    service => service.GetBatchReportEmailList(request), false) as GetBatchReportEmailListResponse ??
                ServiceHelper.PopulateNullResponse<GetBatchReportEmailListResponse>();

            return response;
        }

        internal override void ShowAll()
        {
            // The first delegate builds and sends the request and the second receives its
            // response; on success the list is replaced, otherwise the failure text goes to the
            // status bar and the current list stays as it was.
            AsyncWorker.Execute(() => GetBatchReportEmailList(new GetBatchReportEmailListRequest()
            {
                ReturnAll = true
            }), response =>
            {
                if (response.Success)
                    SetBatchReportEmailList(response.BatchReportEmailInformationList);
                else
                    StatusMessageHelper.Show(response.FailureInformation);
            });
        }

        internal override void ShowAllParent()
        {
        }

        internal override void TriggerSearch()
        {
            // ReturnAll is false so the service filters by SearchString; an empty result still
            // goes through SetBatchReportEmailList and leaves the selection null.
            AsyncWorker.Execute(() => GetBatchReportEmailList(new GetBatchReportEmailListRequest()
            {
                ReturnAll = false,
                SearchString = SearchString
            }), response =>
            {
                if (response.Success) SetBatchReportEmailList(response.BatchReportEmailInformationList);
                else
                    StatusMessageHelper.Show(response.FailureInformation);
            });
        }

        #endregion

        #region Private Functions

        private void CreateNewBatchReportEmail()
        {
            // Passing null as the parameter object opens the editor with no Id, the same view that
            // editing opens with one.
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (s, a) => { RefreshData(); };
            CODE.Framework.Wpf.Mvvm.Controller.Action("Email", "EditBatchReportEmail", null, sinks);
        }

        private void DeleteBatchReportEmail(Service.Contracts.BackOffice.Information.BatchReportEmailInformation batchReportEmail)
        {
            // Only the Id of the passed item goes to the service; the success branch reloads
            // through RefreshBatchReportEmailCollection rather than removing the item locally.
            AsyncWorker.Execute(() => DeleteBatchReportEmail(new DeleteBatchReportEmailRequest()
            {
                BatchReportEmailId = batchReportEmail.Id
            }), response =>
            {
                if (response.Success)
                {
                    StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.BatchReportEmailDeleted));
                    RefreshBatchReportEmailCollection();
                }
                else
                    StatusMessageHelper.Show(response.FailureInformation);
            });
        }

        private void DeleteBatchReportEmailRequest(Service.Contracts.BackOffice.Information.BatchReportEmailInformation batchReportEmail)
        {
            // A null selection, as after a load that returned nothing, stops here with a warning
            // before any delete is requested.
            if (batchReportEmail == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.BatchReportEmailEemptyWarning));
                return;
            }
            // The delete method itself is handed over together with the item, so the actual
            // service call only runs if DeleteRequest invokes it.
            DeleteHelperViewModel.DeleteRequest(DeleteBatchReportEmail, batchReportEmail);
        }

        private void EditBatchReportEmail(Service.Contracts.BackOffice.Information.BatchReportEmailInformation batchReportEmail)
        {
            if (batchReportEmail == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.BatchReportEmailEemptyWarning));
                return;
            }
            var sinks = new ViewResultEventSinks();
            sinks.ViewClosed += (s, a) => { RefreshData(); };
            // The anonymous object carries the selected item's Id as a property named Id for the
            // editor action.
            CODE.Framework.Wpf.Mvvm.Controller.Action("Email", "EditBatchReportEmail", new { batchReportEmail.Id }, sinks);
        }

        private void InitializeData()
        {
            ShouldHideMultiYard = true;
            // A fresh model is created here, so the collection and selection exist before any
            // action or load touches them.
            BatchReportEmailListModel = new BatchReportEmailListModel();
        }

        private void LoadActions()
        {
            // Actions are added in display order Add, Edit, Delete, Close; Edit and Delete read
            // SelectedBatchReportInformation when invoked, not when registered, so they act on
            // whatever is selected at that moment.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Add), false, (a, o) => CreateNewBatchReportEmail(), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Edit), false, (a, o) => EditBatchReportEmail(BatchReportEmailListModel.SelectedBatchReportInformation), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Delete), false, (a, o) => DeleteBatchReportEmailRequest(BatchReportEmailListModel.SelectedBatchReportInformation), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Discard"));
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(Service.Contracts.BackOffice.TextBindingName.Close), false, (a, o) => CODE.Framework.Wpf.Mvvm.Controller.CloseViewForModel(this), null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane"));
            // Kept outside Actions with an empty caption and exposed as a property, it runs the
            // same edit path on the current selection.
            EditBatchReportEmailCommand = new ViewAction("", false, (a, o) => EditBatchReportEmail(BatchReportEmailListModel.SelectedBatchReportInformation));

        }

        private void RefreshBatchReportEmailCollection()
        {
            // A search string of two or more characters reruns the search: "a" falls through to
            // ShowAll, while "ab" calls TriggerSearch.
            if (!string.IsNullOrEmpty(SearchString) && SearchString.Length > 1)
                TriggerSearch();
            else
                ShowAll();
        }

        private void SetBatchReportEmailList(System.Collections.Generic.IEnumerable<Service.Contracts.BackOffice.Information.BatchReportEmailInformation> batchReportEmailInformationList)
        {
            var list = batchReportEmailInformationList.ConvertToObservableType<Service.Contracts.BackOffice.Information.BatchReportEmailInformation, BatchReportEmailTile>();
            // The existing collection is cleared and refilled instead of replaced, so anything
            // bound to that collection instance sees the new items.
            BatchReportEmailListModel.BatchReportEmailInformationList.Clear();
            BatchReportEmailListModel.BatchReportEmailInformationList.AddRange(list);
            // Selects the first tile, or null when the result is empty.
            BatchReportEmailListModel.SelectedBatchReportInformation =
                list.FirstOrDefault();
        }
        #endregion
    }


}
