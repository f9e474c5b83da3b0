/*
 * Keeps objects by numeric id behind weak references, so callers get IDictionary<long,T> lookup
 * while the garbage collector can still reclaim any object that nothing else holds. Every member
 * first checks Enabled: while it is false, writes are dropped and reads give false, null, zero or
 * an empty collection. Stored entries are kept in that state and become visible again when Enabled
 * is set back to true. Dead entries are pruned lazily: objectIsAlive drops them one at a time
 * during keyed lookups, and removeDeadReferences sweeps all of them before Keys, Values, Count,
 * CopyTo and enumeration.
 */
using System;
using System.Collections.Generic;

namespace Genea.ImExport
{
    public class Cache<T> : IDictionary<long,T>  where T : class, IImExportable<T>
    {
        #region Data
        bool enabled = true; //temporarily disable cache
        /// <summary>
        /// Maps each id to a weak reference whose target may be collected at any time, so an entry
        /// is only relied on after objectIsAlive or removeDeadReferences has checked it.
        /// </summary>
        Dictionary<long, WeakReference> objects = new Dictionary<long, WeakReference>();
        #endregion
        #region Management
        /// <summary>
        /// Does nothing while the cache is disabled, so entries added before disabling survive a
        /// Clear issued in that state.
        /// </summary>
        public void Clear()
        { if (enabled) { objects.Clear(); } }

        /// <summary>
        /// temporarily disable the cache
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        #endregion
        #region Get
        /// <summary>
        /// The order of the checks matters: objectIsAlive runs only once the key is known, and as a
        /// side effect it drops the entry if its object was collected.
        /// </summary>
        public bool ContainsKey(long Id)
        { return this.Enabled && objects.ContainsKey(Id) && objectIsAlive(Id); }

        /// <summary>
        /// Uses Dictionary.Add, so adding an id that is already present throws ArgumentException,
        /// whereas the indexer setter replaces the entry.
        /// </summary>
        public void Add(long Id, T Object)
        { if (this.Enabled) { objects.Add(Id, new WeakReference(Object)); } }

        /// <summary>
        /// An entry whose object has been collected is deleted by objectIsAlive but still reports
        /// false, as if it had not been there.
        /// </summary>
        public bool Remove(long Id)
        { return this.Enabled && objectIsAlive(Id) && objects.Remove(Id); }

        public bool TryGetValue(long Id, out T Object)
        {
            // The liveness check comes before the lookup, so a collected entry yields false and a
            // default out value.
            if (this.Enabled && objectIsAlive(Id))
            {
                WeakReference o;
                bool r = objects.TryGetValue(Id, out o);
                Object = o.Target as T;
                return r;
            }
            Object = default(T);
            return false;
        }

        /// <summary>
        /// Returns null rather than throwing for a missing or collected id, and a set while
        /// disabled is silently ignored.
        /// </summary>
        public T this[long Id]
        {
            get
            {
                if (this.Enabled && objectIsAlive(Id))
                {
                    return objects[Id].Target as T;
                }
                return null;
            }
            set
            {
                if (this.Enabled)
                {
                    objects[Id] = new WeakReference(value);
                }
            }
        }

        /// <summary>
        /// returns an empty collection if the cache is fully disabled
        /// </summary>
        public ICollection<long> Keys
        {
            get
            {
                if (this.Enabled)
                {
                    // Sweeps dead entries first so the returned keys belong to live objects at
                    // that moment; the dictionary's own key collection is returned, not a copy.
                    removeDeadReferences();
                    return objects.Keys;
                }
                return new long[0];
            }
        }

        /// <summary>
        /// returns an empty collection if the cache is fully disabled
        /// </summary>
        public ICollection<T> Values
        {
            get
            {
                if (this.Enabled)
                {
                    removeDeadReferences();
                    // Sized after the sweep so each slot corresponds to one surviving entry.
                    T[] Result = new T[objects.Values.Count];
                    int i = 0;
                    foreach (WeakReference Value in objects.Values)
                    {
                        Result[i++] = Value.Target as T;
                    }
                    return Result;
                }
                return new T[0];
            }
        }
        #endregion
        #region ICollection<KeyValuePair<long,Object>>

        public void Add(KeyValuePair<long, T> Object)
        {
            // Goes through the dictionary's explicit ICollection interface, which, like Add,
            // throws on a duplicate key.
            if (this.Enabled)
            {
                (this.objects as ICollection<KeyValuePair<long, WeakReference>>).Add(new KeyValuePair<long, WeakReference>(Object.Key, new WeakReference(Object.Value)));
            }
        }

