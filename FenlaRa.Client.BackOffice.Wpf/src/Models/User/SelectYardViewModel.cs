/*
 * Lets the user pick the yard to work in after login. The constructor closes the other views and
 * asks the service whether the user holds the "Corporate" role. A successful answer adds a "Non
 * Corporate Yards" action and loads the corporate yard list; any other answer loads the plain
 * list. LoadYards fills Yards with one entry per yard id, except when the service returns a single
 * non-headquarters yard, which is selected at once. YardSelected marks the principal as corporate
 * for a headquarters yard, loads that yard's options and closes this view.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Abstract;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Client.BackOffice.Wpf.Models.Shared;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;

namespace FenlaRa.Client.BackOffice.Wpf.Models.User
{
    /// <summary>
    /// Select yard window for user
    /// </summary>
    public class SelectYardViewModel : ViewModel, IHaveKeyboardControl
    {
        #region Public Properties
        /// <summary>
        /// Required by IHaveKeyboardControl; the constructor sets it to false.
        /// </summary>
        public bool IsKeyboardButtonVisible { get; set; }

        /// <summary>
        /// Starts as an empty instance so the single-yard path in LoadYards can write its Id
        /// directly; YardSelected reads Headquarters and Id from it.
        /// </summary>
        private YardListDataViewModel _selectedYard = new YardListDataViewModel();


        /// <summary>
        /// get or Sets the selected yard
        /// </summary>
        public YardListDataViewModel SelectedYard
        {
            get { return _selectedYard; }
            set { _selectedYard = value; }
        }

        /// <summary>
        /// get or Sets the Select Yard Action
        /// </summary>
        public ViewAction SelectYard { get; set; }
        #endregion

        #region Yards

        private ObservableCollection<YardListDataViewModel> _yards = new ObservableCollection<YardListDataViewModel>();

        /// <summary>
        /// get or sets the yards
        /// </summary>
        public ObservableCollection<YardListDataViewModel> Yards
        {
            get { return _yards; }
            set { _yards = value; }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectYardViewModel"/> class.
        /// </summary>
        public SelectYardViewModel()
        {
            IsKeyboardButtonVisible = false;

            // Close all open windows and screens besides the current (i.e. login) one
            Controller.CloseAllViews();
            // The role check runs through AsyncWorker with the model marked Busy. Any unsuccessful
            // role response, whatever its cause, falls through to the non-corporate yard list.
            AsyncWorker.Execute(IsUserCorporate, response =>
            {
                if (response.Success)
                {
                    LoadActions();
                    LoadYards(true);
                }
                else
                    LoadYards();

            }, this, status: ModelStatus.Busy);

            // Confirms whatever SelectedYard holds when the action is invoked.
            SelectYard = new ViewAction("Select A Yard", actionHandler: (a, o) => YardSelected());
        }

        #endregion

        #region Service Calls

        /// <summary>
        /// The flag is passed to the service request, and the result is handled in the callback. A
        /// failed call shows the failure text and leaves Yards unchanged.
        /// </summary>
        public void LoadYards(bool isCorporateUser = false)
        {
            AsyncWorker.Execute(() => GetYardsPermission(new GetYardsPermissionRequest { IsCorporateUser = isCorporateUser }), response =>
            {
                if (response.Success)
                {
                    // Auto-selection needs exactly one yard that is not headquarters. For example,
                    // one yard with Headquarters false copies its Id and closes the view, while
                    // one headquarters yard still goes into the list for the user to choose.
                    if (response.Yards.Count == 1)
                    {
                        if (response.Yards.All(y => y.Headquarters == false))
                        {
                            SelectedYard.Id = response.Yards.FirstOrDefault().Id;
                            YardSelected();
                            return;
                        }
                    }

                    // Grouping by Id keeps only the first row per id, so rows with ids 3, 3 and 5
                    // produce two entries.
                    foreach (var yard in response.Yards.GroupBy(y => y.Id).Select(y => y.First()))
                    {
                        var yardData = new YardListDataViewModel();
                        // Copies the service yard's values into a new view model before it is
                        // added to the bound collection.
                        Mapper.Map(yard, yardData);
                        Yards.Add(yardData);
                    }
                }
                else
                {
                    MessageBoxHelper.ShowError(response.FailureInformation);
                }
            }, this, status: ModelStatus.Busy);

        }

        /// <summary>
        /// Falls back to PopulateNullResponse when the call returns null or a different response
        /// type.
        /// </summary>
        private static GetYardsPermissionResponse GetYardsPermission(GetYardsPermissionRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call(service => service.GetYardsPermission(request)) as GetYardsPermissionResponse;
            return response ?? ServiceHelper.PopulateNullResponse<GetYardsPermissionResponse>();
        }

        private static IsUserInRoleResponse IsUserInRole(IsUserInRoleRequest request)
        {
            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call(service => service.IsUserInRole(request)) as IsUserInRoleResponse;
            return response ?? ServiceHelper.PopulateNullResponse<IsUserInRoleResponse>();
        }

        #endregion

        #region Utilities

        /// <summary>
        /// Both collections are cleared before reloading. Clearing Yards stops the non-corporate
        /// list from being appended to the corporate one, and clearing Actions removes this action
        /// itself.
        /// </summary>
        private void GetNonCorporateYards()
        {
            Yards.Clear();
            Actions.Clear();
            LoadYards();
        }

        private IsUserInRoleResponse IsUserCorporate()
        {
            return IsUserInRole(new IsUserInRoleRequest { Role = "Corporate"});
        }

        private void LoadActions()
        {
            Actions.Add(new ViewAction("Non Corporate Yards", actionHandler: (sender, args) => GetNonCorporateYards()));
        }

        /// <summary>
        /// Only ever sets IsCorporateUser to true. A non-headquarters selection leaves the existing
        /// value unchanged.
        /// </summary>
        private void YardSelected()
        {
            if (SelectedYard.Headquarters)
                FenlaRaPrincipal.IsCorporateUser = true;

            // Options are loaded for the chosen yard id before this view closes.
            YardOptions.LoadOptions(SelectedYard.Id, true);
            Controller.CloseViewForModel(this);
        }
        #endregion
    }
}
