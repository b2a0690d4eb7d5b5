/*
 * Serves the back office's user menu. It lists the menu items a user may open through the
 * positions they hold, and reads and saves the items themselves. It also keeps two kinds of link
 * rows: one per user and item, holding access count, last access and list position, and one per
 * item and position, which decides who sees the item. Each public method does its work inside Run,
 * which hands it the entity context, and answers either with Success set or with
 * FailureInformation text. The save methods write the resulting id back into the information
 * object they were given, so the caller learns keys that were generated here.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region UserMenu
        /// <summary>
        /// Lists the enabled menu items linked to at least one of the user's positions, sorted by
        /// caption, each joined with that user's access row for it.
        /// </summary>
        public GetUserMenuItemsQuickInformationResponse GetUserMenuList(GetUserMenuItemsQuickInformationRequest request)
        {
            return Run(request, context =>
            {
                // The items of the positions the user holds, with the user's access row of each (an item without one
                // has no chosen position: 999, as the client's bottom).
                var positionIds = ShortcutUserPositionIds(context, request.UserId);
                // All of the user's access rows are loaded once, so each item below finds its row
                // in memory instead of running a query per item.
                var links = context.UserMenuItemAndUserXLinks.Where(l => l.UserId == request.UserId).ToList();
                // The ToList before Select ends the database query, so the projection that
                // searches the in-memory links list runs on the client. An item linked to several
                // of the user's positions still appears once, because the filter is on items.
                var items = context.UserMenuItems.Where(i => !i.IsDisabled && i.UserMenuItemAndPositionXLinks.Any(l => positionIds.Contains(l.PositionId)))
                    .OrderBy(i => i.Caption).ToList().Select(i =>
                    {
                        // Without an access row, the placeholder gives an empty link id and an
                        // access count of zero. A null last access becomes DateTime.MinValue.
                        var link = links.FirstOrDefault(l => l.UserMenuItemId == i.Id) ?? new UserMenuItemAndUserXLink { PositionInList = 999 };
                        return new UserMenuQuickInformation
                        {
                            Name = i.Name, UserMenuItemId = i.Id, Caption = i.Caption, ControllerName = i.ControllerName, ViewName = i.ViewName, IconBrushResource = i.IconBrushResource,
                            UserMenuItemAndUserXLinkId = link.Id, AccessCount = link.AccessCount, LastAccess = link.LastAccess ?? DateTime.MinValue, PositionInList = link.PositionInList
                        };
                    }).ToList();
                return new GetUserMenuItemsQuickInformationResponse { Success = true, UserMenuItems = items };
            });
        }

        /// <summary>
        /// Returns one menu item, copied onto the contract type through Mapper, or a failure when
        /// the id has no row.
        /// </summary>
        public GetUserMenuItemResponse GetUserMenuItem(GetUserMenuItemRequest request)
        {
            return Run(request, context =>
            {
                var item = context.UserMenuItems.FirstOrDefault(i => i.Id == request.Id);
                if (item == null) return new GetUserMenuItemResponse { FailureInformation = "User menu item not found" };
                var information = new UserMenuItemInformation();
                Mapper.Map(item, information);
                return new GetUserMenuItemResponse { Success = true, UserMenu = information };
            });
        }

        /// <summary>
        /// Creates or updates a menu item from the request. A missing information object, or a name
        /// that is empty or only whitespace, is refused before any lookup.
        /// </summary>
        public SaveUserMenuItemResponse SaveUserMenuItem(SaveUserMenuItemRequest request)
        {
            return Run(request, context =>
            {
                var information = request.UserMenu;
                if (information == null || string.IsNullOrWhiteSpace(information.Name))
                    return new SaveUserMenuItemResponse { FailureInformation = "The user menu item needs a name" };
                // An empty id skips the lookup. A given id that has no row is kept as the new
                // row's key, so a client may choose its own ids.
                var item = information.Id == Guid.Empty ? null : context.UserMenuItems.FirstOrDefault(i => i.Id == information.Id);
                if (item == null)
                {
                    item = new UserMenuItem { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                    context.UserMenuItems.Add(item);
                }
                // Id is excluded so that mapping cannot replace the key of a row that was found or
                // just created.
                Mapper.Map(information, item, new MappingOptions { ExcludedFields = new List<string> { "Id" } });
                // Every save through here marks the item as user modified, whether it is new or
                // not.
                item.UserModified = true;
                context.SaveChanges();
                // Set after SaveChanges so the caller's object holds the key, also when it was
                // generated above.
                information.Id = item.Id;
                return new SaveUserMenuItemResponse { Success = true };
            });
        }
        #endregion

        #region UserMenu, UserMenuItemAndUserXLink
        /// <summary>
        /// Lists every enabled item by caption with only name, id and caption, whatever positions
        /// the user holds. The projection runs in the query itself.
        /// </summary>
        public GetUserMenuItemsQuickInformationResponse GetUserMenuListForSecurityAssignments(GetUserMenuItemsQuickInformationRequest request)
        {
            return Run(request, context => new GetUserMenuItemsQuickInformationResponse
            {
                Success = true,
                UserMenuItems = context.UserMenuItems.Where(i => !i.IsDisabled).OrderBy(i => i.Caption)
                    .Select(i => new UserMenuQuickInformation { Name = i.Name, UserMenuItemId = i.Id, Caption = i.Caption }).ToList()
            });
        }

        /// <summary>
        /// Copies an access row onto its contract type. A null last access becomes
        /// DateTime.MinValue, as in the menu list.
        /// </summary>
        private static UserMenuItemAndUserXLinkInformation UserMenuUserLinkInformation(UserMenuItemAndUserXLink link)
        {
            return new UserMenuItemAndUserXLinkInformation
            {
                Id = link.Id,
                UserMenuItemId = link.UserMenuItemId,
                UserId = link.UserId,
                AccessCount = link.AccessCount,
                LastAccess = link.LastAccess ?? DateTime.MinValue,
                PositionInList = link.PositionInList
            };
        }

        /// <summary>
        /// Reads one access row by its own id. A missing row gives a failure.
        /// </summary>
        public GetUserMenuItemAndUserXLinkResponse GetUserMenuItemAndUserXLink(GetUserMenuItemAndUserXLinkRequest request)
        {
            return Run(request, context =>
            {
                var link = context.UserMenuItemAndUserXLinks.FirstOrDefault(l => l.Id == request.Id);
                if (link == null) return new GetUserMenuItemAndUserXLinkResponse { FailureInformation = "User menu access not found" };
                return new GetUserMenuItemAndUserXLinkResponse { Success = true, UserMenuItemAndUserXLink = UserMenuUserLinkInformation(link) };
            });
        }

        /// <summary>
        /// Records a user's use of a menu item, creating the access row when none exists yet. The
        /// item must exist first.
        /// </summary>
        public SaveUserMenuItemAndUserXLinkResponse SaveUserMenuItemAndUserXLink(SaveUserMenuItemAndUserXLinkRequest request)
        {
            return Run(request, context =>
            {
                var information = request.UserMenuItemAndUserXLink;
                if (information == null) return new SaveUserMenuItemAndUserXLinkResponse { FailureInformation = "No user menu access was given" };
                // The user in the information wins. An empty one falls back to the user of the
                // request.
                var userId = information.UserId != Guid.Empty ? information.UserId : request.UserId;
                if (!context.UserMenuItems.Any(i => i.Id == information.UserMenuItemId))
                    return new SaveUserMenuItemAndUserXLinkResponse { FailureInformation = "User menu item not found" };
                // One access row a user and item: found by its id, else by user and item.
                var link = context.UserMenuItemAndUserXLinks.FirstOrDefault(l => l.Id == information.Id)
                           ?? context.UserMenuItemAndUserXLinks.FirstOrDefault(l => l.UserId == userId && l.UserMenuItemId == information.UserMenuItemId);
                // A row found by id keeps the user and item it already stored. Only a new row
                // takes them from the request.
                if (link == null)
                {
                    link = new UserMenuItemAndUserXLink { Id = Guid.NewGuid(), UserId = userId, UserMenuItemId = information.UserMenuItemId };
                    context.UserMenuItemAndUserXLinks.Add(link);
                }
                // DateTime.MinValue, which the read methods send for a missing last access, is
                // stored as now.
                link.LastAccess = information.LastAccess == DateTime.MinValue ? DateTime.Now : information.LastAccess;
                // The count never goes down: stored 5 and sent 3 keeps 5, while stored 5 and sent
                // 6 makes 6.
                link.AccessCount = Math.Max(information.AccessCount, link.AccessCount);
                // Unlike the count, the position always takes the sent value.
                link.PositionInList = information.PositionInList;
                context.SaveChanges();
                information.Id = link.Id;
                return new SaveUserMenuItemAndUserXLinkResponse { Success = true };
            });
        }
        #endregion

        #region UserMenu, UserMenuItemPositionXLinkList
        /// <summary>
        /// Returns every item and position link, unfiltered.
        /// </summary>
        public GetUserMenuItemPositionXLinkListResponse GetUserMenuItemPositionXLinkList(GetUserMenuItemPositionXLinkListRequest request)
        {
            return Run(request, context => new GetUserMenuItemPositionXLinkListResponse
            {
                Success = true,
                UserMenuPositionXLinkItems = context.UserMenuItemAndPositionXLinks
                    .Select(l => new UserMenuItemPositionXLinkInformation { Id = l.Id, UserMenuItemId = l.UserMenuItemId, PositionId = l.PositionId }).ToList()
            });
        }

        /// <summary>
        /// Finds or adds one position link without saving. The caller calls SaveChanges.
        /// </summary>
        private static void UserMenuSavePositionLink(FenlaRaEntities context, UserMenuItemPositionXLinkInformation information)
        {
            // A link is found by id, else by its item and position pair. That way the same pair
            // sent with an unknown or empty id updates the existing row instead of adding a twin.
            var link = information.Id == Guid.Empty ? null : context.UserMenuItemAndPositionXLinks.FirstOrDefault(l => l.Id == information.Id);
            if (link == null)
                link = context.UserMenuItemAndPositionXLinks.FirstOrDefault(l => l.UserMenuItemId == information.UserMenuItemId && l.PositionId == information.PositionId);
            if (link == null)
            {
                // A new row keeps a sent id and gets a fresh one only when none was sent.
                link = new UserMenuItemAndPositionXLink { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                context.UserMenuItemAndPositionXLinks.Add(link);
            }
            link.UserMenuItemId = information.UserMenuItemId;
            link.PositionId = information.PositionId;
            // The id goes back to the caller's object, whether the row was found or added.
            information.Id = link.Id;
        }

        /// <summary>
        /// Applies a batch of position link removals and then additions. A null list counts as
        /// empty.
        /// </summary>
        public SaveUserMenuItemPositionXLinkListResponse SaveUserMenuItemPositionXLinkList(SaveUserMenuItemPositionXLinkListRequest request)
        {
            return Run(request, context =>
            {
                foreach (var deleted in request.DeletedXLinkItems ?? new List<UserMenuItemPositionXLinkInformation>())
                {
                    // A removed link is matched like a saved one: by id, else by pair. One that no
                    // longer exists is skipped.
                    var link = context.UserMenuItemAndPositionXLinks.FirstOrDefault(l => l.Id == deleted.Id)
                               ?? context.UserMenuItemAndPositionXLinks.FirstOrDefault(l => l.UserMenuItemId == deleted.UserMenuItemId && l.PositionId == deleted.PositionId);
                    if (link != null) context.UserMenuItemAndPositionXLinks.Remove(link);
                }
                // Deletions are saved before any addition. A pair removed and sent again in the
                // same request is then looked up against a database without its old row, and is
                // added anew instead of picking up the row being deleted.
                context.SaveChanges();
                foreach (var information in request.UserMenuPositionXLinkItems ?? new List<UserMenuItemPositionXLinkInformation>())
                {
                    UserMenuSavePositionLink(context, information);
                    // Saving after each link lets the database lookup for a later entry find a row
                    // added by an earlier one with the same pair. Duplicates in the list therefore
                    // end up as one row.
                    context.SaveChanges();
                }
                return new SaveUserMenuItemPositionXLinkListResponse { Success = true };
            });
        }
        #endregion

        #region UserMenu, UserMenuItemPositionXLink
        /// <summary>
        /// Reads one position link by id. A missing one gives a failure.
        /// </summary>
        public GetUserMenuItemRoleXLinkResponse GetUserMenuItemPositionXLink(GetUserMenuItemPositionXLinkRequest request)
        {
            return Run(request, context =>
            {
                var link = context.UserMenuItemAndPositionXLinks.FirstOrDefault(l => l.Id == request.Id);
                if (link == null) return new GetUserMenuItemRoleXLinkResponse { FailureInformation = "User menu position link not found" };
                return new GetUserMenuItemRoleXLinkResponse
                {
                    Success = true,
                    UserMenuItemPositionXLink = new UserMenuItemPositionXLinkInformation { Id = link.Id, UserMenuItemId = link.UserMenuItemId, PositionId = link.PositionId }
                };
            });
        }

        /// <summary>
        /// Saves one position link through the same find-or-add path as the batch. A null link is
        /// refused.
        /// </summary>
        public SaveUserMenuItemPositionXLinkResponse SaveUserMenuItemPositionXLink(SaveUserMenuItemPositionXLinkRequest request)
        {
            return Run(request, context =>
            {
                if (request.UserMenuItemPositionXLink == null) return new SaveUserMenuItemPositionXLinkResponse { FailureInformation = "No link was given" };
                UserMenuSavePositionLink(context, request.UserMenuItemPositionXLink);
                context.SaveChanges();
                return new SaveUserMenuItemPositionXLinkResponse { Success = true };
            });
        }
        #endregion
    }
}
