/*
 * Keeps edit locks on back-office items through Session rows. Each session is owned by a user and
 * a workstation and holds SessionItem rows that name the locked item and its type. A session locks
 * its items only while its ExpirationDate is in the future. Creating, validating or adding to a
 * session pushes that date a fixed lifetime past the moment of activity. A request that meets an
 * item held by another live owner gets that owner's user, workstation and last activity instead of
 * the lock, unless it asks for a takeover. Bulk removals go through one helper that also logs
 * cleared items, and the file also saves and lists settlements with their payable line item links.
 */
using System;
using FenlaRa.Service.Contracts.BackOffice;
using System.Collections.Generic;
using System.Linq;
using CODE.Framework.Core.Utilities;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Sessions;
using FenlaRa.Service.Contracts.BackOffice.Information;

namespace FenlaRa.Service.Implementation.BackOffice
{
    public partial class BackOfficeService
    {
        #region Security
        /// <summary>
        /// How long a session holds its items after its last activity; a session past its expiration date no longer
        /// keeps others out.
        /// </summary>
        private static readonly TimeSpan SessionLifetimeSecurity = TimeSpan.FromHours(12);

        /// <summary>
        /// The first workstation name given (the request's fields start empty, not null).
        /// </summary>
        private static string SessionWorkstationSecurity(params string[] names)
        {
            // Returns null when every name is null or empty.
            return names.FirstOrDefault(n => !string.IsNullOrEmpty(n));
        }

        private static BasicUserInformation SessionUserSecurity(FenlaRaEntities context, Guid userId)
        {
            // Only the basic user fields are projected in the query; an unknown id gives null.
            return context.Users.Where(u => u.Id == userId).Select(u => new BasicUserInformation { Id = u.Id, UserName = u.UserName, FirstName = u.FirstName, LastName = u.LastName, Email = u.Email }).FirstOrDefault();
        }

        /// <summary>
        /// The live session item of another owner (other user or other workstation) that holds the item, if any.
        /// </summary>
        private static SessionItem SessionItemHeldElsewhereSecurity(FenlaRaEntities context, Guid itemId, int itemType, Guid userId, string workstation, Guid? ownSessionId)
        {
            var now = DateTime.Now;
            // An item counts as held elsewhere when its session is unexpired, is not the caller's
            // own session, and was not created by this same user on this same workstation. When
            // several sessions match, the most recently active one is returned. Session is
            // included so callers can read the holder's owner fields.
            return context.SessionItems.Include("Session").Where(i => i.ItemId == itemId && i.SessionItemType == itemType && i.Session.ExpirationDate > now
                                                                      && (ownSessionId == null || i.SessionId != ownSessionId.Value)
                                                                      && !(i.Session.CreatedByUserId == userId && i.Session.CreatedByWorkstation == workstation))
                                  .OrderByDescending(i => i.Session.DateLastActive).FirstOrDefault();
        }

        /// <summary>
        /// Removes the sessions (and their items); each cleared item is logged with the user who cleared it.
        /// </summary>
        private static void SessionRemoveSecurity(FenlaRaEntities context, List<Session> sessions, Guid clearedByUserId, string workstation)
        {
            // Clears are logged only when the clearing user is given and exists in Users.
            // RemoveSession passes Guid.Empty, so its removals are never logged.
            var logClear = clearedByUserId != Guid.Empty && context.Users.Any(u => u.Id == clearedByUserId);
            foreach (var session in sessions)
            {
                // The items are copied with ToList so the loop does not run over the collection
                // that the removals may change.
                foreach (var item in session.SessionItems.ToList())
                {
                    if (logClear)
                        context.SessionClearLogs.Add(new SessionClearLog { Id = Guid.NewGuid(), SessionId = session.Id, SessionItemId = item.Id, UserId = clearedByUserId, SessionUserId = session.CreatedByUserId, Workstation = workstation ?? string.Empty, EntryDate = DateTime.Now });
                    context.SessionItems.Remove(item);
                }
                // Items are removed before their session. Nothing is saved here, so the caller's
                // SaveChanges commits all removals and log rows together.
                context.Sessions.Remove(session);
            }
        }

