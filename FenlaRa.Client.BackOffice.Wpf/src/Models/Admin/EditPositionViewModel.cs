/*
 * Backs a screen for creating or editing a position and choosing which security roles belong to
 * it. Roles fetched from the security service are kept in Roles. Two observable RoleButton lists
 * split them into roles on offer (AvailableRoles) and roles assigned (CurrentRoles), and the
 * handlers on each list remove an added item from the other list. The role-type picker filters
 * AvailableRoles, and AddAll moves many roles at once. Save sends the position and CurrentRoles to
 * the service and closes the view on success. Constructors must run Initialize before loading, so
 * the lists and handlers exist when data arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using CODE.Framework.Core.Utilities;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Classes;
using FenlaRa.Client.BackOffice.Wpf.Classes.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.Security;
using ViewModel = CODE.Framework.Wpf.Mvvm.ViewModel;

namespace FenlaRa.Client.BackOffice.Wpf.Models.Admin
{
    public class EditPositionViewModel : ViewModel
    {
        /// <summary>
        /// Used for a new position: every role starts as available, and when the call succeeds the
        /// position gets a fresh Id.
        /// </summary>
        public EditPositionViewModel()
        {
            Initialize();
            LoadActions();
            LoadData();
        }

        /// <summary>
        /// Used for an existing position: the server's RoleIsInPosition flag decides which roles
        /// start assigned and which start available.
        /// </summary>
        public EditPositionViewModel(Guid id)
        {
            Initialize();
            LoadActions();
            LoadData(id);
        }

        private void LoadActions()
        {
            // Kept in its own property rather than in Actions. It asks whether restrictive roles
            // should be included before adding all available ones.
            AddAllCmd = new ViewAction("", false, (sender, args) =>
            {
                AddAllRequest();
            }, null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "", "", "", 10000,
                             ' ', Key.None, ModifierKeys.None, ' ', false, false, "");

            Actions.Add(new ViewAction("User Menu Item Config", false, (a, o) => OpenUserMenuItemConfig(),
                                             null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null, "",
                                             "", "", 10000, ' ', Key.None, ModifierKeys.None, ' ', false, false, ""));

            Actions.Add(new ViewAction(Helper.GetTextOptionsText(TextBindingName.ButtonSave), false, (a, o) => Save(),
                                             null, "", "", "", 0, false, false, ViewActionSignificance.Normal, null,
                                             "CODE.Framework-Icon-Save", "", "", 10000, ' ', Key.None, ModifierKeys.None,
                                             ' ', false, false, ""));

            Actions.Add(new CloseCurrentViewAction(this, "Close"));
        }

        private void Initialize()
        {
            Position = new PositionViewModel();
            Roles = new List<RoleViewModel>();
            RoleTypes = new List<string>();
            AvailableRoles = new ObservableCollection<RoleButton>();
            CurrentRoles = new ObservableCollection<RoleButton>();
            // These two subscriptions keep the lists disjoint, because adding an item to either
            // list removes it from the other.
            AvailableRoles.CollectionChanged += AvailableRoles_CollectionChanged;
            CurrentRoles.CollectionChanged += CurrentRoles_CollectionChanged;
        }

        private void OpenUserMenuItemConfig()
        {
            Controller.Action("UserMenu", "UserMenuItemPositionLink", null, null);
        }

        #region Properties

        public PositionViewModel Position { get; set; }

        public List<RoleViewModel> Roles { get; set; }

        private List<string> _roleTypes;
        public List<string> RoleTypes
        {
            get { return _roleTypes; }
            set
            {
                _roleTypes = value;
                NotifyChanged("RoleTypes");
            }
        }
        private ObservableCollection<RoleButton> _availableRoles;

        public ObservableCollection<RoleButton> AvailableRoles
        {
            get { return _availableRoles; }
            set
            {
                _availableRoles = value;
                NotifyChanged("AvailableRoles");
            }
        }

        private ObservableCollection<RoleButton> _currentRoles;

        public ObservableCollection<RoleButton> CurrentRoles
        {
            get { return _currentRoles; }
            set
            {
                _currentRoles = value;
                NotifyChanged("CurrentRoles");
            }
        }

        private string _selectedRoleType;
        public string SelectedRoleType
        {
            get { return _selectedRoleType; }
            set
            {
                _selectedRoleType = value;

                // A null selection stores null and leaves AvailableRoles as it is.
                if (_selectedRoleType == null)
                    return;

                IEnumerable<RoleViewModel> tempCol;
                // Both branches leave out roles already in CurrentRoles, matched by Id. For
                // example, with role A of type Admin assigned and role B of type Sales not
                // assigned, choosing Sales shows B, and Display All also shows only B.
                if (_selectedRoleType == "Display All")
                {
                    tempCol = Roles.Where(roles => CurrentRoles.All(r => r.Id != roles.Id));
                }
                else
                {
                    tempCol = Roles.Where(roles => (roles.RoleType == _selectedRoleType) && CurrentRoles.All(r => r.Id != roles.Id));
                }

                LoadCollection(tempCol, AvailableRoles);
                NotifyChanged("AvailableRoles");
            }
        }

        #endregion

        #region Actions

        public ViewAction AddAllCmd { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Replaces the contents of collection with one new K per entity, copying values across
        /// with Mapper.Map. Activator.CreateInstance needs K to have a public parameterless
        /// constructor, and the dynamic variable lets the created object be passed to Add. Clear
        /// raises a reset without NewItems, so the handlers remove nothing from the other list, but
        /// each Add does.
        /// </summary>
        private void LoadCollection<T, K>(IEnumerable<T> entities, ObservableCollection<K> collection) where K : T
        {
            collection.Clear();
            foreach (var entity in entities)
            {
                dynamic tmp = Activator.CreateInstance(typeof(K));

                Mapper.Map(entity, tmp);
                collection.Add(tmp);
            }
        }

        private void LoadData()
        {
            var serviceHelper = new ServiceHelper();

            var response = serviceHelper.Call<ISecurityService>(service => service.GetRoles(new GetRolesRequest())) as GetRolesResponse;
            // A null result is treated as an unreachable server: only a status message is shown,
            // and the lists stay empty.
            if (response == null)
            {
                StatusMessageHelper.Show("Failed to contact server", ApplicationStatus.Error);
                return;
            }

            if (response.Success)
            {
                AvailableRoles.Clear();
                RoleTypes.Clear();
                foreach (var r in response.Roles)
                {
                    var newRole = new RoleViewModel
                                      {
                                          Id = r.Id,
                                          Name = r.Name,
                                          Description = r.Description,
                                          IsDisabled = r.IsDisabled,
                                          RoleType = r.RoleType,
                                          RoleTypeNumber = (RoleType)r.RoleTypeNumber,
                                      };
                    Roles.Add(newRole);
                    // Each pass rebuilds AvailableRoles from all roles added so far, so after the
                    // loop it holds one RoleButton per fetched role.
                    LoadCollection(Roles, AvailableRoles);
                }

                //add them in alphabetical order
                RoleTypes.Add("Display All");
                // Sorting before Distinct keeps the first of each group, so types B, A, B give
                // Display All, A, B.
                response.Roles.Select(r => r.RoleType).OrderBy(r => r).Distinct().ToList().ForEach(s => RoleTypes.Add(s));

                Position.Id = Guid.NewGuid();
            }
            else
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
            }
        }

        private void LoadData(Guid id)
        {
            var data = new ServiceHelper().Call<ISecurityService>(service => service.GetPositionAndRoles(
                new GetPositionAndRolesRequest()
                {
                    PositionId = id
                })) as GetPositionAndRolesResponse;
            if (data == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FailedToContactServer), ApplicationStatus.Error);
                return;
            }

            if (data.Success)
            {
                Roles.Clear();
                RoleTypes.Clear();

                // Position keeps its existing instance, and the server's values are copied onto
                // it.
                Mapper.Map(data.Position, Position);

                // OriginalRoleIsInPosition records the value as loaded, alongside
                // RoleIsInPosition.
                data.Roles.ForEach(role => Roles.Add(new RoleViewModel()
                                                         {
                                                             Id = role.Id,
                                                             Name = role.Name,
                                                             RoleIsInPosition = role.RoleIsInPosition,
                                                             OriginalRoleIsInPosition = role.RoleIsInPosition,
                                                             RoleTypeNumber = (RoleType)role.RoleTypeNumber,
                                                             RoleType = role.RoleType,
                                                         }));

                RoleTypes.Add("Display All");
                data.Roles.Select(r => r.RoleType).OrderBy(r => r).Distinct().ToList().ForEach(s => RoleTypes.Add(s));
                
                // Only roles already linked to the position start in CurrentRoles.
                var tempCollection = Roles.Where(r => r.RoleIsInPosition);

                LoadCollection(tempCollection, CurrentRoles);

                // Choosing the first entry, Display All, runs the SelectedRoleType setter. That
                // setter fills AvailableRoles with every role not already in CurrentRoles.
                if (String.IsNullOrEmpty(SelectedRoleType))
                {
                    SelectedRoleType = RoleTypes.First();
                }
                NotifyChanged("");
            }
            else
            {
                MessageBoxHelper.ShowError(data.FailureInformation);
            }
        }

        private void AddAllRequest()
        {
            if(!AvailableRoles.Any())
            {
                StatusMessageHelper.Show("No items to add.", ApplicationStatus.Warning);
                return;
            }

            MessageBoxHelper.ShowInformation("Would you like to add restrictive roles as well?", "", MessageBoxButtons.YesNo, m =>
            {
                var viewModel = m.Model as MessageBoxViewModel;
                if (viewModel == null)
                    return;

                // Yes includes restrictive roles and No leaves them out. Any other result, or a
                // model that is not a MessageBoxViewModel, does nothing.
                switch (viewModel.Result)
                {
                    case MessageBoxResults.Yes:
                        AddAll(true);
                        break;
                    case MessageBoxResults.No:
                        AddAll(false);
                        break;
                }
            });
        }

        private void AddAll(bool addRestrictive)
        {
            // ToList takes a snapshot first, because each add to CurrentRoles removes the role
            // from AvailableRoles through the handler and would change the collection during
            // enumeration. When addRestrictive is false, roles whose RoleType is Restrictive stay
            // available.
            foreach (var availableRole in AvailableRoles.ToList().Where(c => addRestrictive || c.RoleType != "Restrictive"))
            {
                // The Id check skips roles that are already assigned.
                if (CurrentRoles.All(c => c.Id != availableRole.Id))
                {
                    CurrentRoles.Add(availableRole);
                }
            }
        }

        private void Save()
        {
            var request = new SavePositionAndRolesRequest
            {
                Position = new PositionInformation(),
                Roles = new List<RoleInformation>()
            };
            // Only CurrentRoles go into the request, each mapped to a RoleInformation. Roles left
            // in AvailableRoles are absent from it.
            Mapper.Map(Position, request.Position);

            foreach (var currentRole in CurrentRoles)
            {
                var role = new RoleInformation();
                Mapper.Map(currentRole, role);
                request.Roles.Add(role);
            }

            var response =
                new ServiceHelper().Call<ISecurityService>(service => service.SavePositionAndRoles(request)) as
                BaseResponse;
            // The view stays open when the save fails or the server cannot be reached.
            if (response == null)
            {
                StatusMessageHelper.Show(Helper.GetTextOptionsText(TextBindingName.FailedToContactServer), ApplicationStatus.Error);
                return;
            }
            if (!response.Success)
            {
                MessageBoxHelper.ShowError(response.FailureInformation);
                return;
            }

            // Runs only after a successful save.
            Controller.CloseViewForModel(this);
        }

        #endregion

        /// <summary>
        /// Putting a role into the available list takes it out of the assigned list. Removals and
        /// resets carry no NewItems and change nothing here.
        /// </summary>
        void AvailableRoles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var role in e.NewItems)
                {
                    CurrentRoles.Remove((RoleButton)role);
                }
            }
            NotifyChanged("");
        }

        /// <summary>
        /// Mirrors the available-list handler. Remove does nothing when the other list holds no
        /// equal item.
        /// </summary>
        void CurrentRoles_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (var role in e.NewItems)
                {
                    AvailableRoles.Remove((RoleButton)role);
                }
            }
            NotifyChanged("");
        }
    }
}
