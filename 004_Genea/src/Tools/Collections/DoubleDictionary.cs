/*
 * Maps keys to values in both directions with a forward and a reverse dictionary, which the
 * mutating members update together. ContainsValue and the indexer taking a K2 use the reverse map,
 * while Count, Keys, Values and enumeration read only the forward map.
 */
using System;
using System.Collections.Generic;

namespace Genea.Tools.Collections
{
	public class DoubleDictionary<K1, K2> : IDictionary<K1, K2>
	{
		/// <summary>
		///relationship locate = n:1
		/// </summary>
		private Dictionary<K1, K2> k1ToK2;
		/// <summary>
		///relationship locate = 1:n
		/// </summary>
		private Dictionary<K2, K1> k2ToK1;
		
		public DoubleDictionary()
		{
			k1ToK2 = new Dictionary<K1, K2>();
			k2ToK1 = new Dictionary<K2, K1>();
		}
		
		#region IDictionary<K1,K2> Members

		public void Add(K1 key, K2 value)
		{
			// A duplicate key makes this first Add throw before either dictionary is touched.
			k1ToK2.Add(key, value);
			k2ToK1.Add(value, key);
		}

		public bool ContainsKey(K1 key)
		{
			return k1ToK2.ContainsKey(key);
		}

		public bool ContainsValue(K2 value)
		{
			return k2ToK1.ContainsKey(value);
		}

		public ICollection<K1> Keys
		{
			get{return k1ToK2.Keys;}
		}

		public bool Remove(K1 key)
		{
			if (k1ToK2.ContainsKey(key))
			{
				// The value is read before removal because it is the key of the reverse entry that
				// must also go.
				K2 value = k1ToK2[key];
				k1ToK2.Remove(key);
				k2ToK1.Remove(value);
				return true;
			}
			else
			{
				return false;
			}
		}
		
		public bool TryGetValue(K1 key, out K2 value)
		{
			return k1ToK2.TryGetValue(key, out value);
		}

		public ICollection<K2> Values
		{
			get {return k1ToK2.Values;}
		}

		/// <summary>
		/// Reverse lookup: returns the key stored for a value and throws KeyNotFoundException when
		/// the value is absent.
		/// </summary>
		public K1 this[K2 val]
		{
			get
			{
				return k2ToK1[val];
			}
			set
			{
				// Overwriting an existing mapping first removes the old forward entry of the replaced key.
				K1 oldKey;
				if (k2ToK1.TryGetValue(val, out oldKey))
					k1ToK2.Remove(oldKey);
				k2ToK1[val] = value;
				k1ToK2[value] = val;
			}
		}

		public K2 this[K1 key]
		{
			get
			{
				return k1ToK2[key];
			}
			set
			{
				// As with the reverse indexer, the old value's reverse entry is removed when a
				// key is reassigned.
				K2 oldValue;
				// Example: with a mapped to 1, setting this[a] = 2 drops the reverse entry for 1,
				// then stores a to 2 and 2 to a.
				if (k1ToK2.TryGetValue(key, out oldValue))
					k2ToK1.Remove(oldValue);
				k1ToK2[key] = value;
				k2ToK1[value] = key;
			}
		}

		#endregion

		#region ICollection<KeyValuePair<K1,K2>> Members

		public void Add(KeyValuePair<K1, K2> item)
		{
			k1ToK2.Add(item.Key, item.Value);
			k2ToK1.Add(item.Value, item.Key);
		}

		public void Clear()
		{
			k1ToK2.Clear();
			k2ToK1.Clear();
		}

		public bool Contains(KeyValuePair<K1, K2> item)
		{
			if (k1ToK2.ContainsKey(item.Key))
			{
				// A pair counts as present only when its key exists and the stored value equals
				// the given one by Equals.
				return k1ToK2[item.Key].Equals(item.Value);
			}
			else
			{
				return false;
			}
		}

		public void CopyTo(KeyValuePair<K1, K2>[] array, int arrayIndex)
		{
			throw new System.Exception("The method or operation is not implemented.");
		}

		public int Count
		{
			get {return k1ToK2.Count;}
		}

		public bool IsReadOnly
		{
			get {return false;}
		}

		public bool Remove(KeyValuePair<K1, K2> item)
		{
			// Checking Contains first means a pair whose value differs from the stored one removes
			// nothing and returns false.
			if (Contains(item))
			{
				k1ToK2.Remove(item.Key);
				k2ToK1.Remove(item.Value);
				return true;
			}
			else
			{
				return false;
			}
		}

		#endregion

		#region IEnumerable<KeyValuePair<K1,K2>> Members

		public IEnumerator<KeyValuePair<K1, K2>> GetEnumerator()
		{
			return k1ToK2.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return k1ToK2.GetEnumerator();
		}

		#endregion
	}
}