        public GetIsSessionValidResponse GetIsSessionValid(GetIsSessionValidRequest request)
        {
            return Run(request, context =>
            {
                var response = new GetIsSessionValidResponse { Success = true };
                var current = request.CurrentSession;
                if (current == null) return new GetIsSessionValidResponse { FailureInformation = "No session was given" };
                var now = DateTime.Now;
                // SessionItems is included so the item check below runs in memory on the loaded
                // session.
                var session = context.Sessions.Include("SessionItems").FirstOrDefault(s => s.Id == current.SessionId);
                var itemIds = current.ItemIds ?? new List<Guid>();
                // Valid means the session exists, is unexpired and still holds every item id the
                // client lists. An empty or null item list only checks existence and expiry,
                // because All over no ids is true.
                if (session != null && session.ExpirationDate > now && itemIds.All(id => session.SessionItems.Any(i => i.ItemId == id)))
                {
                    // A successful check counts as activity: the lifetime restarts from now and is
                    // saved.
                    session.DateLastActive = now;
                    session.ExpirationDate = now.Add(SessionLifetimeSecurity);
                    context.SaveChanges();
                    response.IsSessionValid = true;
                    response.SessionId = session.Id;
                    response.CreatedByUser = SessionUserSecurity(context, session.CreatedByUserId);
                    response.CreatedByWorkstation = session.CreatedByWorkstation;
                    response.DateLastActive = session.DateLastActive;
                    return response;
                }
                // The session is gone, expired or lost an item: tell who holds the item now, if anyone.
                var itemType = request.SessionItemType != 0 ? request.SessionItemType : current.SessionItemType;
                foreach (var itemId in itemIds)
                {
                    // No real owner is passed, so the exclusion rests on the client's session id.
                    // The first item found held reports its holder and ends the loop. If no item
                    // is held, the response is a success with IsSessionValid left unset.
                    var held = SessionItemHeldElsewhereSecurity(context, itemId, itemType, Guid.Empty, null, current.SessionId);
                    if (held == null) continue;
                    response.CreatedByUser = SessionUserSecurity(context, held.Session.CreatedByUserId);
                    response.CreatedByWorkstation = held.Session.CreatedByWorkstation;
                    response.DateLastActive = held.Session.DateLastActive;
                    break;
                }
                return response;
            });
        }

