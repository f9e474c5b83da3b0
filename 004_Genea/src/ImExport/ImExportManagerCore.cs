/*
 * Keeps a registry of ImExporterSets under int ids and, for four kinds of data (individuals,
 * individual events, multimedia objects and multimedia links), maps each record's pair of set id
 * and local id to one global id. Loading goes from a local id to a cache check, then to the
 * importer, then to a new or existing global id, and finally into the cache. While an object stays
 * cached, asking for the same record again returns the same instance. Saving runs the other way:
 * the object is cloned, its global ids become the target set's local ids, the exporter stores the
 * clone and returns a local id, and that local id is mapped back to a global one. The maps,
 * counters and caches are shared by all registered sets, and global ids start at 1, so 0 stands
 * for "no object" throughout.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Genea.ImExport{
    public abstract class ImExportManagerCore{
        /// <summary>
        /// Registered sets keyed by the ids handed out from nextImExporterId.
        /// </summary>
        private Dictionary<int, ImExporterSet> imExporter;
        /// <summary>
        /// Set ids only grow, so an id freed by UnregisterImExporterSet is never given to a later
        /// set.
        /// </summary>
        private int nextImExporterId = 1;
        /// <summary>
        /// Two-way map between global id and (set id, local id): the indexer takes a global id to
        /// get the reference, or a reference to get the global id back.
        /// </summary>
        private Genea.Tools.Collections.DoubleDictionary<long, DataSourceReference> loadedIndividuals =
            new Tools.Collections.DoubleDictionary<long, DataSourceReference>();
        /// <summary>
        /// Next global individual id. Like the other three counters it starts at 1 and only grows,
        /// so removed ids are not reused and 0 never becomes a valid global id.
        /// </summary>
        private int nextGlobalIndividualId = 1;

        private Genea.Tools.Collections.DoubleDictionary<long, DataSourceReference> loadedIndividualEvents =
            new Tools.Collections.DoubleDictionary<long, DataSourceReference>();
        private int nextGlobalIndividualEventId = 1;

        private Genea.Tools.Collections.DoubleDictionary<long, DataSourceReference> loadedMultimediaObjects =
            new Tools.Collections.DoubleDictionary<long, DataSourceReference>();
        private int nextGlobalMultimediaObjectId = 1;

        private Genea.Tools.Collections.DoubleDictionary<long, DataSourceReference> loadedMultimediaLinks =
            new Tools.Collections.DoubleDictionary<long, DataSourceReference>();
        private int nextGlobalMultimediaLinkId = 1;

        /// <summary>
        /// Caches keyed by global id. Every key here should also exist in the matching loaded* map,
        /// because CanUnregisterImExporterSet resolves each key through it.
        /// </summary>
        private Cache<Individual> individualCache = new Cache<Individual>();
        private Cache<IndividualEvent> individualEventCache = new Cache<IndividualEvent>();
        private Cache<MultimediaObject> multimediaObjectCache = new Cache<MultimediaObject>();
        private Cache<MultimediaLink> multimediaLinkCache = new Cache<MultimediaLink>();

        protected ImExportManagerCore() {
            imExporter = new Dictionary<int, ImExporterSet>();
        }

        /// <summary>
        /// Asks the set's importer directly, so the count covers the whole source and not just the
        /// objects mapped or cached here.
        /// </summary>
        protected long getIndividualCount(int ImExporterId) {
            return getImExporterSet(ImExporterId).Individuals.Importer.GetObjectCount();
        }
        protected long getIndividualEventCount(int ImExporterId) {
            return getImExporterSet(ImExporterId).IndividualEvents.Importer.GetObjectCount();
        }
        protected long getMultimediaLinkCount(int ImExporterId) {
            return getImExporterSet(ImExporterId).MultimediaLinks.Importer.GetObjectCount();
        }
        protected long getMultimediaObjectCount(int ImExpoterId) {
            return getImExporterSet(ImExpoterId).MultimediaObjects.Importer.GetObjectCount();
        }

        /// <summary>
        /// Nothing checks for duplicates: registering the same set twice gives it two independent
        /// ids, each with its own global-id mappings.
        /// </summary>
        public int RegisterImExporterSet(ImExporterSet ImExporterSet) {
            int id = nextImExporterId++;
            imExporter.Add(id, ImExporterSet);
            return id;
        }

        /// <summary>
        /// For an id that was never registered, CanUnregisterImExporterSet finds nothing and
        /// Dictionary.Remove just returns false, so the call does nothing.
        /// </summary>
        public void UnregisterImExporterSet(int Id) {
            if ( !CanUnregisterImExporterSet(Id)) {
                throw new InvalidOperationException(string.Format("the ImExporterSet with the Id {0} can't be unregistered, because there are still objects loaded from it", Id));
            }

            imExporter.Remove(Id);
        }

        /// <summary>
        /// Only cached objects count as loaded. Ids that are merely mapped, for example link
        /// targets registered by loadMultimediaLink, don't block unregistering. Each cache key is
        /// expected to have a mapping, or the lookup throws. The cache holds its objects weakly:
        /// a collection first drops those nobody uses any more.
        /// </summary>
        public bool CanUnregisterImExporterSet(int Id) {
            GC.Collect();
            // Returns false at the first cached object from this set. Only when all four caches
            // hold none from it is the set free.
            foreach ( long key in individualCache.Keys) {
                DataSourceReference dsr = loadedIndividuals[key];
                if (dsr.ImExporterId == Id) {
                    return false;
                }
            }
            foreach (long key in individualEventCache.Keys) {
                DataSourceReference dsr = loadedIndividualEvents[key];
                if (dsr.ImExporterId == Id) {
                    return false;
                }
            }
            foreach (long key in multimediaObjectCache.Keys) {
                DataSourceReference dsr = loadedMultimediaObjects[key];
                if (dsr.ImExporterId == Id) {
                    return false;
                }
            }
            foreach (long key in multimediaLinkCache.Keys) {
                DataSourceReference dsr = loadedMultimediaLinks[key];
                if (dsr.ImExporterId == Id) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Every id-based method goes through here, so an unknown set id ends in the
        /// KeyNotFoundException thrown by Dictionary's indexer.
        /// </summary>
        private ImExporterSet getImExporterSet(int Id) {
            return imExporter[Id];
        }

        /// <summary>
        /// Only the flag is read here. None of the load methods in this class check it, so callers
        /// must test it before loading.
        /// </summary>
        protected bool importerIsEnabled(int Id) {
            return getImExporterSet(Id).ImportersEnabled;
        }


        /// <summary>
        /// Dispatches to the per-store lookup. Each one needs GlobalId to be mapped in the matching
        /// loaded* map.
        /// </summary>
        protected int getImExporterIdByGlobalId(DataStores Store, long GlobalId) {
            switch (Store) {
                case DataStores.Individuals:
                    return getImExporterIdByIndividualId(GlobalId);
                case DataStores.IndividualEvents:
                    return getImExporterIdByIndividualEventId(GlobalId);
                case DataStores.MultimediaObjects:
                    return getImExporterIdByMultimediaObjectId(GlobalId);
                case DataStores.MultimediaLinks:
                    return getImExporterIdByMultimediaLinkId(GlobalId);
                default:
                    throw new InternalException("switch must be extended");
            }
        }

        protected int getImExporterIdByIndividualId(long GlobalId) {
            return loadedIndividuals[GlobalId].ImExporterId;
        }

        protected int getImExporterIdByIndividualEventId(long GlobalId) {
            return loadedIndividualEvents[GlobalId].ImExporterId;
        }

        protected int getImExporterIdByMultimediaObjectId(long GlobalId) {
            return loadedMultimediaObjects[GlobalId].ImExporterId;
        }

        protected int getImExporterIdByMultimediaLinkId(long GlobalId) {
            return loadedMultimediaLinks[GlobalId].ImExporterId;
        }

        protected IEnumerable<int> getAllIndices() {
            return imExporter.Keys;
        }

        /// <summary>
        /// A lazy iterator: names are read when the sequence is enumerated, so registering or
        /// unregistering a set during enumeration changes the underlying Dictionary mid-loop.
        /// </summary>
        public IEnumerable<KeyValuePair<int, string>> RegisteredImExporterSets {
            get {
                foreach (KeyValuePair<int, ImExporterSet> p in imExporter) {
                    yield return new KeyValuePair<int, string>(p.Key, p.Value.Name);
                }
            }
        }

        #region individuals

        /// <summary>
        /// Returns 0 when the global id belongs to another set. For example, global 5 mapped to
        /// (set 2, local 17) yields 17 for set 2 and 0 for set 3. Save methods use that 0 to create
        /// a new record in the other set.
        /// </summary>
        protected long getLocalIndividualId(long GlobalId, int ImExporterId) {
            DataSourceReference dsr = loadedIndividuals[GlobalId];
            return dsr.ImExporterId == ImExporterId ? dsr.LocalId : 0;
        }

        /// <summary>
        /// Inserts or overwrites, so whatever object was cached under globalId before is replaced.
        /// </summary>
        protected void updateIndividualCache(Individual Individual, long globalId) {
            if (individualCache.ContainsKey(globalId)) {
                individualCache[globalId] = Individual;
            } else {
                individualCache.Add(globalId, Individual);
            }
        }

        /// <summary>
        /// The importer picks the matching local ids. Each one is then loaded lazily through
        /// loadIndividual, which reuses cached instances.
        /// </summary>
        protected IEnumerable<Individual> loadSimilarIndividuals(Individual Indi, int ImExporterId) {
            return loadIndividuals(getImExporterSet(ImExporterId).Individuals.Importer.LoadSimilarObjectIds(Indi), ImExporterId);
        }

        /// <summary>
        /// Lazy: each local id gets a global id only when the enumeration reaches it, and no
        /// individual is loaded or cached.
        /// </summary>
        protected IEnumerable<long> getAllIndividualIds(int id) {
            ImExporterSet set = getImExporterSet(id);
            foreach (long iid in set.Individuals.Importer.LoadAllObjectIds()) {
                yield return addIndividual(id, iid);
            }
        }

        protected IEnumerable<Individual> loadAllIndividuals(int ImExporterId) {
            ImExporterSet set = getImExporterSet(ImExporterId);
            return loadIndividuals(set.Individuals.Importer.LoadAllObjectIds(), ImExporterId);
        }

        /// <summary>
        /// Deferred: nothing is loaded until enumerated, and each element comes from
        /// loadIndividual, so it may be null for a record that no longer exists.
        /// </summary>
        protected IEnumerable<Individual> loadIndividuals(IEnumerable<long> LocalIds, int ImExporterId) {
            foreach (long LocalId in LocalIds) {
                yield return loadIndividual(LocalId, ImExporterId);
            }
        }

        protected Individual loadIndividual(long LocalId, int ImExporterId) {
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            Individual indies;
            // Reuse needs both a mapping and a cache entry. A mapped id without a cache entry,
            // such as a link target registered by loadMultimediaLink, is loaded fresh and then
            // cached under the id it already has.
            if (loadedIndividuals.ContainsValue(dsr) && individualCache.ContainsKey(loadedIndividuals[dsr])) {
                indies = individualCache[loadedIndividuals[dsr]];
                if (indies != null) {
                    // a cached object saved by a migrator may still have autoloading off
                    indies.AutoloadEvents = true;
                    return indies;
                }
            }
            indies = getImExporterSet(ImExporterId).Individuals.Importer.LoadObject(LocalId);
            // A missing record (e.g. a deleted person still named by an event) is passed on as
            // null; LoadIndividual answers it with an empty individual.
            if (indies == null) {
                return null;
            }
            // The mapping is made only after a successful load. If the id is already mapped,
            // addIndividual returns the existing global id instead of a new one.
            indies.Id = addIndividual(ImExporterId, LocalId);
            updateIndividualCache(indies, indies.Id);
            indies.AutoloadEvents = true;

            return indies;
        }

        /// <summary>
        /// Idempotent per (set, local id). Calling (2, 17) twice returns the same global id, and
        /// only the first call advances the counter. Local ids of 0 or below are rejected, because
        /// 0 means "none" and negative ids serve as temporary markers during event id rewriting.
        /// </summary>
        protected long addIndividual(int ImExporterId, long LocalId) {
            if (LocalId <= 0) {
                throw new ArgumentException("LocalId mustn't be 0 or negative", "LocalId");
            }
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            if (loadedIndividuals.ContainsValue(dsr)) {
                return loadedIndividuals[dsr];
            }

            long GlobalId;
            GlobalId = nextGlobalIndividualId++;
            loadedIndividuals.Add(GlobalId, dsr);
            return GlobalId;
        }

        /// <summary>
        /// Global id 0 means "no individual" and is ignored. Otherwise the record is deleted
        /// through the owning set's exporter before the mapping is dropped, because the mapping is
        /// what tells which set and local id to delete.
        /// </summary>
        protected void removeIndividual(long GlobalId) {
            if (GlobalId == 0) {
                return;
            }

            DataSourceReference dsr = loadedIndividuals[GlobalId];

            getImExporterSet(dsr.ImExporterId).Individuals.Exporter.DeleteObject(dsr.LocalId);
            // The cache entry goes too: CanUnregisterImExporterSet looks up every cached id.
            individualCache.Remove(GlobalId);
            loadedIndividuals.Remove(GlobalId);
        }

        protected void removeAllIndividuals(int ImExporterId) {
            // Global ids are collected first so that the loop over loadedIndividuals ends before
            // removeIndividual starts taking entries out of it.
            List<long> GlobalIds = new List<long>();

            foreach (KeyValuePair<long, DataSourceReference> kvp in loadedIndividuals) {
                if (kvp.Value.ImExporterId == ImExporterId) {
                    GlobalIds.Add(kvp.Key);
                }
            }

            // The exporter clears the whole source, including records never loaded here. The loop
            // below then drops the mappings and cache entries of those that were.
            getImExporterSet(ImExporterId).Individuals.Exporter.DeleteAllObjects();

            foreach (long GlobalId in GlobalIds) {
                removeIndividual(GlobalId);
                individualCache.Remove(GlobalId);
            }
        }

        #endregion individuals

        #region individualevents

        /// <summary>
        /// Same rule as getLocalIndividualId: 0 if the event belongs to a different set.
        /// </summary>
        protected long getLocalIndividualEventId(long GlobalId, int ImExporterId) {
            DataSourceReference dsr = loadedIndividualEvents[GlobalId];
            return dsr.ImExporterId == ImExporterId ? dsr.LocalId : 0;
        }

        protected void updateIndividualEventCache(IndividualEvent IEvent, long globalId) {
            if (individualEventCache.ContainsKey(globalId)) {
                individualEventCache[globalId] = IEvent;
            } else {
                individualEventCache.Add(globalId, IEvent);
            }
        }

        protected IEnumerable<IndividualEvent> loadAllIndividualEvents(int ImExporterId) {
            ImExporterSet set = getImExporterSet(ImExporterId);
            return loadIndividualEvents(set.IndividualEvents.Importer.LoadAllObjectIds(), ImExporterId);
        }

        /// <summary>
        /// Deferred like loadIndividuals: each event is loaded, mapped and cached only when the
        /// enumeration reaches it.
        /// </summary>
        protected IEnumerable<IndividualEvent> loadIndividualEvents(IEnumerable<long> LocalIds, int ImExporterId) {
            foreach (long LocalId in LocalIds) {
                yield return loadIndividualEvent(LocalId, ImExporterId);
            }
        }

        protected IEnumerable<IndividualEvent> loadSimilarIndividualEvents(IndividualEvent Object, int ImExporterId) {
            ImExporterSet set = getImExporterSet(ImExporterId);
            return loadIndividualEvents(set.IndividualEvents.Importer.LoadSimilarObjectIds(Object), ImExporterId);
        }

        protected IndividualEvent loadIndividualEvent(long LocalId, int ImExporterId) {
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            IndividualEvent indiEvent;
            // As with individuals, a cache entry that yields null falls through to a fresh load
            // from the importer.
            if (loadedIndividualEvents.ContainsValue(dsr) && individualEventCache.ContainsKey(loadedIndividualEvents[dsr])) {
                indiEvent = individualEventCache[loadedIndividualEvents[dsr]];
                if (indiEvent != null) {
                    return indiEvent;
                }
            }
            indiEvent = getImExporterSet(ImExporterId).IndividualEvents.Importer.LoadObject(LocalId);
            indiEvent.Id = addIndividualEvent(ImExporterId, LocalId);
            // Participant local ids become negated global ids first and are flipped positive in a
            // second pass. Otherwise a global id just written could equal a local id not yet
            // converted and be rewritten again. Example: locals [1, 2] with 1→2 and 2→5 go to [-2,
            // -5], then to [2, 5]. A single pass would turn [1, 2] into [2, 2] and then [5, 5].
            foreach (long pId in indiEvent.ParticipantIds) {
                // 0 marks an empty participant slot and stays 0. addIndividual would reject it.
                if (pId != 0) {
                    // Participants get global ids registered here, but they are not loaded or
                    // cached.
                    indiEvent.ReplaceIndividualId(pId, -addIndividual(ImExporterId, pId));
                }
            }
            // Only the markers set above are negative, so this pass restores exactly those.
            foreach (long pId in indiEvent.ParticipantIds) {
                if (pId < 0) {
                    indiEvent.ReplaceIndividualId(pId, -pId);
                }
            }
            updateIndividualEventCache(indiEvent, indiEvent.Id);


            return indiEvent;
        }

        protected long addIndividualEvent(int ImExporterId, long LocalId) {
            if (LocalId <= 0) {
                throw new ArgumentException("LocalId mustn't be 0 or negative", "LocalId");
            }
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            if (loadedIndividualEvents.ContainsValue(dsr)) {
                return loadedIndividualEvents[dsr];
            }

            long GlobalId;
            GlobalId = nextGlobalIndividualEventId++;
            loadedIndividualEvents.Add(GlobalId, dsr);
            return GlobalId;
        }

        /// <summary>
        /// Same order as removeIndividual: delete in the owning set, then drop the cache entry and
        /// the mapping.
        /// </summary>
        protected void removeIndividualEvent(long GlobalId) {
            if (GlobalId == 0) {
                return;
            }

            DataSourceReference dsr = loadedIndividualEvents[GlobalId];

            getImExporterSet(dsr.ImExporterId).IndividualEvents.Exporter.DeleteObject(dsr.LocalId);
            individualEventCache.Remove(GlobalId);
            loadedIndividualEvents.Remove(GlobalId);
        }

        /// <summary>
        /// Ids are listed before removal for the same reason as in removeAllIndividuals.
        /// </summary>
        protected void removeAllIndividualEvents(int ImExporterId) {
            List<long> GlobalIds = new List<long>();

            foreach (KeyValuePair<long, DataSourceReference> kvp in loadedIndividualEvents) {
                if (kvp.Value.ImExporterId == ImExporterId) {
                    GlobalIds.Add(kvp.Key);
                }
            }

            getImExporterSet(ImExporterId).IndividualEvents.Exporter.DeleteAllObjects();

            foreach (long GlobalId in GlobalIds) {
                removeIndividualEvent(GlobalId);
                individualEventCache.Remove(GlobalId);
            }
        }

        #endregion individualevents

        #region multimediaobjects
        /// <summary>
        /// Returns the local id only for the given set, otherwise 0. saveMultimediaObject relies on
        /// that 0.
        /// </summary>
        protected long getLocalMultimediaObjectId(long GlobalId, int ImExporterId) {
            DataSourceReference dsr = loadedMultimediaObjects[GlobalId];
            return dsr.ImExporterId == ImExporterId ? dsr.LocalId : 0;
        }

        /// <summary>
        /// Used by saveMultimediaLink. A link from another set yields 0, so it is saved as a new
        /// link.
        /// </summary>
        protected long getLocalMultimediaLinkId(long GlobalId, int ImExporterId) {
            DataSourceReference dsr = loadedMultimediaLinks[GlobalId];
            return dsr.ImExporterId == ImExporterId ? dsr.LocalId : 0;
        }

        protected void updateMultimediaObjectCache(MultimediaObject MO, long globalId) {
            if (multimediaObjectCache.ContainsKey(globalId)) {
                multimediaObjectCache[globalId] = MO;
            } else {
                multimediaObjectCache.Add(globalId, MO);
            }
        }

        protected IEnumerable<MultimediaObject> loadSimilarMultimediaObjects(MultimediaObject MO, int ImExporterId) {
            return loadMultimediaObjects(getImExporterSet(ImExporterId).MultimediaObjects.Importer.LoadSimilarObjectIds(MO), ImExporterId);
        }

        protected IEnumerable<MultimediaObject> loadAllMultimediaObjects(int ImExporterId) {
            ImExporterSet set = getImExporterSet(ImExporterId);
            return loadMultimediaObjects(set.MultimediaObjects.Importer.LoadAllObjectIds(), ImExporterId);
        }

        protected IEnumerable<MultimediaObject> loadMultimediaObjects(IEnumerable<long> LocalIds, int ImExporterId) {
            foreach (long LocalId in LocalIds) {
                yield return loadMultimediaObject(LocalId, ImExporterId);
            }
        }

        protected MultimediaObject loadMultimediaObject(long LocalId, int ImExporterId) {
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            MultimediaObject mObj;
            // A cached non-null instance is returned as is. Otherwise the object is read from the
            // importer and mapped.
            if (loadedMultimediaObjects.ContainsValue(dsr) && multimediaObjectCache.ContainsKey(loadedMultimediaObjects[dsr])) {
                mObj = multimediaObjectCache[loadedMultimediaObjects[dsr]];
                if (mObj != null) {
                    return mObj;
                }
            }
            mObj = getImExporterSet(ImExporterId).MultimediaObjects.Importer.LoadObject(LocalId);
            mObj.Id = addMultimediaObject(ImExporterId, LocalId);
            updateMultimediaObjectCache(mObj, mObj.Id);


            return mObj;
        }

        /// <summary>
        /// Same rules as addIndividual: one global id per (set, local id), and local ids must be
        /// positive.
        /// </summary>
        protected long addMultimediaObject(int ImExporterId, long LocalId) {
            if (LocalId <= 0) {
                throw new ArgumentException("LocalId mustn't be 0 or negative", "LocalId");
            }
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            if (loadedMultimediaObjects.ContainsValue(dsr)) {
                return loadedMultimediaObjects[dsr];
            }

            long GlobalId;
            GlobalId = nextGlobalMultimediaObjectId++;
            loadedMultimediaObjects.Add(GlobalId, dsr);
            return GlobalId;
        }

        /// <summary>
        /// 0 means no object. A nonzero id must be mapped, because its set and local id are looked
        /// up before the delete.
        /// </summary>
        protected void removeMultimediaObject(long GlobalId) {
            if (GlobalId == 0) {
                return;
            }

            DataSourceReference dsr = loadedMultimediaObjects[GlobalId];

            getImExporterSet(dsr.ImExporterId).MultimediaObjects.Exporter.DeleteObject(dsr.LocalId);
            multimediaObjectCache.Remove(GlobalId);
            loadedMultimediaObjects.Remove(GlobalId);
        }

        /// <summary>
        /// Collects the set's global ids before any mapping is removed, then clears the whole
        /// source through the exporter.
        /// </summary>
        protected void removeAllMultimediaObjects(int ImExporterId) {
            List<long> GlobalIds = new List<long>();

            foreach (KeyValuePair<long, DataSourceReference> kvp in loadedMultimediaObjects) {
                if (kvp.Value.ImExporterId == ImExporterId) {
                    GlobalIds.Add(kvp.Key);
                }
            }
            getImExporterSet(ImExporterId).MultimediaObjects.Exporter.DeleteAllObjects();

            foreach (long GlobalId in GlobalIds) {
                removeMultimediaObject(GlobalId);
                multimediaObjectCache.Remove(GlobalId);
            }
        }
        #endregion multimediaobjects

        #region multimedialinks

        protected void updateMultimediaLinkCache(MultimediaLink ML, long globalId) {
            if (multimediaLinkCache.ContainsKey(globalId)) {
                multimediaLinkCache[globalId] = ML;
            } else {
                multimediaLinkCache.Add(globalId, ML);
            }
        }

        protected IEnumerable<MultimediaLink> loadSimilarMultimediaLinks(MultimediaLink ML, int ImExporterId) {
            return loadMultimediaLinks(getImExporterSet(ImExporterId).MultimediaLinks.Importer.LoadSimilarObjectIds(ML), ImExporterId);
        }

        protected IEnumerable<MultimediaLink> loadAllMultimediaLinks(int ImexporterId) {
            return loadMultimediaLinks(getImExporterSet(ImexporterId).MultimediaLinks.Importer.LoadAllObjectIds(), ImexporterId);
        }

        protected IEnumerable<MultimediaLink> loadMultimediaLinks(IEnumerable<long> LocalIds, int ImExporterId) {
            foreach (long LocalId in LocalIds) {
                yield return loadMultimediaLink(LocalId, ImExporterId);
            }
        }

        /// <summary>
        /// Loads a link and turns the local ids it refers to into global ids of the same set, so
        /// callers only ever see global ids.
        /// </summary>
        protected MultimediaLink loadMultimediaLink(long LocalId, int ImExporterId) {
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            MultimediaLink mlink;
            // se I already know this MultimediaLink load it form cache
            if (loadedMultimediaLinks.ContainsValue(dsr) && multimediaLinkCache.ContainsKey(loadedMultimediaLinks[dsr])) {
                mlink = multimediaLinkCache[loadedMultimediaLinks[dsr]];
                if (mlink != null) {
                    return mlink;
                }
            }
            mlink = getImExporterSet(ImExporterId).MultimediaLinks.Importer.LoadObject(LocalId);
            mlink.Id = addMultimediaLink(ImExporterId, LocalId);
            // If there are already dependent global objects load them instead of making new ones
            switch (mlink.LinkTo) {
                // Only the target's id is mapped; the target object is not loaded. A stored
                // individual id of 0 or below makes addIndividual throw.
                case MultimediaLinkType.Individual:
                    mlink.IndividualId = addIndividual(ImExporterId, mlink.IndividualId);
                    break;

                case MultimediaLinkType.IndividualEvent:
                    // Same for an event target: mapped, not loaded, and it must be positive.
                    mlink.IndividualEventId = addIndividualEvent(ImExporterId, mlink.IndividualEventId);
                    break;
            }
            // A link with no multimedia object keeps 0, which addMultimediaObject would reject.
            if (mlink.MultimediaId != 0) {
                mlink.MultimediaId = addMultimediaObject(ImExporterId, mlink.MultimediaId);
            }

            // The link is cached only after all its ids are global, so a later cache hit returns
            // it already converted.
            updateMultimediaLinkCache(mlink, mlink.Id);

            return mlink;
        }

        protected long addMultimediaLink(int ImExporterId, long LocalId) {
            if (LocalId <= 0) {
                throw new ArgumentException("LocalId mustn't be 0 or negative", "LocalId");
            }
            DataSourceReference dsr = new DataSourceReference(ImExporterId, LocalId);
            if (loadedMultimediaLinks.ContainsValue(dsr)) {
                return loadedMultimediaLinks[dsr];
            }

            long GlobalId;
            GlobalId = nextGlobalMultimediaLinkId++;
            loadedMultimediaLinks.Add(GlobalId, dsr);
            return GlobalId;
        }

        /// <summary>
        /// Mirrors the other remove methods: the owning set deletes the record before the mapping
        /// goes.
        /// </summary>
        protected void removeMultimediaLink(long GlobalId) {
            if (GlobalId == 0) {
                return;
            }

            DataSourceReference dsr = loadedMultimediaLinks[GlobalId];

            getImExporterSet(dsr.ImExporterId).MultimediaLinks.Exporter.DeleteObject(dsr.LocalId);
            multimediaLinkCache.Remove(GlobalId);
            loadedMultimediaLinks.Remove(GlobalId);
        }

        /// <summary>
        /// The same collect-then-remove order as the other removeAll methods.
        /// </summary>
        protected void removeAllMultimediaLinks(int ImExporterId) {
            List<long> GlobalIds = new List<long>();

            foreach (KeyValuePair<long, DataSourceReference> kvp in loadedMultimediaLinks) {
                if (kvp.Value.ImExporterId == ImExporterId) {
                    GlobalIds.Add(kvp.Key);
                }
            }

            getImExporterSet(ImExporterId).MultimediaLinks.Exporter.DeleteAllObjects();

            foreach (long GlobalId in GlobalIds) {
                removeMultimediaLink(GlobalId);
                multimediaLinkCache.Remove(GlobalId);
            }
        }
        #endregion multimedialinks

        /// <summary>
        /// Works on a clone so the caller's event keeps its global ids while the exporter gets
        /// local ones.
        /// </summary>
        protected long saveIndividualEvent(int ImExporterId, IndividualEvent IEvent) {
            IndividualEvent tmpEvent = IEvent.Clone() as IndividualEvent;
            // Id 0 is passed on to the exporter as 0. A global id from another set also becomes 0
            // through getLocalIndividualEventId.
            if (IEvent.Id == 0) {
                tmpEvent.Id = 0;
            } else {
                tmpEvent.Id = getLocalIndividualEventId(IEvent.Id, ImExporterId);
            }
            // Participants are negated local ids after this loop. Any participant from another set
            // maps to 0, so its slot ends up 0.
            foreach (long participantini in tmpEvent.ParticipantIds) {
                if (participantini != 0) {
                    tmpEvent.ReplaceIndividualId(participantini, -getLocalIndividualId(participantini, ImExporterId));
                }
            }
            // Flips every id. The negated locals become positive, and 0 stays 0.
            foreach (long LocalIndividualId in tmpEvent.ParticipantIds) {
                tmpEvent.ReplaceIndividualId(LocalIndividualId, -LocalIndividualId);
            }
            // The exporter's return value is the record's local id. Mapping it gives the existing
            // global id when the record was already known, or a new one.
            tmpEvent.Id = getImExporterSet(ImExporterId).IndividualEvents.Exporter.SaveObject(tmpEvent);
            long gId = addIndividualEvent(ImExporterId, tmpEvent.Id);

            // The cache stores the caller's event, which holds global ids, under the global id.
            updateIndividualEventCache(IEvent, gId);

            return gId;
        }
        /// <summary>
        /// Individuals carry no ids of other objects, so only the individual's own id is translated
        /// before saving.
        /// </summary>
        protected long saveIndividual(int ImExporterId, Individual Individual) {
            Individual tmpIndi = Individual.Clone() as Individual;
            if (Individual.Id == 0) {
                tmpIndi.Id = 0;
            } else {
                // A global id from another set becomes 0 here, which sends a new record to this
                // set's exporter.
                tmpIndi.Id = getLocalIndividualId(Individual.Id, ImExporterId);
            }
            tmpIndi.Id = getImExporterSet(ImExporterId).Individuals.Exporter.SaveObject(tmpIndi);
            long gId = addIndividual(ImExporterId, tmpIndi.Id);
            // The caller's object is cached under the returned id, but its own Id is not changed.
            // Callers must use the returned value.
            updateIndividualCache(Individual, gId);

            return gId;
        }

        /// <summary>
        /// Every id the link carries is translated into the target set's local ids on the clone
        /// before saving.
        /// </summary>
        protected long saveMultimediaLink(int ImExporterId, MultimediaLink ML) {
            MultimediaLink tmpML = ML.Clone() as MultimediaLink;
            if (ML.Id == 0) {
                tmpML.Id = 0;
            } else {
                tmpML.Id = getLocalMultimediaLinkId(ML.Id, ImExporterId);
            }
            // Only the id field that matches LinkTo is translated. Other link types keep the
            // clone's values.
            switch (tmpML.LinkTo) {
                case MultimediaLinkType.Individual:
                    tmpML.IndividualId = getLocalIndividualId(ML.IndividualId, ImExporterId);
                    break;

                case MultimediaLinkType.IndividualEvent:
                    tmpML.IndividualEventId = getLocalIndividualEventId(ML.IndividualEventId, ImExporterId);
                    break;
            }
            // A link without a multimedia object (id 0) keeps 0, as when loading.
            tmpML.MultimediaId = ML.MultimediaId == 0 ? 0 : getLocalMultimediaObjectId(ML.MultimediaId, ImExporterId);
            // The saved link's local id is mapped to a global id, and the caller's link, which
            // still holds global ids, is cached under it.
            tmpML.Id = getImExporterSet(ImExporterId).MultimediaLinks.Exporter.SaveObject(tmpML);
            long gId = addMultimediaLink(ImExporterId, tmpML.Id);
            updateMultimediaLinkCache(ML, gId);

            return gId;
        }

        /// <summary>
        /// Same pattern as saveIndividual: translate the id on a clone, save, map the returned
        /// local id, and cache the caller's object.
        /// </summary>
        protected long saveMultimediaObject(int ImExporterId, MultimediaObject MO) {
            MultimediaObject tmpMO = MO.Clone() as MultimediaObject;
            if (MO.Id == 0) {
                tmpMO.Id = 0;
            } else {
                tmpMO.Id = getLocalMultimediaObjectId(MO.Id, ImExporterId);
            }
            tmpMO.Id = getImExporterSet(ImExporterId).MultimediaObjects.Exporter.SaveObject(tmpMO);
            long gId = addMultimediaObject(ImExporterId, tmpMO.Id);
            updateMultimediaObjectCache(MO, gId);

            return gId;
        }

        /// <summary>
        /// Only sets the flag on the set. importerIsEnabled reads it back.
        /// </summary>
        public void EnableImporters(bool Enabled, int ImExporterId) {
            getImExporterSet(ImExporterId).ImportersEnabled = Enabled;
        }

        /// <summary>
        /// Only sets the flag. No method in this class reads ExportersEnabled.
        /// </summary>
        public void EnableExporters(bool Enabled, int ImExporterId) {
            getImExporterSet(ImExporterId).ExportersEnabled = Enabled;
        }

        /// <summary>
        /// These counts come straight from the importer and do not load, map or cache anything.
        /// </summary>
        protected long getSimilarIndividualEventCount(IndividualEvent IEvent, int ImExporterId) {
            return getImExporterSet(ImExporterId).IndividualEvents.Importer.GetSimilarObjectCount(IEvent);
        }
        protected long getSimilarIndividualCount(Individual Indi, int ImExporterId) {
            return getImExporterSet(ImExporterId).Individuals.Importer.GetSimilarObjectCount(Indi);
        }
        protected long getSimilarMultimediaObjectCount(MultimediaObject MO, int ImExporterId) {
            return getImExporterSet(ImExporterId).MultimediaObjects.Importer.GetSimilarObjectCount(MO);
        }
        protected long getSimilarMultimediaLinkCount(MultimediaLink ML, int ImExporterId) {
            return getImExporterSet(ImExporterId).MultimediaLinks.Importer.GetSimilarObjectCount(ML);
        }
    }
}
