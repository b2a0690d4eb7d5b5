using System;
using CODE.Framework.Wpf.Mvvm;
using FenlaRa.Client.BackOffice.Wpf.Models.Admin;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Client.BackOffice.Wpf.Controllers
{
    /// <summary>
    /// Controller dealing with users, roles and positions (Administrative tasks)
    /// </summary>
    public class AdminController : Controller
    {
        /// <summary>
        /// Admin launcher
        /// </summary>
        public ActionResult Index()
        {
            // Opens the admin launcher as a regular view, not a modal one, so it sits alongside
            // the other admin screens.
            return View(new AdminHomeViewModel());
        }

        /// <summary>
        /// Process request
        /// </summary>
        /// <returns>Instruction to show UI view or skip to some other controller action</returns>
        public ActionResult ViewUsers()
        {
            // Show a UI view
            return View(new ViewUsersViewModel());
        }

        /// <summary>
        /// Dispatches e-mail for user list
        /// </summary>
        public ActionResult DispatchEmailUserList()
        {
            // Passing true makes the view model build the user list file and send it by e-mail
            // rather than only showing the list.
            var viewModel = new ViewUsersViewModel(true); // We're creating file and dispatching e-mail instead
            // The view name is given explicitly because the action name differs from the view; the
            // e-mail mode reuses the ViewUsers view.
            return View( "ViewUsers", viewModel);
        }

        /// <summary>
        /// Process request
        /// </summary>
        /// <returns>Instruction to show UI view or skip to some other controller action</returns>
        public ActionResult AddUser()
        {
            // Show a UI view
            return View("EditUser", new EditUserViewModel());
        }

        /// <summary>
        /// Process request
        /// </summary>
        /// <returns>Instruction to show UI view or skip to some other controller action</returns>
        public ActionResult EditUser(Guid id)
        {
            // Show a UI view
            return View(new EditUserViewModel(id));
        }

        /// <summary>
        /// Opens the view to view all positions
        /// </summary>
        public ActionResult ViewPositions()
        {
            return View(new ViewPositionsViewModel());
        }

        /// <summary>
        /// Adds a new position
        /// </summary>
        public ActionResult AddPosition()
        {
            // Adding and editing share the EditPosition view; the constructor without an id starts
            // a new position.
            return View("EditPosition", new EditPositionViewModel());
        }

        /// <summary>
        /// Edits an existing position
        /// </summary>
        /// <param name="id">The unique identifier of the position to be edited</param>
        public ActionResult EditPosition(Guid id)
        {
            return View(new EditPositionViewModel(id));
        }

        /// <summary>
        /// Opens the view to view all roles
        /// </summary>
        public ActionResult ViewRoles()
        {
            return View(new ViewRolesViewModel());
        }

        /// <summary>
        /// Adds a new role
        /// </summary>
        public ActionResult AddRole()
        {
            // Adding and editing share the EditRole view; the constructor without an id starts a
            // new role.
            return View("EditRole", new EditRoleViewModel());
        }

        /// <summary>
        /// Edits an existing role
        /// </summary>
        public ActionResult EditRole(Guid id)
        {
            return View(new EditRoleViewModel(id));
        }

        /// <summary>
        /// Adds a new Shortcut menu.
        /// </summary>
        public ActionResult AddShortCut()
        {
            // Shortcut editing is shown modally, unlike the users, roles and positions editors,
            // which open as regular views.
            return ViewModal("EditShortcut", new EditShortcutViewModel());
        }

        /// <summary>
        /// Edit Shortcut for which the id is supplied.
        /// </summary>
        public ActionResult EditShortCut(Guid id)
        {
            return ViewModal(new EditShortcutViewModel(id));
        }

        /// <summary>
        /// Opens the list of Shortcuts.
        /// </summary>
        public ActionResult ShortcutList()
        {
            return View(new ShortcutListViewModel());
        }

        /// <summary>
        /// Shows the about form
        /// </summary>
        public ActionResult AboutForm()
        {
            return ViewModal("About", new AboutViewModel());
        }

        /// <summary>
        /// Opens a modal dialog for the given role type, built by OverrideViewModel.
        /// </summary>
        public ActionResult Override(RoleType roleIdentifier)
        {
            // ViewLevel.Modal is passed explicitly, unlike the other modal shortcut and about
            // screens in this controller.
            return ViewModal("Override", new OverrideViewModel(roleIdentifier), ViewLevel.Modal);
        }

        public ActionResult DownloadApp()
        {
            return ViewModal(new DownloadAppViewModel(), ViewLevel.Modal);
        }

        public ActionResult ServerList()
        {
            return View(new ServerListViewModel());
        }

        /// <summary>
        /// The server record is passed whole rather than by id, so the editor starts from the
        /// caller's object and does not look it up.
        /// </summary>
        public ActionResult EditServer(ServerRegistryInformation serverRegistryInformation)
        {
            return View(new EditServerViewModel(serverRegistryInformation));
        }

        public ActionResult ClientPrinters(Guid clientId)
        {
            return ViewModal(new ClientPrintersViewModel(clientId), ViewLevel.Modal);
        }

        public ActionResult ClearSessions()
        {
            return View(new ClearSessionsViewModel());
        }

        /// <summary>
        /// Receives the session view model from the caller and opens its detail view modally over
        /// the session list.
        /// </summary>
        public ActionResult ViewSessionItem(SessionViewModel session)
        {
            return ViewModal(new ViewSessionItemViewModel(session), ViewLevel.Modal);
        }
    }
}