        public bool Contains(KeyValuePair<long, T> Object)
        {
            if (this.Enabled && objectIsAlive(Object.Key))
            {
                // Compares the stored object with the given value through Equals, so an equal but
                // distinct instance also counts as contained.
                return objects[Object.Key].Target.Equals(Object.Value);
            }
            return false;
        }

        /// <summary>
        /// The caller must supply an array with room from Index onward for every live entry;
        /// nothing is written while disabled.
        /// </summary>
        public void CopyTo(KeyValuePair<long, T>[] Array, int Index)
        {
            if (this.Enabled)
            {
                removeDeadReferences();
                foreach (KeyValuePair<long, WeakReference> Pair in objects)
                {
                    Array[Index++] = new KeyValuePair<long, T>(Pair.Key, Pair.Value.Target as T);
                }
            }
        }

        public bool Remove(KeyValuePair<long, T> Object)
        {
            if (this.Enabled && objectIsAlive(Object.Key))
            {
                // Removes only when the id maps to an object equal to the given value; a matching
                // id holding a different object leaves the entry in place.
                if (objects.ContainsKey(Object.Key) && objects[Object.Key].Target.Equals(Object.Value))
                {
                    return this.objects.Remove(Object.Key);
                }
            }
            return false;
        }

        /// <summary>
        /// returns 0 if the cache is fully disabled
        /// </summary>
        public int Count
        {
            get
            {
                if (this.Enabled)
                {
                    removeDeadReferences();
                    return objects.Count;
                }
                return 0;
            }
        }

        public bool IsReadOnly
        {
            // Reports read-only exactly while the cache is disabled, matching the writes that are
            // dropped in that state.
            get { return !this.enabled; }
        }
        #endregion
        #region IEnumerable<KeyValuePair<long,Object>>

        public IEnumerator<KeyValuePair<long, T>> GetEnumerator()
        {
            if (this.Enabled)
            {
                removeDeadReferences();
                // Snapshots the live entries into an array, so the caller enumerates a copy that
                // later adds or removals cannot disturb.
                KeyValuePair<long, T>[] col = new KeyValuePair<long, T>[objects.Count];
                CopyTo(col, 0);
                return (col as IEnumerable<KeyValuePair<long, T>>).GetEnumerator();
            }
            KeyValuePair<long, T>[] emptyEnumerator = new KeyValuePair<long, T>[0];
            return (emptyEnumerator as IEnumerable<KeyValuePair<long, T>>).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            if (this.Enabled)
            {
                removeDeadReferences();
                System.Collections.ICollection col = objects;
                return col.GetEnumerator();
            }
            KeyValuePair<long, T>[] emptyEnumerator = new KeyValuePair<long, T>[0];
            return (emptyEnumerator as System.Collections.IEnumerable).GetEnumerator();
        }
        #endregion
        #region helper methods
        /// <summary>
        /// Checks whether the element with the given ID has already been collected from the WeakReference
        /// </summary>
        /// <param name="Id">The id of the element to check</param>
        /// <returns>True if the element still exists</returns>
        private bool objectIsAlive(long Id)
        {
            if (!objects.ContainsKey(Id))
            {
                return false;
            }
            // A dead entry is logged and deleted here, so plain lookups also shrink the
            // dictionary.
            if (!objects[Id].IsAlive)
            {
                System.Diagnostics.Trace.WriteLine(String.Format(LogMessages.CacheRemovedDeadObject, objects[Id], Id, typeof(T)), TraceCategories.Cache);
                objects.Remove(Id);
                return false;
            }
            return true;
        }
        private void removeDeadReferences()
        {
            // Dead ids are gathered first and removed afterwards, because removing from a
            // Dictionary while enumerating it throws InvalidOperationException.
            List<long> RemoveMe = new List<long>();
            foreach (KeyValuePair<long,WeakReference> Pair in objects)
            {
                if (!Pair.Value.IsAlive)
                {
                    System.Diagnostics.Trace.WriteLine(string.Format(LogMessages.CacheRemovedDeadObject,this.objects[Pair.Key],Pair.Key,typeof(T)),TraceCategories.Cache);
                    RemoveMe.Add(Pair.Key);
                }
            }
            foreach (long Id in RemoveMe)
            {
                objects.Remove(Id);
            }
        }
        #endregion
    }
}
