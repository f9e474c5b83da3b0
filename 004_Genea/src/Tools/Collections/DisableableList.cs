using System;
using System.Collections.Generic;

namespace Genea.Tools.Collections
{
	/// <summary>
	/// A list that can be disabled by setting the 'Enabled' property
	/// to false. If the list is disabled all calls to Add, Remove etc.
	/// have no effect.
	/// </summary>
	/// <typeparam name="T">Type of the list items.</typeparam>
	public class DisableableList<T> : IList<T>
	{
		/// <summary>
		/// The wrapped list is held by reference, so changes made to it directly still show when
		/// the list is enabled again.
		/// </summary>
		private readonly IList<T> containedList;
		private bool enabled;

		/// <summary>
		/// Default constructor. Creates a generic empty list.
		/// This constructor is needed for the implicit conversion
		/// (only on instance conversion, not on list conversion)
		/// from a list like List<T> to this list.
		///
		/// After its creation the list is initially enabled.
		/// </summary>
		public DisableableList()
			: this(new List<T>())
		{
		}

		/// <summary>
		/// This constructor is used for the real constructor when
		/// letting funcs like to arrayList.ConvertToList return
		/// all normal list interafaces. These funcs do not permit
		/// implicit conversions.
		///
		/// After its creation the list is initially enabled.
		/// </summary>
		public DisableableList(IList<T> List)
			:this(List, true)
		{
		}

		/// <summary>
		/// Sets the initial value for the Enabled property.
		/// </summary>
		public DisableableList(IList<T> List, bool Enabled)
		{
			containedList = List;
			enabled = Enabled;
		}

		/// <summary>
		/// Use this property to enable or disable the list.
		/// Calls to Add, Remove etc. have no effect if the
		/// list is disabled.
		/// </summary>
		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
	
		#region IList<T> Members

		public int IndexOf(T item)
		{
			if (Enabled)
			{
				return containedList.IndexOf(item);
			}
			// A disabled list behaves as empty: lookups report not found, Count is 0 and
			// enumeration yields nothing.
			return -1;
		}

		public void Insert(int index, T item)
		{
			if (Enabled)
			{
				containedList.Insert(index, item);
			}
		}

		public void RemoveAt(int index)
		{
			if (Enabled)
			{
				containedList.RemoveAt(index);
			}
		}

		public T this[int index]
		{
			get
			{
				// if the list is disabled we may not return null here,
				// because the list explicitely defines its items not to
				// be null. So return the default value of this type.
				if (Enabled)
				{
					return containedList[index];
				}
				else
				{
					// For reference types default(T) is null, so this only avoids null for value
					// types.
					return default(T);
				}
			}
			set
			{
				// if the list is disabled just do nothing upon write access
				if (Enabled)
				{
					containedList[index] = value;
				}
			}
		}

		#endregion

		#region ICollection<T> Members

		public void Add(T item)
		{
			if (Enabled)
			{
				containedList.Add(item);
			}
		}
		
		public void Clear()
		{
			if (Enabled)
			{
				containedList.Clear();
			}
		}

		public bool Contains(T item)
		{
			if (Enabled)
			{
				return containedList.Contains(item);
			}
			return false;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			if (Enabled)
			{
				containedList.CopyTo(array, arrayIndex);
			}
		}

		public int Count
		{
			get
			{
				if (Enabled)
				{
					return containedList.Count;
				}
				else
				{
					return 0;
				}
			}
		}

		public bool IsReadOnly
		{
			get
			{
				if (Enabled)
				{
					return containedList.IsReadOnly;
				}
				else
				{
					// Reports writable while disabled even if the wrapped list is read-only,
					// because writes are then silently ignored anyway.
					return false;
				}
			}
		}

		public bool Remove(T item)
		{
			if (Enabled)
			{
				return containedList.Remove(item);
			}
			return false;
		}

		#endregion

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			if (Enabled)
			{
				return containedList.GetEnumerator();
			}
			else
			{
				// A fresh empty list gives an enumerator that ends at once.
				List<T> empty = new List<T>();
				return empty.GetEnumerator();
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			System.Collections.IEnumerable e;
			if (Enabled)
			{
				e = containedList;
			}
			else
			{
				e = new List<T>();
			}
			return e.GetEnumerator();
		}

		#endregion
	}
}