        public GetNewSessionResponse GetNewSession(GetNewSessionRequest request)
        {
            return Run(request, context =>
            {
                var userId = request.UserId;
                // WorkstationName is preferred over Workstation; the result is null when both are
                // empty.
                var workstation = SessionWorkstationSecurity(request.WorkstationName, request.Workstation);
                var itemIds = new List<Guid>();
                // ItemId comes first and is skipped when empty. The request must name at least one
                // item through ItemId or ItemIds.
                if (request.ItemId != Guid.Empty) itemIds.Add(request.ItemId);
                if (request.ItemIds != null) itemIds.AddRange(request.ItemIds.Where(id => !itemIds.Contains(id)));
                if (!itemIds.Any()) return new GetNewSessionResponse { FailureInformation = "No item was given for the session" };

                var response = new GetNewSessionResponse { Success = true };
                foreach (var itemId in itemIds)
                {
                    // Each item is checked against live sessions of other owners; sessions of this
                    // same user and workstation never block it.
                    var held = SessionItemHeldElsewhereSecurity(context, itemId, request.SessionItemType, userId, workstation, null);
                    if (held == null) continue;
                    // Without a takeover, the first held item ends the request: Success stays true
                    // but WasSessionObtained is false, the holder's details are returned and
                    // nothing is saved.
                    if (!request.IsSessionTakeover)
                    {
                        response.WasSessionObtained = false;
                        response.CreatedByUser = SessionUserSecurity(context, held.Session.CreatedByUserId);
                        response.CreatedByWorkstation = held.Session.CreatedByWorkstation;
                        response.DateLastActive = held.Session.DateLastActive;
                        response.ExpirationDate = held.Session.ExpirationDate;
                        return response;
                    }
                    // Takeover: the other session loses this item (logged as cleared by this user).
                    if (context.Users.Any(u => u.Id == userId))
                        context.SessionClearLogs.Add(new SessionClearLog { Id = Guid.NewGuid(), SessionId = held.SessionId, SessionItemId = held.Id, UserId = userId, SessionUserId = held.Session.CreatedByUserId, Workstation = workstation ?? string.Empty, EntryDate = DateTime.Now });
                    context.SessionItems.Remove(held);
                }

                // Items left in this user's own expired or earlier sessions on this workstation are dropped, and a
                // session left without items with them.
                var stale = context.SessionItems.Where(i => itemIds.Contains(i.ItemId) && i.SessionItemType == request.SessionItemType).ToList();
                foreach (var item in stale) context.SessionItems.Remove(item);
                // This is saved before the next query so that the database already sees the items
                // gone when it looks for sessions left without items.
                context.SaveChanges();
                // Only sessions that lost an item here are checked, so unrelated empty sessions
                // are left alone. Their removal is saved together with the new session below.
                var emptied = stale.Select(i => i.SessionId).Distinct().ToList();
                foreach (var empty in context.Sessions.Where(s => emptied.Contains(s.Id) && !s.SessionItems.Any()).ToList()) context.Sessions.Remove(empty);

                var now = DateTime.Now;
                var session = new Session
                {
                    Id = Guid.NewGuid(),
                    SessionType = request.SessionType,
                    CreatedByUserId = userId,
                    CreatedByWorkstation = workstation,
                    DateCreated = now,
                    DateLastActive = now,
                    ExpirationDate = now.Add(SessionLifetimeSecurity)
                };
                // Each item becomes one SessionItem with the request's item type. The session and
                // its items are inserted by the same SaveChanges.
                foreach (var itemId in itemIds)
                    session.SessionItems.Add(new SessionItem { Id = Guid.NewGuid(), SessionId = session.Id, ItemId = itemId, SessionItemType = request.SessionItemType });
                context.Sessions.Add(session);
                context.SaveChanges();

                response.WasSessionObtained = true;
                response.SessionId = session.Id;
                // On success the response describes the new session in the same fields that
                // describe the holder on a refusal.
                response.CreatedByUser = SessionUserSecurity(context, userId);
                response.CreatedByWorkstation = workstation;
                response.DateLastActive = now;
                response.ExpirationDate = session.ExpirationDate;
                return response;
            });
        }

        public GetSessionsByUserIdResponse GetSessionsByUserId(GetSessionsByUserIdRequest request)
        {
            return Run(request, context =>
            {
                // Sessions are listed newest activity first, and expired ones are included, since
                // no expiration filter is applied.
                var sessions = context.Sessions.Include("SessionItems").Where(s => s.CreatedByUserId == request.UserId).OrderByDescending(s => s.DateLastActive).ToList();
                // The owner is looked up once and shared by every entry, because all these
                // sessions have the same creator.
                var user = SessionUserSecurity(context, request.UserId);
                var response = new GetSessionsByUserIdResponse { Success = true, Sessions = new List<FenlaRa.Service.Contracts.BackOffice.Information.Session.SessionInformation>() };
                foreach (var session in sessions)
                {
                    var information = new FenlaRa.Service.Contracts.BackOffice.Information.Session.SessionInformation();
                    Mapper.Map(session, information);
                    information.CreatedByUser = user;
                    // ItemNumber runs one lookup query per item through SessionItemNumberSecurity.
                    information.SessionItems = session.SessionItems.Select(i => new FenlaRa.Service.Contracts.BackOffice.Information.Session.SessionItemInformation
                    {
                        Id = i.Id,
                        SessionId = i.SessionId,
                        SessionItemType = i.SessionItemType,
                        ItemId = i.ItemId,
                        ItemNumber = SessionItemNumberSecurity(context, i)
                    }).ToList();
                    response.Sessions.Add(information);
                }
                return response;
            });
        }

