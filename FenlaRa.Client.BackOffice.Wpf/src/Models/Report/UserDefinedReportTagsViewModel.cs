/*
 * Lets a user attach second-category tags to reports. The constructor creates the two collections,
 * registers the toolbar actions, loads the category list synchronously, and starts loading reports
 * in the background. Choosing a report clears every category's IsSelected flag, then ticks the
 * ones the service returns for that report. Saving sends the ticked categories for the chosen
 * report and then reloads both lists. Creating a tag opens a separate view and reloads the
 * categories once it closes after a successful save.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Report
{
    public class UserDefinedReportTagsViewModel : ViewModel
    {
        private CollectionViewSource _reportListView;
        private ReportViewModel _selectedReport;
        private SecondCategoryViewModel _selectedSecondCategory;

        /// <summary>
        /// InitializeComponents must run first, because both load methods call Clear and Add on
        /// Reports and SecondCategoryList, which are null until it runs.
        /// </summary>
        public UserDefinedReportTagsViewModel()
        {
            InitializeComponents();
            LoadActions();
            LoadSecondUserCategoryList();
            LoadAllReports();
        }

        /// <summary>
        /// LoadAllReports replaces this with a new CollectionViewSource over the same Reports
        /// collection on every reload, and the notification lets bindings pick up the new source.
        /// </summary>
        public CollectionViewSource ReportListView
        {
            get { return _reportListView; }
            set
            {
                _reportListView = value;
                NotifyChanged(() => ReportListView);
            }
        }

        public ObservableCollection<ReportViewModel> Reports { get; set; }
        public ObservableCollection<SecondCategoryViewModel> SecondCategoryList { get; set; }

        /// <summary>
        /// A non-null value triggers a synchronous service call that rewrites the IsSelected flags
        /// on SecondCategoryList. Setting null only clears the selection and leaves the flags as
        /// they were.
        /// </summary>
        public ReportViewModel SelectedReport
        {
            get { return _selectedReport; }
            set
            {
                _selectedReport = value;
                NotifyChanged(() => SelectedReport);
                if (_selectedReport != null) LoadUserDefinedTagByReport(SelectedReport.ReportId);
            }
        }

        public SecondCategoryViewModel SelectedSecondCategory
        {
            get { return _selectedSecondCategory; }
            set
            {
                _selectedSecondCategory = value;
                NotifyChanged(() => SelectedSecondCategory);
            }
        }

        /// <summary>
        /// Every service wrapper here uses the same pattern: the result of the call is cast with
        /// "as", and a null result is replaced by PopulateNullResponse, so callers read Success and
        /// FailureInformation without their own null check.
        /// </summary>
        private static GetUserDefinedListValuesQuickInformationResponse
            GetUserDefinedListValuesQuickInformation(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.
                                                                            GetUserDefinedListValuesQuickInformation(request)) as
                           GetUserDefinedListValuesQuickInformationResponse;
            return response ??
                   ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        /// <summary>
        /// Same service wrapper pattern, but it calls the by-report operation, so the request also
        /// carries SelectedReportId.
        /// </summary>
        private static GetUserDefinedListValuesQuickInformationResponse
            GetUserDefinedListValuesQuickInformationByReport(GetUserDefinedListValuesQuickInformationRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service =>
                                                                        service.
                                                                            GetUserDefinedListValuesQuickInformationByReport(
                                                                                request)) as
                           GetUserDefinedListValuesQuickInformationResponse;
            return response ??
                   ServiceHelper.PopulateNullResponse<GetUserDefinedListValuesQuickInformationResponse>();
        }

        private static GetReportByCategoryResponse LoadReports(GetReportByCategoryRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.LoadReports(request)) as
                           GetReportByCategoryResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetReportByCategoryResponse>();
        }

        private static SaveReportTagsResponse SaveReportTags(SaveReportTagsRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SaveReportTags(request)) as
                           SaveReportTagsResponse;
            return response ?? ServiceHelper.PopulateNullResponse<SaveReportTagsResponse>();
        }

        /// <summary>
        /// If Controller.Action does not yield a ViewResult, nothing opens and only a message is
        /// shown. Otherwise the ViewClosed handler reloads the categories only when the closed
        /// view's model is a CreateUserDefinedReportTagsViewModel with Saved set. That reload
        /// rebuilds the list, so any unsaved ticks are discarded.
        /// </summary>
        private void CreateNewTag()
        {
            var result = Controller.Action("Report", "CreateUserDefinedReportTags").Result as ViewResult;

            if (result != null)
            {
                result.ViewClosed += (s, e) =>
                                         {
                                             var model = e.ViewResult.Model as CreateUserDefinedReportTagsViewModel;
                                             if (model != null && model.Saved)
                                                 LoadSecondUserCategoryList();
                                         };
            }
            else
                MessageBoxHelper.Show("Something happened in the previous screen. Contact Admin.", "");
        }

        private void InitializeComponents()
        {
            Reports = new ObservableCollection<ReportViewModel>();
            SecondCategoryList = new ObservableCollection<SecondCategoryViewModel>();
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction("Create new tag", false,
                                       (a, o) =>
                                       {
                                           CreateNewTag();
                                       }));
            Actions.Add(new ViewAction("Save", false,
                                       (a, o) =>
                                       {
                                           SaveReportWithTag();
                                       }));
            Actions.Add(new CloseCurrentViewAction(this, "Close", true));
        }

        /// <summary>
        /// Reports is emptied at once, but it is refilled only later, in the AsyncWorker callback.
        /// ReportListView is assigned before that data arrives. Because it wraps the same
        /// ObservableCollection, items added afterwards still reach the view. When the call fails,
        /// an error is shown and Reports stays empty.
        /// </summary>
        private void LoadAllReports()
        {
            Reports.Clear();

            AsyncWorker.Execute(
               () => LoadReports(new GetReportByCategoryRequest()),
               response =>
               {
                   if (response.Success)
                   {
                       foreach (ReportQuickInformation quickInfo in response.ReportItems)
                       {
                           var rs = new ReportViewModel();
                           Mapper.Map(quickInfo, rs);
                           Reports.Add(rs);
                       }
                   }
                   else
                   {
                       MessageBoxHelper.ShowError(response.FailureInformation);
                   }
               }, this);

            ReportListView = new CollectionViewSource { Source = Reports };
        }

        /// <summary>
        /// Runs synchronously and replaces every category object with a freshly mapped one. As a
        /// result, IsSelected reflects the service data, not earlier edits in the view.
        /// </summary>
        private void LoadSecondUserCategoryList()
        {
            SecondCategoryList.Clear();

            var response = GetUserDefinedListValuesQuickInformation(new GetUserDefinedListValuesQuickInformationRequest
                                                                        {
                                                                            UserDefined =
                                                                                UserDefinedType.UserSecoundCategory
                                                                        });
            if (response.Success)
            {
                foreach (UserDefinedListValueQuickInformation quickInfo in response.UserDefinedListValues)
                {
                    var rs = new SecondCategoryViewModel();
                    Mapper.Map(quickInfo, rs);
                    SecondCategoryList.Add(rs);
                }
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// All flags are reset first, so ticks left over from a previously chosen report do not
        /// carry over. Each returned value is then matched to the list by Id, and its IsSelected is
        /// copied across. For example, with list A, B, C and a response holding only B with
        /// IsSelected true, only B ends up ticked. Returned Ids that are not in the list are
        /// ignored.
        /// </summary>
        private void LoadUserDefinedTagByReport(Guid reportId)
        {
            foreach (SecondCategoryViewModel category in SecondCategoryList)
            {
                category.IsSelected = false;
            }

            var response =
                    GetUserDefinedListValuesQuickInformationByReport(
                        new GetUserDefinedListValuesQuickInformationRequest
                            {
                                UserDefined = UserDefinedType.UserSecoundCategory,
                                SelectedReportId = reportId
                            });

            if (response.Success)
            {
                // Reading Count requires UserDefinedListValues to be non-null. When it is empty,
                // every category stays unticked from the reset above.
                if (response.UserDefinedListValues.Count>0)
                {
                    foreach (UserDefinedListValueQuickInformation quickInfo in response.UserDefinedListValues)
                    {
                        var rs = new SecondCategoryViewModel();
                        Mapper.Map(quickInfo, rs);
                        foreach (SecondCategoryViewModel category in SecondCategoryList)
                        {
                            if (category.Id == rs.Id)
                            {
                                category.IsSelected=rs.IsSelected;
                            }
                        }
                    }
                }   
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// With no report selected, the method returns silently and shows no message. Otherwise
        /// every ticked category is mapped back into a UserDefinedListValueQuickInformation and
        /// added to the request. If none are ticked, the request is still sent with an empty
        /// UdlvId.
        /// </summary>
        private void SaveReportWithTag()
        {
            if (SelectedReport == null) return;

            var request=new SaveReportTagsRequest();
            request.ReportId = SelectedReport.ReportId;

            foreach (SecondCategoryViewModel category in SecondCategoryList)
            {
                if (category.IsSelected)
                {
                    var userDefined = new UserDefinedListValueQuickInformation();
                    Mapper.Map(category,userDefined);
                    request.UdlvId.Add(userDefined);
                }
            }
            var response = SaveReportTags(request);

            // After a successful save, the category list is rebuilt from the service and the
            // reports are fetched again. The notification reads SelectedReport.Name at this point,
            // between those two reloads.
            if (response.Success)
            {
                LoadSecondUserCategoryList();
                Controller.Notification(SelectedReport.Name + "\n new tags were saved", "");
                LoadAllReports();
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }
    }
}
