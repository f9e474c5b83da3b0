/*
 * Wraps an IDictionary behind an on/off switch. While enabled, every member forwards to the
 * wrapped dictionary; while disabled, reads behave as on an empty dictionary and writes are
 * dropped. Disabling clears nothing, so enabling again shows the wrapped contents as they were,
 * without the writes made in between.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace Genea.Tools.Collections
{
	/// <summary>
	/// An IDictionary wrapper that supports enabling or disabling 
	/// the underlying dictionary. When disabled, none of the tasks
	/// invoke the underlying dictionary.
	/// </summary>

	public class DisableableDictionary<K,T> : IDictionary<K, T>
	{
		/// <summary>
		/// Held by reference, so changes made to it directly are visible through this wrapper while
		/// it is enabled.
		/// </summary>
		private readonly IDictionary<K,T> containedDictionary;
		private bool enabled;

		public DisableableDictionary() : this(new Dictionary<K, T>())
		{ }

		public DisableableDictionary(IDictionary<K, T> Dictionary) : this(Dictionary, true)
		{ }

		public DisableableDictionary(IDictionary<K, T> Dictionary, bool Enabled)
		{
			this.containedDictionary = Dictionary;
			this.enabled = Enabled;
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}

		#region IDictionary<K,T> Members

		public void Add(K key, T value)
		{
			// Routed through the pair overload so that the enabled check lives in one place.
			this.Add(new KeyValuePair<K, T>(key, value));
		}

		public bool ContainsKey(K key)
		{
			return this.Enabled && this.containedDictionary.ContainsKey(key);
		}

		public ICollection<K> Keys
		{
			get
			{
				// When disabled, each call returns a new empty list; when enabled, it returns the
				// wrapped dictionary's own key collection.
				if (this.Enabled)
					return this.containedDictionary.Keys;
				else
					return new List<K>();
			}
		}

		public bool Remove(K key)
		{
			return this.Enabled && this.containedDictionary.Remove(key);
		}

		public bool TryGetValue(K key, out T value)
		{
			if (this.Enabled)
				return this.containedDictionary.TryGetValue(key, out value);
			else
			{
				value = default(T);
				return false;
			}
		}

		public ICollection<T> Values
		{
			get
			{
				if (this.Enabled)
					return this.containedDictionary.Values;
				else
					return new List<T>();
			}
		}

		public T this[K key]
		{
			get
			{
				// When disabled, returns default(T) instead of throwing for a missing key, for
				// example 0 for int or null for a reference type.
				if (this.Enabled)
					return this.containedDictionary[key];
				else
					return default(T);
			}
			set
			{
				// When disabled, the assignment is ignored.
				if (this.Enabled)
					this.containedDictionary[key] = value;					
			}
		}

		#endregion

		#region ICollection<KeyValuePair<K,T>> Members

		public void Add(KeyValuePair<K, T> item)
		{
			if (this.Enabled)
				this.containedDictionary.Add(item);
		}

		public void Clear()
		{
			if (this.Enabled)
				this.containedDictionary.Clear();
		}

		public bool Contains(KeyValuePair<K, T> item)
		{
			return this.Enabled && this.containedDictionary.Contains(item);
		}

		public void CopyTo(KeyValuePair<K, T>[] array, int arrayIndex)
		{
			if (this.Enabled)
				this.containedDictionary.CopyTo(array, arrayIndex);
		}

		public int Count
		{
			get 
			{
				if (this.Enabled)
					return this.containedDictionary.Count;
				else
					return 0;
			}
		}

		public bool IsReadOnly
		{
			get 
			{ 
				// When disabled, reports false whatever the wrapped dictionary says.
				if (!this.Enabled)
					return false;

				return this.containedDictionary.IsReadOnly;
			}
		}

		public bool Remove(KeyValuePair<K, T> item)
		{
			return this.Enabled && this.containedDictionary.Remove(item);
		}

		#endregion

		#region IEnumerable<KeyValuePair<K,T>> Members

		public IEnumerator<KeyValuePair<K, T>> GetEnumerator()
		{
			if (this.Enabled)
				return this.containedDictionary.GetEnumerator();
			else
			{
				List<KeyValuePair<K, T>> emptyList = new List<KeyValuePair<K, T>>();

				return emptyList.GetEnumerator();
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator IEnumerable.GetEnumerator()
		{
			IEnumerable enumerable;

			// When disabled, enumerates an empty ArrayList, which matches the generic enumerator.
			if (this.Enabled)
				enumerable = this.containedDictionary;
			else
				enumerable = new ArrayList();

			return enumerable.GetEnumerator();
		}

		#endregion
	}
}