        /// <summary>
        /// The number a person knows the locked item by (ticket, shipment, booking...), else its id.
        /// </summary>
        private static string SessionItemNumberSecurity(FenlaRaEntities context, SessionItem item)
        {
            string number = null;
            // Only ticket, customer and yard items are resolved. Other types, and ids with no
            // matching row, fall back to the id's Guid text.
            switch ((SessionItemType)item.SessionItemType)
            {
                // The cast to long? makes FirstOrDefault return null rather than 0 for a missing
                // ticket, so the fallback to the id applies.
                case SessionItemType.TicketHead: number = context.TicketHeads.Where(t => t.Id == item.ItemId).Select(t => (long?)t.TicketNumber).FirstOrDefault()?.ToString(); break;
                case SessionItemType.Customer: number = context.Customers.Where(c => c.Id == item.ItemId).Select(c => c.CustomerNumber).FirstOrDefault(); break;
                case SessionItemType.Yard: number = context.Yards.Where(y => y.Id == item.ItemId).Select(y => y.Name).FirstOrDefault(); break;
            }
            return number ?? item.ItemId.ToString();
        }

        public RemoveSessionResponse RemoveSession(RemoveSessionRequest request)
        {
            return Run(request, context =>
            {
                var sessions = context.Sessions.Include("SessionItems").Where(s => s.Id == request.SessionId).ToList();
                // An unknown session id finds nothing to remove, and the call still returns
                // success.
                SessionRemoveSecurity(context, sessions, Guid.Empty, request.Workstation);
                context.SaveChanges();
                return new RemoveSessionResponse { Success = true };
            });
        }

        public AddSessionResponse AddSession(AddSessionRequest request)
        {
            return Run(request, context =>
            {
                var now = DateTime.Now;
                // Creates a session that holds no items until AddSessionItem adds some, with a
                // full lifetime. CreatedByWorkstation is preferred over Workstation.
                var session = new Session
                {
                    Id = Guid.NewGuid(),
                    SessionType = request.SessionType,
                    CreatedByUserId = request.UserId,
                    CreatedByWorkstation = SessionWorkstationSecurity(request.CreatedByWorkstation, request.Workstation),
                    DateCreated = now,
                    DateLastActive = now,
                    ExpirationDate = now.Add(SessionLifetimeSecurity)
                };
                context.Sessions.Add(session);
                context.SaveChanges();
                return new AddSessionResponse { Success = true, SessionId = session.Id };
            });
        }

        public AddSessionItemResponse AddSessionItem(AddSessionItemRequest request)
        {
            return Run(request, context =>
            {
                var session = context.Sessions.FirstOrDefault(s => s.Id == request.SessionId);
                if (session == null) return new AddSessionItemResponse { FailureInformation = "The session was not found" };
                var response = new AddSessionItemResponse { Success = true, SessionId = session.Id };
                // The session's own creator and workstation are used as the owner, so other
                // sessions of that same owner do not block the item.
                var held = SessionItemHeldElsewhereSecurity(context, request.ItemId, request.SessionItemType, session.CreatedByUserId, session.CreatedByWorkstation, session.Id);
                // A held item returns Success with WasItemAdded unset and the holder's details;
                // this session's lifetime is not renewed.
                if (held != null)
                {
                    response.CreatedByUser = SessionUserSecurity(context, held.Session.CreatedByUserId);
                    response.CreatedByWorkstation = held.Session.CreatedByWorkstation;
                    response.DateLastActive = held.Session.DateLastActive;
                    return response;
                }
                var now = DateTime.Now;
                // An item the session already holds adds no duplicate row, but the session is
                // still renewed and WasItemAdded is reported.
                if (!context.SessionItems.Any(i => i.SessionId == session.Id && i.ItemId == request.ItemId && i.SessionItemType == request.SessionItemType))
                    context.SessionItems.Add(new SessionItem { Id = Guid.NewGuid(), SessionId = session.Id, ItemId = request.ItemId, SessionItemType = request.SessionItemType });
                session.DateLastActive = now;
                session.ExpirationDate = now.Add(SessionLifetimeSecurity);
                context.SaveChanges();
                response.WasItemAdded = true;
                response.CreatedByUser = SessionUserSecurity(context, session.CreatedByUserId);
                response.CreatedByWorkstation = session.CreatedByWorkstation;
                response.DateLastActive = now;
                return response;
            });
        }

