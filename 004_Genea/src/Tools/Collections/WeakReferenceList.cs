using System;
using System.Collections.Generic;

namespace Genea.Tools.Collections
{
	///<summary>
	/// Liste, die Liste, die ihre gespeicherte Objekte per System.WeakReference speichert.
	/// Wichtig: In dieser Version können null-Werte NICHT gespeichert oder gesucht werden!
	///</summary>
	public class WeakReferenceList<T> : IList<T> where T : class
	{
		/// <summary>
		/// Holds WeakReference wrappers, so stored items can be collected and vanish between calls;
		/// indexes can shift after any call that prunes.
		/// </summary>
		private readonly IList<WeakReference> containedList;

		///<summary>
		///Konstruktor
		///</summary>
		public WeakReferenceList()
			: this(new List<WeakReference>())
		{ }

		///<summary>
		///Konstruktor
		///</summary>
		///<param name="List">Liste, die ersetzt (gefüllt) werden soll</param>
		public WeakReferenceList(IList<WeakReference> List)
		{
			// The given list is used directly, not copied, so outside changes to it show up here.
			containedList = List;
		}

		#region IList<T> Members

		public int IndexOf(T item)
		{
			removeDeadReferences();
			// Compares the stored targets with the item, not the wrapper objects.
			return indexOfTarget(item);
		}

		public void Insert(int index, T item)
		{
			removeDeadReferences();
			containedList.Insert(index, new WeakReference(item));
		}

		public void RemoveAt(int index)
		{
			removeDeadReferences();
			containedList.RemoveAt(index);
		}

		public T this[int index]
		{
			get
			{
				removeDeadReferences();
				// Pruned before indexing, yet the target can still be collected in between, so
				// null may come back.
				return containedList[index].Target as T;
			}
			set
			{
				// The setter does not prune first, so the index refers to the list including dead
				// entries, unlike the getter.
				containedList[index] = new WeakReference(value);
			}
		}

		#endregion

		#region ICollection<T> Members

		public void Add(T item)
		{
			// Add does not prune; dead entries stay until the next pruning call.
			containedList.Add(new WeakReference(item));
		}

		public void Clear()
		{
			containedList.Clear();
		}

		public bool Contains(T item)
		{
			removeDeadReferences();
			return indexOfTarget(item) >= 0;
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			removeDeadReferences();
			WeakReference[] wra =
				new WeakReference[containedList.Count];
			containedList.CopyTo(wra, 0);
			int index = 0;
			foreach (WeakReference wr in wra)
			{
				// Targets collected after the prune are copied as null; the array must have room
				// for Count items from arrayIndex.
				array[arrayIndex + index++] = wr.Target as T;
			}
		}

		public int Count
		{
			get
			{
				removeDeadReferences();
				return containedList.Count;
			}
		}

		public bool IsReadOnly
		{
			get { return containedList.IsReadOnly; }
		}

		public bool Remove(T item)
		{
			// Does not prune, and, like IndexOf, compares the stored targets with the item.
			int index = indexOfTarget(item);
			if (index < 0)
			{
				return false;
			}
			containedList.RemoveAt(index);
			return true;
		}

		#endregion

		#region IEnumerable<T> Members

		public IEnumerator<T> GetEnumerator()
		{
			removeDeadReferences();
			// Items collected during enumeration come back as null from Current.
			return new Enumerator(this.containedList.GetEnumerator());
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		#endregion

		#region helper
		private int indexOfTarget(T item)
		{
			for (int i = 0; i < containedList.Count; i++)
			{
				if (EqualityComparer<T>.Default.Equals(containedList[i].Target as T, item))
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// wenn Index gezielt angepsrochen wird, können null-werte oder tote WeakReferences entstehen
		/// </summary>
		/// <param name="Index"></param>
		/// <returns></returns>
		private bool objectIsAlive(int Index)
		{
			// An out-of-range index counts as not alive; a dead entry is also removed as a side
			// effect, shifting later indexes down by one.
			if (containedList.Count <= Index)
			{
				return false;
			}
			else if (!containedList[Index].IsAlive)
			{
				containedList.RemoveAt(Index);

				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Indexes are collected in ascending order and removed from the back, so earlier removals
		/// do not shift the ones still pending; e.g. dead at 1 and 3: removing 3 first leaves 1
		/// valid.
		/// </summary>
		private void removeDeadReferences()
		{
			List<int> deadRefernces = new List<int>();

			for (int i = 0; i < containedList.Count; i++)
			{
				WeakReference reference = containedList[i];
				if (!reference.IsAlive)
				{
					deadRefernces.Add(i);
				}
			}

			// Rückwärtsschleife, damit die an den hinteren Stellen neu rücken, wenn vorne was gelöscht wird
			for (int i = deadRefernces.Count - 1; i >= 0; i--)
			{
				containedList.RemoveAt(deadRefernces[i]);
			}
		}
		#endregion

		#region Nested Types
		private class Enumerator : IEnumerator<T>
		{
			private readonly IEnumerator<WeakReference> enumerator;
			public Enumerator(IEnumerator<WeakReference> Enumerator)
			{
				enumerator = Enumerator;
			}

			#region IEnumerator<T> Members

			public T Current
			{
				get { return enumerator.Current.Target as T; }
			}

			#endregion

			#region IDisposable Members

			public void Dispose()
			{
				enumerator.Dispose();
			}

			#endregion

			#region IEnumerator Members

			object System.Collections.IEnumerator.Current
			{
				get { return this.Current; }
			}

			public bool MoveNext()
			{
				return enumerator.MoveNext();
			}

			public void Reset()
			{
				enumerator.Reset();
			}

			#endregion
		}
		#endregion

	}
}
