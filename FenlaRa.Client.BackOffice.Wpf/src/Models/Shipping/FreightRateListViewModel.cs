/*
 * Lists freight rates for the selected yards, optionally narrowed by a search string, and offers
 * edit, add, copy and delete on the selected row. Each load goes through AsyncWorker: a worker
 * lambda builds a GetFreightRateListRequest and calls IBackOfficeService through ServiceHelper,
 * then the success callback clears FreightRateListModel.FreightRateInformationList and refills it.
 * Edit and add open other Shipping views and reload when those views close, while copy and delete
 * ask for confirmation first and reload only on success. RefreshList decides between a search and
 * a full load, and the constructor must create the model before any action or load touches it.
 */
namespace FenlaRa.Client.BackOffice.Wpf.Models.Shipping
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using FenlaRa.Client.BackOffice.Wpf.Classes;
    using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
    using FenlaRa.Service.Contracts.BackOffice;
    using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

    using CODE.Framework.Wpf.Mvvm;

    using Classes;

    /// <summary>
    /// The freight rate list view model.
    /// </summary>
    public class FreightRateListViewModel : SearchViewModel
    {
        /// <summary>
        /// Initializes a new instance of the FreightRateListViewModel class
        /// </summary>
        public FreightRateListViewModel()
            : base(AutoCompleteType.Freight, false)
        {
            // Must run before LoadActions and before any load, because every action and every load
            // callback dereferences FreightRateListModel.
            this.Initialize();

            this.LoadActions();
        }

        /// <summary>
        /// Gets and sets the freight rate list model.
        /// </summary>
        public FreightRateListModel FreightRateListModel { get; set; }

        /// <summary>
        /// Makes a web service call to get all freight rates categories.
        /// </summary>
        internal override void ShowAll()
        {
            // The selected yard ids are copied into a new list here, so the request carries the
            // selection as it was when ShowAll was called.
            var yardIds = this.SelectedYardCollection.Select(y => y.Id).ToList();

            // No search string is passed, so the request goes out with the default empty string.
            AsyncWorker.Execute(() => this.GetFreightRateList(yardIds),
                response =>
                {
                    // Clearing first keeps rows from an earlier load from staying on screen; when
                    // the service call fails, GetFreightRateList returns an empty list, so the
                    // grid ends up empty.
                    this.FreightRateListModel.FreightRateInformationList.Clear();
                    Helper.ConvertEnumerableToObservable(response, this.FreightRateListModel.FreightRateInformationList);
                },
                this);
        }

        /// <summary>
        /// The show all parent.
        /// </summary>
        /// <remarks>
        /// Not used by this list.
        /// </remarks>
        internal override void ShowAllParent()
        {
        }

        /// <summary>
        /// The trigger search.
        /// </summary>
        internal override void TriggerSearch()
        {
            // As in ShowAll, the yard ids are snapshotted when the method is called.
            var yardIds = this.SelectedYardCollection.Select(y => y.Id).ToList();

            // Same refill as ShowAll: the old rows are removed and the returned rows are added to
            // the same collection instance.
            Action<List<FreightRateInformation>> successAction = response =>
            {
                this.FreightRateListModel.FreightRateInformationList.Clear();
                Helper.ConvertEnumerableToObservable(response, this.FreightRateListModel.FreightRateInformationList);
            };

            // SearchString is read when the worker invokes the lambda, not when TriggerSearch is
            // called, unlike yardIds, which were captured above.
            AsyncWorker.Execute(() => this.GetFreightRateList(yardIds, SearchString), successAction, this);
        }

        /// <summary>
        /// The edit freight rate.
        /// </summary>
        private void EditFreightRate()
        {
            // Without a selected row there is no id to pass, so the user is warned and no view
            // opens.
            if (this.FreightRateListModel.SelectedFreightRateInformation == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SelectARow), ApplicationStatus.Warning);
                return;
            }

            var viewResultEventSinks = new ViewResultEventSinks();
            // Any close of the edit view triggers RefreshList, so the list shows whatever that
            // view saved, using the current search or a full load.
            viewResultEventSinks.ViewClosed += (sender, args) => { this.RefreshList(); };
            // The selected rate's id goes to the Shipping controller's EditFreightRate action as
            // an anonymous object.
            Controller.Action(
                "Shipping",
                "EditFreightRate",
                new { id = this.FreightRateListModel.SelectedFreightRateInformation.Id },
                viewResultEventSinks);
        }

        /// <summary>
        /// The add freight rate.
        /// </summary>
        private void AddFreightRate()
        {
            var viewResultEventSinks = new ViewResultEventSinks();
            // As with edit, closing the add view reloads the list so a newly saved rate appears.
            viewResultEventSinks.ViewClosed += (sender, args) => { this.RefreshList(); };
            // Each add passes a freshly generated Guid as the id, so no row needs to be selected.
            Controller.Action(
                "Shipping",
                "AddFreightRate",
                new { id = Guid.NewGuid() },
                viewResultEventSinks);
        }

        /// <summary>
        /// Gets the freight rate list.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The <see cref="GetFreightRateListResponse"/>.
        /// </returns>
        private static GetFreightRateListResponse GetFreightRateList(GetFreightRateListRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // The service result is cast with as, so either a null result or a response of another
            // type becomes null here.
            var response = serviceHelper.Call<IBackOfficeService>(
                service => service.GetFreightRateList(request))
                           as GetFreightRateListResponse;

            // A null response is replaced with the helper's populated response, and the caller
            // reads Success directly on that replacement.
            return response ?? ServiceHelper.PopulateNullResponse<GetFreightRateListResponse>();
        }

        /// <summary>
        /// Gets the freight rate list.
        /// </summary>
        /// <param name="yardIds">
        /// The yard ids.
        /// </param>
        /// <param name="searchString">
        /// The search string.
        /// </param>
        /// <returns>
        /// The <see cref="List"/>.
        /// </returns>
        private List<FreightRateInformation> GetFreightRateList(List<Guid> yardIds, string searchString = "")
        {
            var freightRateInformation = new List<FreightRateInformation>();
            var request = new GetFreightRateListRequest
                          {
                              SearchString = searchString,
                              YardIds = yardIds
                          };

            var response = GetFreightRateList(request);

            // On failure the service's message is shown with Ready status and the empty list
            // created above is returned, so callers never receive null from this method.
            if (!response.Success)
            {
                StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Ready);
            }
            else
            {
                freightRateInformation = response.FreightRateInformationList;
            }

            return freightRateInformation;
        }

        /// <summary>
        /// Initialize the model.
        /// </summary>
        private void Initialize()
        {
            this.FreightRateListModel = new FreightRateListModel();
        }

        /// <summary>
        /// Sets up the actions.
        /// </summary>
        private void LoadActions()
        {
            // These two commands are stored in properties rather than added to Actions, so they do
            // not appear in the action list built below.
            SelectAllYardsCommand = new ViewAction("Select All Yards", false, (a, o) => { this.SelectAllYards(); });
            ClearAllYardsCommand = new ViewAction("Clear All Yards", false, (a, o) => { this.ClearAllYards(); });

            // Actions are added in this order: edit, add, copy, delete, exit.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Edit), false, (a, o) => { this.EditFreightRate(); })
            {
                Icon = "CODE.Framework-Icon-Edit"
            });

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.AddNewFreightRate), false, (a, o) => { this.AddFreightRate(); })
            {
                Icon = "CODE.Framework-Icon-Add"
            });

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.CopyFreightRate), false, (a, o) => { this.CopyFreightRateConfirmation(); })
            {
                Icon = "CODE.Framework-Icon-Copy"
            });

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.DeleteFreightRate), false, (a, o) => { this.DeleteFreightRateConfirmation(); })
            {
                Icon = "CODE.Framework-Icon-Remove"
            });

            // Exit closes the view bound to this model through the controller.
            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.Exit), false, (a, o) => { Controller.CloseViewForModel(this); }));
        }

        /// <summary>
        /// Select all yards
        /// </summary>
        private void SelectAllYards()
        {
            // Clearing before adding every yard keeps a yard that was already selected from
            // appearing twice.
            SelectedYardCollection.Clear();
            foreach (var yard in YardCollection)
            {
                SelectedYardCollection.Add(yard);
            }

            // The collection is changed in place, so change notifications for it and for
            // YardListDisplay are raised here; the rate list itself is not reloaded until a search
            // or show-all runs.
            this.NotifyChanged("SelectedYardCollection");
            this.NotifyChanged("YardListDisplay");
        }

        /// <summary>
        /// Clear all the yards
        /// </summary>
        private void ClearAllYards()
        {
            SelectedYardCollection.Clear();
            this.NotifyChanged("SelectedYardCollection");
            this.NotifyChanged("YardListDisplay");
        }

        /// <summary>
        /// Copy freight rate confirmation.
        /// </summary>
        private void CopyFreightRateConfirmation()
        {
            // Same guard as edit: copying needs a selected row.
            if (this.FreightRateListModel.SelectedFreightRateInformation == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SelectARow), ApplicationStatus.Warning);
                return;
            }

            MessageBoxHelper.Show(
                Helper.GetTextOptionsText(TextBindingName.DoYouWantToCopyThisFreightRate),
                Helper.GetTextOptionsText(TextBindingName.FreightRate),
                MessageBoxButtons.YesNo,
                MessageBoxImages.Question,
                m =>
                    {
                        if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            // The id is read from the selection when the user answers Yes, not
                            // when the dialog was opened.
                            this.CopyFreightRate(this.FreightRateListModel.SelectedFreightRateInformation.Id);
                        }
                    });
        }

        /// <summary>
        /// Copy freight rate.
        /// </summary>
        /// <param name="freightRateId">
        /// The freight rate id.
        /// </param>
        private void CopyFreightRate(Guid freightRateId)
        {
            // Unlike the list loads, no third argument is passed to AsyncWorker.Execute here.
            AsyncWorker.Execute(
                () =>
                {
                    var request = new CopyFreightRateRequest
                                  {
                                      FreightRateId = freightRateId
                                  };
                    // The request is built inside the worker lambda and sent through the static
                    // overload, which never yields null.
                    return CopyFreightRate(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        // On success the user is told, and the list reloads so the copy shows up.
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FreightRateHasBeenCopied), ApplicationStatus.Ready);
                        this.RefreshList();
                        return;
                    }

                    // On failure only the service's message is shown, with Error status, and the
                    // list is left as it was.
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                });
        }

        /// <summary>
        /// Refresh the list used after a copy or edit.
        /// </summary>
        private void RefreshList()
        {
            // A search runs only when SearchString has more than two characters; the null-or-empty
            // check guards the Length read. For example, "ab" falls through to ShowAll, while
            // "abc" calls TriggerSearch.
            if (!string.IsNullOrEmpty(SearchString) && SearchString.Length > 2)
            {
                TriggerSearch();
                return;
            }

            ShowAll();
        }

        /// <summary>
        /// Copies the freight rate.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The <see cref="CopyFreightRateResponse"/>.
        /// </returns>
        private static CopyFreightRateResponse CopyFreightRate(CopyFreightRateRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // Same pattern as the list call: a failed cast or a null result becomes null and is
            // replaced below.
            var response = serviceHelper.Call<IBackOfficeService>(
                service => service.CopyFreightRate(request))
                           as CopyFreightRateResponse;

            return response ?? ServiceHelper.PopulateNullResponse<CopyFreightRateResponse>();
        }

        /// <summary>
        /// Delete freight rate confirmation.
        /// </summary>
        private void DeleteFreightRateConfirmation()
        {
            // Deleting also needs a selected row; without one the user gets a warning.
            if (this.FreightRateListModel.SelectedFreightRateInformation == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.SelectARow), ApplicationStatus.Warning);
                return;
            }

            MessageBoxHelper.Show(
                Helper.GetTextOptionsText(TextBindingName.DoYouReallyWantToDeleteThisFreightRate),
                Helper.GetTextOptionsText(TextBindingName.FreightRate),
                MessageBoxButtons.YesNo,
                MessageBoxImages.Question,
                m =>
                    {
                        if (m.ModelMessageBox.Result == MessageBoxResults.Yes)
                        {
                            // As with copy, the selection is read at the moment Yes is chosen.
                            this.DeleteFreightRate(this.FreightRateListModel.SelectedFreightRateInformation.Id);
                        }
                    });
        }

        /// <summary>
        /// Delete freight rate.
        /// </summary>
        /// <param name="freightRateId">
        /// The freight rate id.
        /// </param>
        private void DeleteFreightRate(Guid freightRateId)
        {
            // Mirrors CopyFreightRate: the request is built in the worker and the outcome is
            // handled in the callback, with no third argument passed.
            AsyncWorker.Execute(
                () =>
                {
                    var request = new DeleteFreightRateRequest
                    {
                        FreightRateId = freightRateId
                    };
                    return DeleteFreightRate(request);
                },
                response =>
                {
                    if (response.Success)
                    {
                        StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FreightRateHasBeenDeleted), ApplicationStatus.Ready);
                        // After a successful delete the list reloads, so the removed rate
                        // disappears from the grid.
                        this.RefreshList();
                        return;
                    }

                    // A failed delete shows the service's message with Error status and keeps the
                    // current rows.
                    StatusMessageHelper.Show(response.FailureInformation, ApplicationStatus.Error);
                });
        }

        /// <summary>
        /// The delete freight rate.
        /// </summary>
        /// <param name="request">
        /// The request.
        /// </param>
        /// <returns>
        /// The <see cref="DeleteFreightRateResponse"/>.
        /// </returns>
        private static DeleteFreightRateResponse DeleteFreightRate(DeleteFreightRateRequest request)
        {
            var serviceHelper = new ServiceHelper();
            // The response is cast with as and, if null, swapped for a populated response, so the
            // Success check in DeleteFreightRate's callback has an object to read.
            var response = serviceHelper.Call<IBackOfficeService>(
                service => service.DeleteFreightRate(request))
                           as DeleteFreightRateResponse;

            return response ?? ServiceHelper.PopulateNullResponse<DeleteFreightRateResponse>();
        }
    }
}
