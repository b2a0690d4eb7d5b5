/*
 * Reads, lists, saves, adds and deletes button menus: a Menu row plus MenuButton rows placed on a
 * grid by row and column. Two mappers turn a menu into contract objects. The short list form
 * carries only the ids that the buttons point to, and the full form carries the buttons in grid
 * order. Both read MenuButtons, so callers load it with Include. SaveButtonMenu and AddMenu
 * validate and then share ButtonMenuSaveRow, which writes the menu and swaps its buttons without
 * saving, so the caller calls SaveChanges. The times written there are what IsMenuExpired compares
 * to tell a client its copy is stale.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region ButtonMenu
        private static ButtonMenuListInformation ButtonMenuListInformationOf(Menu menu)
        {
            // The id lists gather the distinct commodity, inventory and go-to-menu ids of the
            // buttons, skipping buttons that have none. Two buttons pointing at the same menu add
            // that id once.
            return new ButtonMenuListInformation
            {
                Id = menu.Id,
                Description = menu.Name,
                Type = menu.Type,
                MenuType = menu.MenuType,
                Rows = menu.Rows,
                Columns = menu.Columns,
                CommodityIds = menu.MenuButtons.Where(b => b.CommodityId.HasValue).Select(b => b.CommodityId.Value).Distinct().ToList(),
                InventoryIds = menu.MenuButtons.Where(b => b.InventoryId.HasValue).Select(b => b.InventoryId.Value).Distinct().ToList(),
                GoToMenuIds = menu.MenuButtons.Where(b => b.GoToMenuId.HasValue).Select(b => b.GoToMenuId.Value).Distinct().ToList()
            };
        }

        private static MenuInformation ButtonMenuInformationOf(Menu menu)
        {
            var information = new MenuInformation
            {
                Id = menu.Id,
                Name = menu.Name,
                Type = menu.Type,
                Rows = menu.Rows,
                Columns = menu.Columns,
                YardId = menu.YardId,
                MenuType = menu.MenuType,
                DateCreated = menu.DateCreated,
                DateModified = menu.DateModified,
                Buttons = new List<MenuButtonInformation>()
            };
            // Buttons are sorted by row, then by column, so the list follows the grid row by row.
            foreach (var button in menu.MenuButtons.OrderBy(b => b.Row).ThenBy(b => b.Column))
            {
                var buttonInformation = new MenuButtonInformation();
                Mapper.Map(button, buttonInformation);
                // BehaviorType is stored as an int and is set by an explicit cast into the
                // contract's enum after Mapper.Map.
                buttonInformation.BehaviorType = (TouchViewActionBehavior)button.BehaviorType;
                information.Buttons.Add(buttonInformation);
            }
            return information;
        }

        /// <summary>
        /// Writes the menu and its buttons (those of the contract replace the stored ones).
        /// </summary>
        private static Menu ButtonMenuSaveRow(FenlaRaEntities context, MenuInformation information)
        {
            // One timestamp serves both the creation and the modification field.
            var now = DateTime.Now;
            // An empty Id skips the lookup and always creates a new menu. Buttons are loaded with
            // the menu because they are replaced below.
            var menu = information.Id == Guid.Empty ? null : context.Menus.Include("MenuButtons").FirstOrDefault(m => m.Id == information.Id);
            if (menu == null)
            {
                // A new menu gets only DateCreated, and an existing one only a new DateModified.
                // IsMenuExpired reads DateModified, or DateCreated when DateModified is null.
                menu = new Menu { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = now };
                context.Menus.Add(menu);
            }
            else menu.DateModified = now;
            menu.Name = information.Name;
            menu.Type = information.Type;
            menu.Rows = information.Rows;
            menu.Columns = information.Columns;
            menu.MenuType = information.MenuType;
            menu.YardId = information.YardId;

            var buttons = information.Buttons ?? new List<MenuButtonInformation>();
            // Every stored button is removed and the sent ones are added anew, so buttons left out
            // of the request disappear, and a null button list clears the menu. ToList copies the
            // collection before the removals change it.
            foreach (var button in menu.MenuButtons.ToList()) context.MenuButtons.Remove(button);
            foreach (var buttonInformation in buttons)
            {
                var button = new MenuButton();
                // Id and MenuId are kept out of the copy and set below.
                Mapper.Map(buttonInformation, button, new MappingOptions { ExcludedFields = new List<string> { "Id", "MenuId" } });
                // A sent Id is reused only when it is non-empty and unique within the request. Two
                // buttons sent with the same Id each get a new Guid, while a single button keeps
                // its Id across saves.
                button.Id = buttonInformation.Id == Guid.Empty || buttons.Count(b => b.Id == buttonInformation.Id) > 1 ? Guid.NewGuid() : buttonInformation.Id;
                button.MenuId = menu.Id;
                button.BehaviorType = (int)buttonInformation.BehaviorType;
                context.MenuButtons.Add(button);
            }
            // The final Id is written back into the caller's contract, so a generated Id is
            // visible to the caller. Nothing is saved here.
            information.Id = menu.Id;
            return menu;
        }

        public GetButtonMenuListResponse GetButtonMenuList(GetButtonMenuListRequest request)
        {
            return Run(request, context =>
            {
                var menuType = (int)request.MenuType;
                // LoadAll returns every menu; otherwise only menus of the requested type are
                // returned, compared as an int.
                var menus = context.Menus.Include("MenuButtons").Where(m => request.LoadAll || m.MenuType == menuType).OrderBy(m => m.Name).ToList();
                return new GetButtonMenuListResponse { Success = true, Menus = menus.Select(ButtonMenuListInformationOf).ToList() };
            });
        }

        public GetButtonMenuResponse GetButtonMenu(GetButtonMenuRequest request)
        {
            return Run(request, context =>
            {
                var menu = context.Menus.Include("MenuButtons").FirstOrDefault(m => m.Id == request.Id);
                if (menu == null) return new GetButtonMenuResponse { FailureInformation = "Menu not found" };
                return new GetButtonMenuResponse { Success = true, Menu = ButtonMenuInformationOf(menu) };
            });
        }

        public SaveButtonMenuResponse SaveButtonMenu(SaveButtonMenuRequest request)
        {
            return Run(request, context =>
            {
                if (request.Menu == null || string.IsNullOrWhiteSpace(request.Menu.Name)) return new SaveButtonMenuResponse { FailureInformation = "The menu needs a name" };
                // Unlike AddMenu, an Id that is not found is created rather than refused.
                ButtonMenuSaveRow(context, request.Menu);
                context.SaveChanges();
                return new SaveButtonMenuResponse { Success = true };
            });
        }

        public GetButtonMenuByYardResponse GetButtonMenuByYard(GetButtonMenuByYardRequest request)
        {
            return Run(request, context =>
            {
                // The menu as the yard sees it: a menu of another yard is not shown.
                var menu = context.Menus.Include("MenuButtons").FirstOrDefault(m => m.Id == request.MenuId && (m.YardId == null || m.YardId == request.YardId));
                // Menus with a null YardId match any yard, so only a menu bound to another yard,
                // or no menu at all, ends up here.
                if (menu == null) return new GetButtonMenuByYardResponse { FailureInformation = "Menu not found for this yard" };
                return new GetButtonMenuByYardResponse { Success = true, Menu = ButtonMenuInformationOf(menu) };
            });
        }

        public GetButtonMenuListByIdsResponse GetButtonMenuListByIds(GetButtonMenuListByIdsRequest request)
        {
            return Run(request, context =>
            {
                // A null id list is treated as empty and returns no menus.
                var ids = request.Ids ?? new List<Guid>();
                var menus = context.Menus.Include("MenuButtons").Where(m => ids.Contains(m.Id)).OrderBy(m => m.Name).ToList();
                return new GetButtonMenuListByIdsResponse { Success = true, ButtonMenusListInformation = menus.Select(ButtonMenuListInformationOf).ToList() };
            });
        }

        public DeleteMenuResponse DeleteMenu(DeleteMenuRequest request)
        {
            return Run(request, context =>
            {
                var menu = context.Menus.Include("MenuButtons").FirstOrDefault(m => m.Id == request.MenuId);
                if (menu == null) return new DeleteMenuResponse { FailureInformation = "Menu not found" };
                // Buttons of this menu that go to itself do not block the delete; only links from
                // other menus do.
                if (context.MenuButtons.Any(b => b.GoToMenuId == request.MenuId && b.MenuId != request.MenuId))
                    return new DeleteMenuResponse { FailureInformation = "Another menu has a button that goes to this menu" };
                if (context.TicketHeads.Any(t => t.HomeMenuId == request.MenuId))
                    return new DeleteMenuResponse { FailureInformation = "Tickets were written with this menu" };
                // Each check returns before anything is removed, so a refused delete changes
                // nothing.
                if (context.LocalComputerSettings.Any(s => s.BuyMenuId == request.MenuId || s.InventoryMenuId == request.MenuId))
                    return new DeleteMenuResponse { FailureInformation = "A workstation uses this menu" };
                // Buttons are removed before the menu, and both are written in one SaveChanges.
                foreach (var button in menu.MenuButtons.ToList()) context.MenuButtons.Remove(button);
                context.Menus.Remove(menu);
                context.SaveChanges();
                return new DeleteMenuResponse { Success = true };
            });
        }

        public AddMenuResponse AddMenu(AddMenuRequest request)
        {
            return Run(request, context =>
            {
                var information = request.MenuInformation;
                if (information == null || string.IsNullOrWhiteSpace(information.Name)) return new AddMenuResponse { FailureInformation = "The menu needs a name" };
                // Only an Id that is already stored is refused. An empty Id gets a new one in
                // ButtonMenuSaveRow.
                if (information.Id != Guid.Empty && context.Menus.Any(m => m.Id == information.Id)) return new AddMenuResponse { FailureInformation = "The menu already exists" };
                ButtonMenuSaveRow(context, information);
                context.SaveChanges();
                return new AddMenuResponse { Success = true };
            });
        }

        public IsMenuExpiredResponse IsMenuExpired(IsMenuExpiredRequest request)
        {
            return Run(request, context =>
            {
                // A menu changed (or gone) since it was read must be read again.
                var menu = context.Menus.Where(m => m.Id == request.MenuId).Select(m => new { m.DateCreated, m.DateModified }).FirstOrDefault();
                // Example: a menu created after the client's last query is expired. One created
                // before that query and never modified is not expired, until a DateModified later
                // than the query is written.
                var expired = menu == null || (menu.DateModified ?? menu.DateCreated) > request.LastQueriedDate;
                return new IsMenuExpiredResponse { Success = true, IsMenuExpired = expired };
            });
        }
        #endregion
    }
}
