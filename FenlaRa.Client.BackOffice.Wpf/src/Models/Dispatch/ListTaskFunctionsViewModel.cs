/*
 * Backs a searchable list of task functions, filtered by checked task types and an
 * include-inactive flag. The constructor fills the task-type checklist and registers Add, Edit and
 * Close actions. ShowAll and TriggerSearch both read the checked types, call the back-office
 * service through AsyncWorker and, on success, rebuild TaskFunctionCollection through
 * SetTaskFunctionCollection, which removes duplicate ids, sorts by name and selects the first row.
 * When the add or edit view closes, RefreshData reruns whichever query matches the current search
 * text, so the list shows the saved changes.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Dispatch
{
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

    /// <summary>The view model for the Task Function Search control.</summary>
    public class ListTaskFunctionsViewModel : SearchViewModel
    {
        private ObservableCollection<TaskFunctionDataViewModel> _taskFunctionCollection = new ObservableCollection<TaskFunctionDataViewModel>();
        private TaskFunctionDataViewModel _selectedTaskFunction;
        /// <summary>
        /// Checklist built from the InternalTaskType enum; only the items with IsChecked set become
        /// the TaskTypes filter sent with both queries.
        /// </summary>
        private ObservableCollection<EnumExtendedClass<InternalTaskType>> _taskTypeList = new ObservableCollection<EnumExtendedClass<InternalTaskType>>();

        /// <summary>Constructor</summary>
        public ListTaskFunctionsViewModel() : base(AutoCompleteType.None) 
        {
            // Fills the checklist before any query can run, since ShowAll and TriggerSearch both
            // read its checked items.
            LoadTypeList();
            LoadActions();
        }

        /// <summary>
        /// Sent as IncludeInactive with both the list and the search requests.
        /// </summary>
        public bool IncludeInactive { get; set; }

        public string IncludeInactiveDisplay
        {
            // First throws if TextOptions has no entry for this binding code, so each label
            // property needs a matching text entry.
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.IncludeInactive).Text + "?"; }
        }

        public string ViewTitle
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TaskFunctions).Text; }
        }

        public string TaskTypeDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.TaskType).Text; }
        }

        public string FilterDisplay
        {
            get { return TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Filter).Text + ": "; }
        }

        /// <summary>Search results</summary>
        public ObservableCollection<TaskFunctionDataViewModel> TaskFunctionCollection
        {
            get { return _taskFunctionCollection; }
            set
            {
                _taskFunctionCollection = value;
                NotifyChanged("TaskFunctionCollection");
            }
        }

        /// <summary>
        /// Drives the Edit action, which opens the edit view for this row's Id.
        /// </summary>
        public TaskFunctionDataViewModel SelectedTaskFunction
        {
            get { return _selectedTaskFunction; }
            set
            {
                _selectedTaskFunction = value;
                // Re-evaluates action availability; the Edit action is enabled only while this is
                // not null.
                InvalidateAllActions();
                NotifyChanged("SelectedTaskFunction");
            }
        }

        /// <summary>
        /// Builds a new list from EnumSupport on every access, so the constructor reads it once
        /// while filling TaskTypeList.
        /// </summary>
        public List<EnumsForBinding<InternalTaskType>> InternalTypeList => EnumSupport.GetEnumForBinding<InternalTaskType>();

        public ObservableCollection<EnumExtendedClass<InternalTaskType>> TaskTypeList
        {
            get { return _taskTypeList; }
            // Replacing the collection raises no change notification; the constructor only adds
            // items to the existing one.
            set { _taskTypeList = value; }
        }

        private void LoadActions()
        {
            // Add has no can-execute delegate, so it stays available; when the controller returns
            // a ViewResult, the list refreshes after that view closes.
            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Add).Text,
                                       false,
                                       (a, o) =>
                                       {
                                           var controller = Controller.Action("Dispatch", "TaskFunctionAdd");
                                           var viewResult = controller.Result as ViewResult;
                                           if (viewResult != null)
                                           {
                                               viewResult.ViewClosed += (s, e) =>
                                                   {
                                                       RefreshData();
                                                   };
                                           }
                                       },
                                       null,
                                       "",
                                       "",
                                       "",
                                       0,
                                       false,
                                       false,
                                       ViewActionSignificance.Normal,
                                       null,
                                       "CODE.Framework-Icon-Add"
                                      ));

            Actions.Add(new ViewAction(TextOptions.TextList.First(t => t.BindingCodeEnum == TextBindingName.Edit).Text,
                                       false,
                                       (a, o) =>
                                       {
                                           // The can-execute delegate below keeps this from
                                           // running without a selection, so
                                           // SelectedTaskFunction.Id can be read here.
                                           var controller = Controller.Action("Dispatch", "TaskFunctionEdit", new {Id = SelectedTaskFunction.Id});
                                           var viewResult = controller.Result as ViewResult;
                                           if (viewResult != null)
                                           {
                                               viewResult.ViewClosed += (s, e) =>
                                                   {
                                                       RefreshData();
                                                   };
                                           }
                                       },
                                       (a, o) => SelectedTaskFunction != null,
                                       "",
                                       "",
                                       "",
                                       0,
                                       false,
                                       false,
                                       ViewActionSignificance.Normal,
                                       null,
                                       "CODE.Framework-Icon-Edit"
                                      ));


            // Closes the view that is bound to this view model.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Close),
                                       false,
                                       (a, o) =>
                                       {
                                           Controller.CloseViewForModel(this);
                                       },
                                       null,
                                       "",
                                       "",
                                       "",
                                       0,
                                       false,
                                       false,
                                       ViewActionSignificance.Normal,
                                       null,
                                       "CODE.Framework-Icon-ClosePane"
                                      ));
        }

        /// <summary>
        /// Reloads after an add or edit: a non-empty search text reruns the search, otherwise the
        /// full filtered list is loaded, so the user keeps the same kind of result they had before.
        /// </summary>
        private void RefreshData()
        {
            if (!String.IsNullOrEmpty(SearchString))
            {
                TriggerSearch();
                return;
            }
            ShowAll();
        }

        #region Data Population Methods

        private void LoadTypeList()
        {
            foreach (var et in InternalTypeList)
            {
                TaskTypeList.Add(new EnumExtendedClass<InternalTaskType>(et.ItemType));
            }

            // An empty property name follows the INotifyPropertyChanged convention that every
            // property may have changed, so bindings reread the type list and the labels.
            NotifyChanged("");
        }

        /// <summary>Builds list for display from data contracts into view models</summary>
        /// <param name="taskFunctionCollection"></param>
        private void SetTaskFunctionCollection(IEnumerable<DispatchTaskTypeFunctionInformation> taskFunctionCollection)
        {
            TaskFunctionCollection.Clear();
            // The service can return the same task function more than once; grouping by Id keeps
            // the first row of each group, then sorts by Name, so rows B(Id1), A(Id2), B(Id1)
            // become A, B.
            var collection = from itm in taskFunctionCollection
                group itm by itm.Id
                into itmGroup
                select itmGroup.First() into dto
                orderby dto.Name
                select dto;

            foreach (var taskFunction in collection)
            {
                var model = new TaskFunctionDataViewModel();
                // Fills the new row from the contract object.
                Mapper.Map(taskFunction, model);
                TaskFunctionCollection.Add(model);
            }
            // Selects the first row, or null when the result is empty; the setter then
            // re-evaluates the actions, so Edit is disabled for an empty list.
            SelectedTaskFunction = TaskFunctionCollection.FirstOrDefault();
        }

        #endregion

        #region AppMethods

        private static GetTaskFunctionListResponse GetTaskFunctionList(GetTaskFunctionListRequest request)
        {
            var proxy = new ServiceHelper();
            // A null response, or one of another type, is replaced by the result of
            // PopulateNullResponse, so the callback receives a response object instead of null.
            var response = proxy.Call<IBackOfficeService>(service => service.GetTaskFunctionList(request)) as GetTaskFunctionListResponse
                           ??
                           ServiceHelper.PopulateNullResponse<GetTaskFunctionListResponse>();
            return response;
        }

        /// <summary>
        /// Loads every task function of the checked types, ignoring the search text.
        /// </summary>
        internal override void ShowAll()
        {
            // Reads the checked types before the worker starts, so the request carries the
            // selection made at call time.
            var types = TaskTypeList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();

            // The first delegate sends the request and the second handles the response: on success
            // it rebuilds the list, otherwise it shows the failure information in the status area.
            AsyncWorker.Execute(() => GetTaskFunctionList(new GetTaskFunctionListRequest
            {
                IncludeInactive = IncludeInactive,
                TaskTypes = types
            }), response =>
            {
                if (response.Success)
                {
                    SetTaskFunctionCollection(response.TaskFunctions);
                }
                else
                    StatusMessageHelper.Show(response.FailureInformation);
            }, this);
        }

        private static SearchTaskFunctionResponse SearchTaskFunction(SearchTaskFunctionRequest request)
        {
            var response = new ServiceHelper().Call<IBackOfficeService>(service => service.SearchTaskFunction(request)) as SearchTaskFunctionResponse
                           ?? ServiceHelper.PopulateNullResponse<SearchTaskFunctionResponse>();   
            return response;
        }

        internal override void TriggerSearch()
        {
            // A search text of only spaces starts no query.
            if (string.IsNullOrEmpty(SearchString.Trim())) return;
            // Splits on spaces and drops single-character words, so "a bc d" leaves the words a,
            // bc and d but only bc is kept; the search text is rewritten to "bc" and the user is
            // told single letters are ignored.
            var words = SearchString.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries).ToList();
            var longWords = words.Where(t => t.Trim().Length > 1).ToArray();
            if (words.Count != longWords.Length)
            {
                // We have at least one short word...
                SearchString = string.Join(" ", longWords);
                Controller.Notification("Single letters will be ignored in the search");
                // If every word was a single letter, as in "a b", the search text is now empty and
                // no query is sent.
                if (longWords.Length == 0)
                    return;
            }
            var types = TaskTypeList.Where(itm => itm.IsChecked).Select(itm => itm.Value).ToList();

            // SearchText carries the rewritten search string, without the dropped single letters.
            AsyncWorker.Execute(() => SearchTaskFunction(new SearchTaskFunctionRequest
                                                                               {
                                                                                   SearchText = SearchString,
                                                                                   IncludeInactive = IncludeInactive,
                                                                                   TaskTypes = types,
                                                                               }), response =>
                                                                                   {
                                                                                       if (response.Success)
                                                                                       {
                                                                                           SetTaskFunctionCollection(response.TaskFunctions);
                                                                                       }
                                                                                       else
                                                                                           StatusMessageHelper.Show(response.FailureInformation);
                                                                                   }, this);
        }

        internal override void ShowAllParent()
        {
        }

        #endregion
    }
}
