/*
 * Keeps client-side session objects in the CurrentSessions registry, which is looked up by model
 * id, in step with service calls. ProcessSession attaches the model and item ids, registers the
 * session when none exists yet for its model id, and maps it to a CurrentSessionInformation that
 * carries the requested session type. After a service call, UpdateSessionOnServiceValidation and
 * the two PostService methods find the registered session by model id, copy the service's session
 * id onto it, and let SessionHandler add or clear items. Failures are reported through the status
 * bar. GetNewSessionId asks the service for an id only while the session has none, then registers
 * the session or updates the one already registered.
 */
using System;
using System.Collections.Generic;
using FenlaRa.Client.BackOffice.Wpf.Classes.Sessions;
using FenlaRa.Client.Helpers;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Session;
using CODE.Framework.Wpf.Mvvm;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Helpers
{
    public class SessionHelper
    {
        /// <summary>
        /// Single-item overload; a null itemId keeps the item list already on the session instead
        /// of clearing it.
        /// </summary>
        // Generic in the model so that a call with a null item id binds here, not to the list overload.
        public static CurrentSessionInformation ProcessSession<TModel>(CurrentSession session, Guid? itemId, TModel model, int sessionType = 0) where TModel : ViewModel
        {
            if (session == null) 
            {
                return null;
            }
            session.Model = model;
            if (itemId != null)
            {
                // A non-null id replaces the whole list with a one-element list, so any earlier
                // items are dropped.
                session.ItemIds = new List<Guid> {itemId.Value};
            }
            // Passes the session's own list back in, so the list overload reassigns the same list.
            return ProcessSession(session, session.ItemIds, model, sessionType);
        }

        public static CurrentSessionInformation ProcessSession(CurrentSession session, List<Guid> itemIds, ViewModel model, int sessionType = 0)
        {
            if (session == null) 
            {
                return null;
            }
            session.Model = model;
            session.ItemIds = itemIds;
            // When a session is already registered for this model id, the passed object is not
            // added and the registry keeps the earlier one. The returned info is still mapped from
            // the passed session.
            if (CurrentSessions.Instance.GetModelSession(session.ModelId) == null)
            {
                CurrentSessions.Instance.Add(session);
            }
            var sessionInfo = FenlaRaMapper.Map<CurrentSessionInformation>(session);
            sessionInfo.SessionType = sessionType;
            return sessionInfo;
        }

        public static void UpdateSessionOnServiceValidation(CurrentSession session, CurrentSessionInformation sessionInfo)
        {
            if (session == null)
            {
                return;
            }
            // The lookup uses the model id from the service's info, not from the passed session.
            var existingSession = ExistingSession(sessionInfo.ModelId);
            if (existingSession == null)
            {
                StatusMessageHelper.Show("Error accessing session");
                return;
            }
            // The id is set before the items are added, so AddSessionItems can work against the
            // service's session id. Local items are emptied first so only the service's list
            // remains.
            existingSession.SessionId = sessionInfo.SessionId;
            existingSession.ItemIds.Clear();
            CurrentSessions.Instance.AddSessionItems(sessionInfo.SessionId, sessionInfo.ItemIds);
        }

        public static void PostServiceClearSession(object request, Guid modelId, Guid sessionId, bool suppressError = false)
        {
            var existingSession = ExistingSession(modelId);
            if (existingSession == null)
            {
                if (!suppressError)
                {
                    StatusMessageHelper.Show("Error accessing session");
                }
                return;
            }
            var sessionRequest = request as SessionUpdateRequest;
            // A request of any other type ends silently, with no message even when errors are not
            // suppressed, and the session id is left unchanged.
            if (sessionRequest == null)
            {
                return;
            }
            existingSession.SessionId = sessionId;
            sessionRequest.CurrentSession.SessionType = 1;
            var sh = new SessionHandler();
            if (!sh.ClearSession(request, true))
            {
                if (!suppressError)
                {
                    StatusMessageHelper.Show("Error clearing session");
                }
            }
        }

        public static void PostServiceClearSessionItems(CurrentSessionInformation session, List<Guid> itemIds)
        {
            if (session == null)
            {
                return;
            }
            var existingSession = ExistingSession(session.ModelId);
            if (existingSession == null)
            {
                StatusMessageHelper.Show("Error accessing session");
                return;
            }

            var sh = new SessionHandler();
            if (!sh.ClearSessionItems(session, itemIds))
            {
                StatusMessageHelper.Show("Error clearing session items");
            }
        }

        /// <summary>
        /// Returns null when no session is registered for the model id, and every caller treats
        /// that as an error.
        /// </summary>
        static CurrentSession ExistingSession(Guid modelId)
        {
            var existingSession = CurrentSessions.Instance.GetModelSession(modelId);
            return existingSession;
        }

        public static void GetNewSessionId(CurrentSession session)
        {
            // A non-empty id means no service call at all, so repeated calls are cheap once an id
            // exists.
            if (session.SessionId != Guid.Empty) // only get new session on empty session id
            {
                return;
            }
            var response = SessionHandler.AddNewSession(session);
            if (!response.Success)
            {
                StatusMessageHelper.Show("Error obtaining session");
                // On failure SessionId stays empty, so a later call will try again.
                return;
            }

            session.SessionId = response.SessionId;
            var existingSession = CurrentSessions.Instance.GetModelSession(session.ModelId);
            if (existingSession == null)
            {
                CurrentSessions.Instance.Add(session);
            }
            else
            {
                // When a session is already registered, only the new id is copied to it, and the
                // passed object stays out of the registry.
                existingSession.SessionId = session.SessionId;
            }
        }
    }
}
