/*
 * Serves back-office requests for shortcuts: listing all of them, listing those a user can reach
 * through the positions they hold, and reading or saving one shortcut with its position links.
 * Each public method hands its work to Run with a delegate that receives the entity context and
 * builds the response. GetShortcutAndPositions returns every position flagged by membership.
 * SaveShortcutAndPositions takes such flags back to add or remove links, then writes everything
 * with one SaveChanges.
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
        #region Shortcut
        /// <summary>
        /// The positions a user holds, in any yard or without one.
        /// </summary>
        private static List<Guid> ShortcutUserPositionIds(FenlaRaEntities context, Guid userId)
        {
            // Joins the user's yard-bound links and yard-less links into one list, so a position
            // held in two yards, or held both ways, yields its id once; an unknown user gives an
            // empty list.
            return context.UserPositionYardXLinks.Where(l => l.UserId == userId).Select(l => l.PostionId)
                .Union(context.UserAndPositionXLinks.Where(l => l.UserId == userId).Select(l => l.PositionId)).Distinct().ToList();
        }

        private static ShortcutListInformation ShortcutListInformationOf(Shortcut shortcut)
        {
            var information = new ShortcutListInformation();
            Mapper.Map(shortcut, information);
            return information;
        }

        public GetShortcutsResponse GetShortcuts(GetShortcutsRequest request)
        {
            // Shortcuts are loaded ordered by name and materialized with ToList first, so the
            // mapping helper runs in memory rather than inside the database query.
            return Run(request, context => new GetShortcutsResponse
            {
                Success = true,
                Shortcuts = context.Shortcuts.OrderBy(s => s.Name).ToList().Select(ShortcutListInformationOf).ToList()
            });
        }

        public GetShortcutsForUserResponse GetShortcutsForUser(GetShortcutsForUserRequest request)
        {
            return Run(request, context =>
            {
                var positionIds = ShortcutUserPositionIds(context, request.UserId);
                // A shortcut is listed only if it is enabled and linked to at least one of the
                // user's positions that is itself enabled; for a user holding a disabled position
                // A and an enabled B, a shortcut linked only to A is left out.
                var shortcuts = context.Shortcuts.Where(s => !s.IsDisabled && s.ShortcutAndPositionXLinks.Any(l => positionIds.Contains(l.PositionId) && !l.Position.IsDisabled))
                    .OrderBy(s => s.Name).ToList();
                return new GetShortcutsForUserResponse { Success = true, Shortcuts = shortcuts.Select(ShortcutListInformationOf).ToList() };
            });
        }

        public GetShortcutAndPositionsResponse GetShortcutAndPositions(GetShortcutAndPositionsRequest request)
        {
            return Run(request, context =>
            {
                var shortcut = context.Shortcuts.FirstOrDefault(s => s.Id == request.ShortcutId);
                if (shortcut == null) return new GetShortcutAndPositionsResponse { FailureInformation = "Shortcut not found" };
                var information = new ShortcutEditInformation();
                // Positions are excluded from the mapping because they are rebuilt below from
                // every position, not only the linked ones.
                Mapper.Map(shortcut, information, new MappingOptions { ExcludedFields = new List<string> { "Positions" } });
                var linked = context.ShortcutAndPositionXLinks.Where(l => l.ShortcutId == shortcut.Id).Select(l => l.PositionId).ToList();
                // Every position is returned, disabled ones included, ordered by name and flagged
                // by whether a link exists, so the editor can tick and untick memberships.
                information.Positions = context.Positions.OrderBy(p => p.Name).ToList().Select(p => new ShortcutPositionInformation
                {
                    Id = p.Id,
                    Name = p.Name,
                    Description = p.Description,
                    ShortcutIsInPosition = linked.Contains(p.Id)
                }).ToList();
                return new GetShortcutAndPositionsResponse { Success = true, Shortcut = information };
            });
        }

        public SaveShortcutAndPositionsResponse SaveShortcutAndPositions(SaveShortcutAndPositionsRequest request)
        {
            return Run(request, context =>
            {
                var information = request.Shortcut;
                if (information == null || string.IsNullOrWhiteSpace(information.Name))
                    return new SaveShortcutAndPositionsResponse { FailureInformation = "The shortcut needs a name" };
                if (string.IsNullOrWhiteSpace(information.AppPathOrUrl))
                    return new SaveShortcutAndPositionsResponse { FailureInformation = "The shortcut needs an application path or URL" };
                // An empty Id means a new shortcut; a non-empty Id that matches no row also
                // creates one, keeping the Id the client sent.
                var shortcut = information.Id == Guid.Empty ? null : context.Shortcuts.FirstOrDefault(s => s.Id == information.Id);
                if (shortcut == null)
                {
                    shortcut = new Shortcut { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id };
                    context.Shortcuts.Add(shortcut);
                }
                shortcut.Name = information.Name;
                shortcut.AppPathOrUrl = information.AppPathOrUrl;
                shortcut.IconImage = information.IconImage;
                shortcut.IsDisabled = information.IsDisabled;

                // Only the positions whose membership changed are sent.
                foreach (var position in information.Positions ?? new List<ShortcutPositionInformation>())
                {
                    // A link is added when the position is marked in and has no link, and removed
                    // when it is marked out and has one; otherwise nothing changes. A new shortcut
                    // has no links yet, so every position marked in gets one.
                    var link = context.ShortcutAndPositionXLinks.FirstOrDefault(l => l.ShortcutId == shortcut.Id && l.PositionId == position.Id);
                    if (position.ShortcutIsInPosition && link == null)
                        context.ShortcutAndPositionXLinks.Add(new ShortcutAndPositionXLink { Id = Guid.NewGuid(), ShortcutId = shortcut.Id, PositionId = position.Id });
                    else if (!position.ShortcutIsInPosition && link != null)
                        context.ShortcutAndPositionXLinks.Remove(link);
                }
                // One SaveChanges writes the shortcut fields and all link changes together.
                context.SaveChanges();
                information.Id = shortcut.Id;
                return new SaveShortcutAndPositionsResponse { Success = true };
            });
        }

        public GetShortcutPositionsResponse GetPositions(GetShortcutPositionsRequest request)
        {
            // Lists only enabled positions, each with ShortcutIsInPosition false, as a membership
            // list with nothing ticked.
            return Run(request, context => new GetShortcutPositionsResponse
            {
                Success = true,
                Positions = context.Positions.Where(p => !p.IsDisabled).OrderBy(p => p.Name)
                    .Select(p => new ShortcutPositionInformation { Id = p.Id, Name = p.Name, Description = p.Description, ShortcutIsInPosition = false }).ToList()
            });
        }
        #endregion
    }
}
