/*
 * Drives a WPF editor for a security role and the positions it belongs to. Each constructor
 * creates empty Role and Positions, registers the Save and close actions, then loads through the
 * security service. It loads either all positions with a newly generated role id, or an existing
 * role with each position's membership flag. Save sends the role plus only the positions whose
 * flag differs from its recorded original, and the view closes only after the service reports
 * success.
 */
using System;
using System.Collections.Generic;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.Security;
using CODE.Framework.Core.Utilities;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class EditRoleViewModel : ViewModel
    {
        #region Constructors

        /// <summary>
        /// Sets up a new role; LoadData later replaces Role with an instance carrying a generated
        /// id.
        /// </summary>
        public EditRoleViewModel()
        {
            Role = new RoleViewModel();
            Positions = new System.Collections.ObjectModel.ObservableCollection<PositionViewModel>();

            LoadActions();
            LoadData();
        }

        /// <summary>
        /// Sets up editing of an existing role; Role must exist first because LoadData(id) maps
        /// into that instance instead of replacing it.
        /// </summary>
        public EditRoleViewModel(Guid id)
        {
            Role = new RoleViewModel();
            Positions = new System.Collections.ObjectModel.ObservableCollection<PositionViewModel>();

            LoadActions();
            LoadData(id);
        }

        /// <summary>
        /// Defines actions for the current viewmodel
        /// </summary>
        private void LoadActions()
        {
            // Running this action calls Save; the action parameter is ignored.
            Actions.Add(new ViewAction("Save", false, (action, parameter) =>
            {
                Save();
            }));

            Actions.Add(new CloseCurrentViewAction(this));
        }

        #endregion

        #region Bound properties

        public RoleViewModel Role { get; set; }

        /// <summary>
        /// List of positions
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<PositionViewModel> Positions { get; set; }

        #endregion

        #region BusinessLogic

        /// <summary>
        /// Initial data load
        /// </summary>
        public void LoadData()
        {
            var serviceHelper = new ServiceHelper();

            var response =
                serviceHelper.Call<ISecurityService>(service =>
                    service.GetPositions(new GetPositionsRequest())) as GetPositionsResponse;

            // The as cast gives null for a null or differently typed result; either case is
            // reported as an endpoint communication error, leaving Role and Positions as
            // constructed.
            if (response == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorMessageWebServiceEndpointCommunication), ApplicationStatus.Error);
                return;
            }

            // When Success is false this overload shows no message and leaves Positions empty.
            if (response.Success)
            {
                // The id is generated here on the client, so the new role already has its key when
                // Save sends it.
                Role=new RoleViewModel{
                    Id=Guid.NewGuid()
                };

                // Clearing first keeps a repeated load from duplicating entries.
                Positions.Clear();

                foreach (var position in response.Positions)
                {
                    var viewModel=new PositionViewModel();
                    Mapper.Map(position,viewModel);
                    Positions.Add(viewModel);
                }
            }
        }

        public void LoadData(Guid id)
        {
            var serviceHelper = new ServiceHelper();

            var response =
                serviceHelper.Call<ISecurityService>(
                    service => service.GetRoleAndPositions(new GetRoleAndPositionsRequest() {RoleId = id})) as
                GetRoleAndPositionsResponse;

            if (response == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorMessageWebServiceEndpointCommunication), ApplicationStatus.Error);
                return;
            }

            if (response.Success)
            {
                // Maps into the existing Role rather than assigning a new object.
                Mapper.Map(response.Role, Role);

                Positions.Clear();
                response.Positions.ForEach(position =>
                {
                    // OriginalRoleIsInPosition keeps the loaded flag for Save to compare against;
                    // a position loaded as true and then unchecked is sent, while one left at true
                    // is not.
                    Positions.Add(new PositionViewModel()
                    {
                        Description = position.Description,
                        Id = position.Id,
                        Name = position.Name,
                        RoleIsInPosition = position.RoleIsInPosition,
                        OriginalRoleIsInPosition = position.RoleIsInPosition
                    });    
                });

            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        /// <summary>
        /// Saves changes to the record
        /// </summary>
        private void Save()
        {
            var request = new SaveRoleAndPositionsRequest();
            Mapper.Map(Role, request.Role);


            // If no flag changed, the request carries only the role.
            foreach (var position in Positions)
            {
                if (position.RoleIsInPosition != position.OriginalRoleIsInPosition)
                {                                        
                    var infoPos=new PositionInformation();
                    Mapper.Map(position, infoPos);
                    request.Positions.Add(infoPos);
                }

            }

            var serviceHelper = new ServiceHelper();
            var response = serviceHelper.Call<ISecurityService>(service => service.SaveRoleAndPositions(request));

            // On a communication failure the view stays open, and the user's edits stay with it.
            if (response == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.ErrorMessageWebServiceEndpointCommunication), ApplicationStatus.Error);
                return;
            }

            if(!response.Success)
            {                
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }

            // The view closes only after a successful save, so on failure the user sees the
            // error and keeps unsaved edits.
            Controller.CloseViewForModel(this);


        }

        #endregion
    }
}
