/*
 * Drives a container type list screen: it fetches container types from the back office service,
 * either all of them or those matching the search words, filtered by the AllowOverride and
 * TagRequired flags. ShowAll and TriggerSearch run the calls on AsyncWorker with the model shown
 * busy, and each successful callback rebuilds ContainerTypeCollection in place and selects the
 * first row. The Add and Edit actions open other views and reload the list when those views close,
 * reusing the search text if any is present. Changing the selection re-evaluates the actions, so
 * Edit is available only while a row is selected.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
    public class ListContainerTypeViewModel : SearchViewModel
    {
        public ListContainerTypeViewModel() : base(AutoCompleteType.ContainerType, false)
        {
            LoadActions();
        }

        /// <summary>
        /// Both flags are sent as filters with the show-all request and the search request alike.
        /// </summary>
        public bool AllowOverride { get; set; }

        public bool TagRequired { get; set; }

        public string AllowOverrideDisplay
        {
            get
            {
                // The label plus "?" serves as a yes/no caption.
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VerificationAllowOverride).Text + "?";
            }
        }

        public string TagRequiredDisplay
        {
            get
            {
                return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.VerificationTagRequired).Text + "?";
            }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.ContainerTypeList).Text; }
        }

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.FilterBy).Text + ": "; }
        }

        private ObservableCollection<ContainerTypeDataViewModel> _containerTypeCollection = new ObservableCollection<ContainerTypeDataViewModel>();

        public ObservableCollection<ContainerTypeDataViewModel> ContainerTypeCollection
        {
            get { return _containerTypeCollection; }
            set
            {
                _containerTypeCollection = value;
                // Replacing the whole collection raises a notice; SetContainerTypeCollection
                // instead changes the existing instance, which raises collection change events.
                NotifyChanged("ContainerTypeCollection");
            }
        }

        private ContainerTypeDataViewModel _selectedContainerType;

        public ContainerTypeDataViewModel SelectedContainerType
        {
            get { return _selectedContainerType; }

            set
            {
                _selectedContainerType = value;

                // The Edit action's can-execute test depends on the selection, so actions are
                // re-evaluated before the selection notice goes out.
                InvalidateAllActions();
                NotifyChanged("SelectedContainerType");
            }
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.AddNew).Text,
                    false, (a, o) =>
                    {
                        // The result is dynamic; if its Result is not a ViewResult, no close
                        // handler is hooked and the list is not reloaded.
                        dynamic result = Controller.Action("Dispatch", "ContainerTypeAdd", null);
                        var viewResult = result.Result as ViewResult;
                        if (viewResult != null)
                        {
                            viewResult.ViewClosed += (s, e) =>
                            {
                                // Reloads after the add view closes so a newly created type
                                // appears.
                                RefreshData();
                            };
                        }
                    }, null, "", "", "", 0, false, false,
                    ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Add", "", "", 10000, ' ', Key.None,
                    ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,
                    false, (a, o) =>
                    {
                        // Edit can only run with a selection, so SelectedContainerType.Id is
                        // available here.
                        dynamic result = Controller.Action("Dispatch", "ContainerTypeEdit", new RootIdParameters<Guid>(SelectedContainerType.Id));
                        var viewResult = result.Result as ViewResult;
                        if (viewResult != null)
                        {
                            viewResult.ViewClosed += (s, e) =>
                            {
                                RefreshData();
                            };
                        }
                    }, (a, o) =>(SelectedContainerType != null), "", "", "", 0, false, false,
                    ViewActionSignificance.Normal, null, "CODE.Framework-Icon-Edit", "", "", 10000, ' ', Key.None,
                    ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                    false, (a, o) =>
                    {
                        Controller.CloseViewForModel(this);
                    }, null, "", "", "", 0, false, false,
                    ViewActionSignificance.Normal, null, "CODE.Framework-Icon-ClosePane", "", "", 10000, ' ', Key.None,
                    ModifierKeys.None, ' ', false, false, ""));

        }

        private void RefreshData()
        {
            // Keeps the user's current search when there is one, otherwise lists everything.
            if (!string.IsNullOrEmpty(SearchString))
                TriggerSearch();
            else
                ShowAll();
        }

        private void SetContainerTypeCollection(System.Collections.Generic.IEnumerable<ContainerTypeInformation> containerTypeCollection)
        {
            ContainerTypeCollection.Clear();

            // Keeps the first record of each Id, then orders by Description; e.g. ids A, B, A with
            // descriptions Roll, Bin, Roll2 become A Roll and B Bin, listed as Bin then Roll.
            foreach (var type in containerTypeCollection.GroupBy(itm => itm.Id).Select(itm => itm.First()).OrderBy(c => c.Description))
            {
                var model = new ContainerTypeDataViewModel();
                // Copies the service record's values into the new row model.
                Mapper.Map(type, model);
                ContainerTypeCollection.Add(model);
            }

            // On an empty result the selection becomes null, which disables Edit.
            SelectedContainerType = ContainerTypeCollection.FirstOrDefault();
        }

        private void ShowAllMethod()
        {
            // The first lambda runs the service call off the UI; the second handles the response,
            // and the model is marked busy meanwhile.
            AsyncWorker.Execute(() => GetDispatchContainerTypeList(
                new GetDispatchContainerTypeListRequest() { IsAllowOverride = AllowOverride, IsTagRequired = TagRequired }),
                response =>
                {
                    if (response.Success)
                    {
                        SetContainerTypeCollection(response.ContainerTypes);
                    }
                    else
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure);
                }, this, ModelStatus.Busy);
        }

        private static GetDispatchContainerTypeListResponse GetDispatchContainerTypeList(GetDispatchContainerTypeListRequest request)
        {
            // A null or differently typed reply is replaced by ServiceHelper.PopulateNullResponse,
            // so the callback always gets a response object to test Success on.
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.GetDispatchContainerTypeList(request))
                as GetDispatchContainerTypeListResponse) ?? ServiceHelper.PopulateNullResponse<GetDispatchContainerTypeListResponse>();
        }

        private void TriggerSearchMethod()
        {
            // SearchString must not be null here; whitespace-only text sends no request and leaves
            // the list unchanged.
            if (string.IsNullOrEmpty(SearchString.Trim()))
                return;

            // Split on spaces and keep only words longer than one character; e.g. "a bin 5 x"
            // gives four words of which only "bin" remains, so SearchString is rewritten to "bin",
            // the user is notified and the search goes on.
            var searchList = SearchString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            var trackList = searchList.Where(t => t.Trim().Length > 1).ToArray();

            if (searchList.Count != trackList.Length)
            {
                SearchString = string.Join(" ", trackList);

                Controller.Notification("Single letters will be ignored in the search", "", "", "");
                // If every word was a single letter, SearchString is now empty and no request is
                // sent.
                if (trackList.Length == 0)
                    return;
            }

            AsyncWorker.Execute(() => SearchDispatchContainerType(
                new SearchDispatchContainerTypeRequest() { SearchText = SearchString, IsAllowOverride = AllowOverride, IsTagRequired = TagRequired }),
                response =>
                {
                    if (response.Success)
                    {
                        SetContainerTypeCollection(response.Types);
                    }
                    else
                        StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Failure);
                }, this, ModelStatus.Busy);
        }

        private static SearchDispatchContainerTypeResponse SearchDispatchContainerType(SearchDispatchContainerTypeRequest request)
        {
            return (new ServiceHelper().Call<IBackOfficeService>(service => service.SearchDispatchContainerType(request))
                as SearchDispatchContainerTypeResponse) ?? ServiceHelper.PopulateNullResponse<SearchDispatchContainerTypeResponse>();
        }

        /// <summary>
        ///   Loads all element in this model based on no specific search criterion
        /// </summary>
        internal override void ShowAll()
        {
            ShowAllMethod();
        }

        /// <summary>
        ///   Triggers a search
        /// </summary>
        internal override void TriggerSearch()
        {
            TriggerSearchMethod();
        }

        internal override void ShowAllParent()
        {
        }
    }
}
