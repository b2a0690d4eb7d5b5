/*
 * Maps each child model id to its parent model id in a single process-wide instance, so session
 * lookups can climb from a child to the model whose session it shares.
 */
using System;
using System.Collections.Generic;

namespace FenlaRa.Client.BackOffice.Wpf.Classes.Sessions
{
    public class ModelRelationships
    {
        private static readonly object InstanceLock = new object();
        private readonly Dictionary<Guid, Guid> _relationshipDictionary;

        private static ModelRelationships _instance;

        private ModelRelationships()
        {
            _relationshipDictionary = new Dictionary<Guid, Guid>();
        }

        public static ModelRelationships Instance
        {
            get
            {
                lock (InstanceLock)
                {
                    if (_instance == null)
                    {
                        _instance = new ModelRelationships();
                    }
                    return _instance;
                }
            }
        }
        public void Add(Guid childId, Guid parentId)
        {
            // The first parent registered for a child wins; later Add calls for the same child are
            // ignored.
            if (_relationshipDictionary.ContainsKey(childId))
                return;

            _relationshipDictionary.Add(childId, parentId);
        }
        public void Remove(Guid childId)
        {
            if (_relationshipDictionary.ContainsKey(childId))
                _relationshipDictionary.Remove(childId);
        }
        public Guid? Get(Guid modelId)
        {
            // Null means the model has no registered parent, which ends the parent walk in
            // CurrentSessions.GetModelSession.
            return _relationshipDictionary.ContainsKey(modelId) ? _relationshipDictionary[modelId] : null;
        }
    }
}