        public RemoveSessionItemResponse RemoveSessionItem(RemoveSessionItemRequest request)
        {
            return Run(request, context =>
            {
                // Only items of the given session are removed. Unlike the bulk removals, no clear
                // log is written, and the session stays even when it is left empty; a null id list
                // removes nothing.
                var itemIds = request.ItemIds ?? new List<Guid>();
                foreach (var item in context.SessionItems.Where(i => i.SessionId == request.SessionId && itemIds.Contains(i.ItemId)).ToList())
                    context.SessionItems.Remove(item);
                context.SaveChanges();
                return new RemoveSessionItemResponse { Success = true };
            });
        }

        public RemoveSessionsByUserIdResponse RemoveSessionsByUserId(RemoveSessionsByUserIdRequest request)
        {
            return Run(request, context =>
            {
                var sessions = context.Sessions.Include("SessionItems").Where(s => s.CreatedByUserId == request.UserId).ToList();
                // Every session of the user is removed, live or expired, and the clears are logged
                // against CurrentUserId.
                SessionRemoveSecurity(context, sessions, request.CurrentUserId, request.Workstation);
                context.SaveChanges();
                return new RemoveSessionsByUserIdResponse { Success = true };
            });
        }

        public RemoveSessionsByUserIdResponse RemoveSessionsByWorkstation(RemoveSessionsByUserIdRequest request)
        {
            return Run(request, context =>
            {
                // Uses the same request type as RemoveSessionsByUserId; Workstation is preferred
                // over MachineName.
                var workstation = SessionWorkstationSecurity(request.Workstation, request.MachineName);
                var sessions = context.Sessions.Include("SessionItems").Where(s => s.CreatedByWorkstation == workstation).ToList();
                SessionRemoveSecurity(context, sessions, request.CurrentUserId, workstation);
                context.SaveChanges();
                return new RemoveSessionsByUserIdResponse { Success = true };
            });
        }

        public RemoveAllSessionsResponse RemoveAllSessions(RemoveAllSessionsRequest request)
        {
            return Run(request, context =>
            {
                // Loads and removes every session in the table along with its items.
                SessionRemoveSecurity(context, context.Sessions.Include("SessionItems").ToList(), request.CurrentUserId, request.Workstation);
                context.SaveChanges();
                return new RemoveAllSessionsResponse { Success = true };
            });
        }

        public RemoveSessionsResponse RemoveSessions(RemoveSessionsRequest request)
        {
            return Run(request, context =>
            {
                // A null list removes nothing.
                var ids = request.Sessions ?? new List<Guid>();
                SessionRemoveSecurity(context, context.Sessions.Include("SessionItems").Where(s => ids.Contains(s.Id)).ToList(), request.CurrentUserId, request.Workstation);
                context.SaveChanges();
                return new RemoveSessionsResponse { Success = true };
            });
        }

