/*
 * Wraps an inner dictionary whose values are WeakReference objects, so stored values can still be
 * garbage-collected, after which their entries disappear. Dead entries are pruned lazily:
 * single-key operations remove the one dead entry they hit through objectIsAlive, while Keys,
 * Values, Count, CopyTo, enumeration and the pair operations first sweep all dead entries with
 * removeDeadReferences. Values are unwrapped to their current Target whenever they are read.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Genea.Tools.Collections {
	/// <summary>
	/// A dictionary that references all entries weakly.
	/// </summary>
	/// <typeparam name="K">The type of the keys.</typeparam>
	/// <typeparam name="T">The type of the values.</typeparam>
	public class WeakReferenceDictionary<K, T> : IDictionary<K, T> where T: class {
		/// <summary>
		/// May be supplied by the caller, in which case caller and wrapper share the same entries.
		/// </summary>
		readonly IDictionary<K, WeakReference> containedDictionary;
		
		public WeakReferenceDictionary() : this(new Dictionary<K, WeakReference>()) {}
		
		public WeakReferenceDictionary(IDictionary<K, WeakReference> Dictionary) {
			this.containedDictionary = Dictionary;
		}
		
		public void Add(K key, T value) {
			containedDictionary.Add(key, new WeakReference(value));
		}
		
		public bool ContainsKey(K key) {
			// A key whose value has been collected reports false and is removed as a side effect.
			return objectIsAlive(key);
		}
		
		public ICollection<K> Keys {
			get { removeDeadReferences();
					return containedDictionary.Keys; }
		}
		
		public bool Remove(K key) {
			if (objectIsAlive(key)) {
				return containedDictionary.Remove(key);
			} else return false;
		}
		
		public bool TryGetValue(K key, out T value) {
			if (objectIsAlive(key)) {
				value = containedDictionary[key].Target as T;
				return true;
			} else {
				value = null;
				return false;
			}
		}
		
		public ICollection<T> Values {
			get {
				removeDeadReferences();
				List<T> retList = new List<T>(containedDictionary.Values.Count);
				foreach (WeakReference o in containedDictionary.Values) {
					retList.Add(o.Target as T);
				}
				return retList;
			}
		}
		
		public T this[K key] {
			get { if (objectIsAlive(key)) {
						return containedDictionary[key].Target as T;
					} else  {
						return null;
					} }
			// Replaces any existing entry for the key with a new weak reference; nothing here
			// keeps the value alive.
			set { containedDictionary[key] = new WeakReference(value); }
		}
		
		public void Add(KeyValuePair<K, T> item) {
			containedDictionary.Add(item.Key, new WeakReference(item.Value));
		}
		
		public void Clear() {
			containedDictionary.Clear();
		}
		
		public bool Contains(KeyValuePair<K, T> item) {
			removeDeadReferences();
			// The stored weak reference for the key is looked up and its target compared with the
			// given value.
			return pairIsStored(item);
		}
		
		public void CopyTo(KeyValuePair<K, T>[] array, int arrayIndex) {
			removeDeadReferences();
			// The buffer is sized after the sweep, and entries are written from arrayIndex onward,
			// so the target array needs room for that many elements past that index.
			KeyValuePair<K, WeakReference>[] wArray = new KeyValuePair<K, WeakReference>[containedDictionary.Count];
			containedDictionary.CopyTo(wArray, 0);
			int i = 0;
			foreach (KeyValuePair<K, WeakReference> item in wArray) {
				array[arrayIndex + (i++)] = new KeyValuePair<K, T>(item.Key, item.Value.Target as T);
			}
		}
		
		public int  Count {
			get { removeDeadReferences();
					return containedDictionary.Count; }
		}
		
		public bool IsReadOnly {
			get { return containedDictionary.IsReadOnly; }
		}
		
		bool pairIsStored(KeyValuePair<K, T> item) {
			WeakReference wr;
			if (!containedDictionary.TryGetValue(item.Key, out wr)) {
				return false;
			}
			T target = wr.Target as T;
			// A collected target never matches; live targets are compared with the default
			// equality comparer for T.
			return target != null && EqualityComparer<T>.Default.Equals(target, item.Value);
		}
		
		public bool Remove(KeyValuePair<K, T> item) {
			removeDeadReferences();
			if (pairIsStored(item)) {
				return containedDictionary.Remove(item.Key);
			}
			return false;
		}
		
		public IEnumerator<KeyValuePair<K, T>> GetEnumerator() {
			removeDeadReferences();
			return new Enumerator(containedDictionary.GetEnumerator());
		}
		
		IEnumerator IEnumerable.GetEnumerator() {
			removeDeadReferences();
			return new Enumerator(containedDictionary.GetEnumerator());
		}
		
		bool objectIsAlive(K key) {
			if (!containedDictionary.ContainsKey(key)) {
				return false;
			}
			// A key whose target is gone is removed here, so plain reads can also shrink the
			// dictionary.
			if (!containedDictionary[key].IsAlive) {
				containedDictionary.Remove(key);
				return false;
			}
			return true;
		}

		void removeDeadReferences() {
			// Dead keys are gathered first and removed afterwards, because the standard Dictionary
			// does not allow changes while it is being enumerated.
			List<K> toRemove = new List<K>();
			foreach (KeyValuePair<K, WeakReference> pair in containedDictionary) {
				if (!pair.Value.IsAlive) { toRemove.Add(pair.Key); }
			}
			foreach (K key in toRemove) {
				containedDictionary.Remove(key);
			}
		}
		
		/// <summary>
		/// Adapts the inner enumerator, unwrapping each value to its Target at the moment Current
		/// is read.
		/// </summary>
		public class Enumerator : IEnumerator<KeyValuePair<K, T>> {
			readonly IEnumerator<KeyValuePair<K, WeakReference>> enumerator;
			
			public Enumerator(IEnumerator<KeyValuePair<K, WeakReference>> Enumerator) {
				this.enumerator = Enumerator;
			}
			
			public KeyValuePair<K, T> Current {
				get { KeyValuePair<K, WeakReference> kvp = enumerator.Current;
					return new KeyValuePair<K,T>(kvp.Key, enumerator.Current.Value.Target as T); }
			}
			
			public void Dispose() {
				enumerator.Dispose();
			}
			
			object IEnumerator.Current {
				get { return this.Current; }
			}
			
			public bool MoveNext() {
				return enumerator.MoveNext();
			}
			
			public void Reset() {
				enumerator.Reset();
			}
		}
	}
}
