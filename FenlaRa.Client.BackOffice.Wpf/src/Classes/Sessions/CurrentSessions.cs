/*
 * Holds one process-wide list of open client sessions, each tying a session id and a model id to a
 * set of item ids. Callers use Instance, register sessions with Add, and then add or remove items;
 * a session left with no items is dropped. Model lookups can climb from a child model to its
 * ancestors through ModelRelationships, so a child model can use the session opened for its
 * parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Sessions
{
    public class CurrentSessions
    {
        private static readonly object InstanceLock = new object();
        public readonly List<CurrentSession> _currentSessions;

        private static CurrentSessions _instance;

        private CurrentSessions()
        {
            _currentSessions = new List<CurrentSession>();
        }

        public static CurrentSessions Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new CurrentSessions();
                    }
                    return _instance;
                }
            }
        }

        public void Add(CurrentSession session)
        {
            _currentSessions.Add(session);
        }
        public CurrentSession Get(Guid itemId)
        {
            return _currentSessions.FirstOrDefault(s => s.ItemIds.Contains(itemId));
        }
        public void AddSessionItem(Guid sessionId, Guid itemId)
        {
            var session = _currentSessions.FirstOrDefault(s => s.SessionId == sessionId);
            if (session == null)
                return;
            session.ItemIds.Add(itemId);
        }
        public void AddSessionItems(Guid sessionId, List<Guid> itemIds)
        {
            var session = _currentSessions.FirstOrDefault(s => s.SessionId == sessionId);
            if (session == null)
                return;

            // Ids already in the session are skipped, but the filter is turned into a list before
            // anything is added, so it does not see ids added during this same call.
            itemIds.Where(itm => !session.ItemIds.Contains(itm)).ToList().ForEach(session.ItemIds.Add);
        }
        public void RemoveSession(Guid sessionId)
        {
            _currentSessions.RemoveAll(s => s.SessionId == sessionId);
        }
        public void RemoveSessionItems(Guid sessionId, List<Guid> itemIds)
        {
            var session = _currentSessions.FirstOrDefault(s => s.SessionId == sessionId);
            if (session == null)
                return;

            session.ItemIds.RemoveAll(itemIds.Contains);
            // A session left with no items is removed entirely, so a later GetModelSession for its
            // model returns nothing.
            if (!session.ItemIds.Any())
                RemoveSession(session.SessionId);
        }
        public CurrentSession GetModelSession(Guid modelId, bool allowParentLookup = true)
        {
            Guid? currentModelId = modelId;
            CurrentSession currentSession = null;

            // Walks up the parent chain. For model C with parent B and grandparent A, where only A
            // has a session, the loop checks C, then B, then A, and returns A's session. It ends
            // with null once Get yields no parent.
            while (currentModelId.HasValue)
            {
                currentSession = _currentSessions.FirstOrDefault(s => s.ModelId == currentModelId.Value);

                if (currentSession != null || !allowParentLookup)
                    break;

                currentModelId = ModelRelationships.Instance.Get(currentModelId.Value);
            }
            return currentSession;
        }
        public void RemoveModelSession(Guid modelId)
        {
            var currentSession = GetModelSession(modelId);
            if (currentSession == null)
                return;
            // The lookup may have climbed to an ancestor's session; only a session owned by this
            // exact model is removed.
            if (currentSession.ModelId != modelId)
                return;
            _currentSessions.Remove(currentSession);
        }
    }
}