        public SaveSettlementResponse SaveSettlement(SaveSettlementRequest request)
        {
            return Run(request, context =>
            {
                var information = request.SettlementInfo;
                if (information == null) return new SaveSettlementResponse { FailureInformation = "No settlement was given" };
                // Loads the existing settlement with its links. An unknown or empty id creates a
                // new one, which takes the given Id or a new Guid and gets DateCreated and
                // TransferDate set to now.
                var settlement = context.SettlementHeads.Include("SettlementHeadAccountPayableLineItemXLinks").FirstOrDefault(s => s.Id == information.Id);
                if (settlement == null)
                {
                    settlement = new SettlementHead { Id = information.Id == Guid.Empty ? Guid.NewGuid() : information.Id, DateCreated = DateTime.Now, TransferDate = DateTime.Now };
                    context.SettlementHeads.Add(settlement);
                }
                settlement.CustomerId = information.CustomerId;
                // SettlementNumber is stored as text; GetSettlementList parses it back into a
                // long.
                settlement.SettlementNumber = information.SettlementNumber.ToString();
                settlement.SettlementStatus = information.SettlementStatus;
                settlement.CreatedByUserId = information.CreatedByUserId != Guid.Empty ? information.CreatedByUserId : request.CreatedByUserId;
                settlement.VoidedByUserId = information.VoidedByUserid;
                // VoidDate is set only by the first save with Void status, so later saves keep the
                // first void time.
                if (information.SettlementStatus == (int)SettlementStatus.Void && settlement.VoidDate == null) settlement.VoidDate = DateTime.Now;
                // DateTime.MinValue means no transfer date was sent and keeps the stored one,
                // which is now for a new settlement.
                if (information.TransferDate != DateTime.MinValue) settlement.TransferDate = information.TransferDate;

                // The line items are those of the request: others are dropped.
                var lineItemIds = (information.SettlementHeadAccountPayableLineItemXLinkInformationList ?? new List<SettlementHeadAccountPayableLineItemXLinkInformation>()).Select(l => l.AccountPayableLineItemId).Distinct().ToList();
                // Links are synced by AccountPayableLineItemId: existing links whose id was not
                // sent are removed. Duplicate ids in the request were already collapsed by
                // Distinct.
                foreach (var link in settlement.SettlementHeadAccountPayableLineItemXLinks.Where(l => !lineItemIds.Contains(l.AccountPayableLineItemId)).ToList())
                    context.SettlementHeadAccountPayableLineItemXLinks.Remove(link);
                // Ids that are already linked are skipped, so saving the same list again adds
                // nothing.
                foreach (var lineItemId in lineItemIds.Where(id => settlement.SettlementHeadAccountPayableLineItemXLinks.All(l => l.AccountPayableLineItemId != id)))
                    context.SettlementHeadAccountPayableLineItemXLinks.Add(new SettlementHeadAccountPayableLineItemXLink { Id = Guid.NewGuid(), SettlementHeadId = settlement.Id, AccountPayableLineItemId = lineItemId });
                if (!request.BypassSave) context.SaveChanges();
                // The id is written back into the request's information object, so a caller
                // holding that object sees a newly created settlement's id; the response itself
                // carries no id.
                information.Id = settlement.Id;
                return new SaveSettlementResponse { Success = true };
            });
        }

        public GetSettlementListResponse GetSettlementList(GetSettlementListRequest request)
        {
            return Run(request, context =>
            {
                var statuses = request.SettlementStatusList ?? new List<int>();
                var query = context.SettlementHeads.Include("SettlementHeadAccountPayableLineItemXLinks").AsQueryable();
                // Without a customer id or a status list, the query is not narrowed on that field.
                if (request.CustomerId.HasValue) query = query.Where(s => s.CustomerId == request.CustomerId.Value);
                if (statuses.Any()) query = query.Where(s => statuses.Contains(s.SettlementStatus));
                var response = new GetSettlementListResponse { Success = true, SettlementList = new List<SettlementInformation>() };
                foreach (var settlement in query.OrderBy(s => s.DateCreated).ToList())
                {
                    long number;
                    // A settlement number that is not a valid long is returned as 0.
                    long.TryParse(settlement.SettlementNumber, out number);
                    response.SettlementList.Add(new SettlementInformation
                    {
                        Id = settlement.Id,
                        CustomerId = settlement.CustomerId,
                        SettlementNumber = number,
                        DateCreated = settlement.DateCreated,
                        SettlementStatus = settlement.SettlementStatus,
                        CreatedByUserId = settlement.CreatedByUserId,
                        VoidedByUserid = settlement.VoidedByUserId,
                        TransferDate = settlement.TransferDate,
                        SettlementHeadAccountPayableLineItemXLinkInformationList = settlement.SettlementHeadAccountPayableLineItemXLinks.Select(l => new SettlementHeadAccountPayableLineItemXLinkInformation { Id = l.Id, AccountPayableLineItemId = l.AccountPayableLineItemId }).ToList()
                    });
                }
                return response;
            });
        }
        #endregion
    }
}
