/*
 * Wraps an IList and raises ObjectAdded after Add and Insert, and ObjectRemoved after Remove,
 * RemoveAt and Clear, each time with the affected item. The indexer setter, CopyTo and the read
 * members pass straight to the wrapped list and raise no events. Handlers run after the wrapped
 * list has already changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Genea.Tools.Collections
{
  /// <summary>
  /// Liste mit Events die das Hinzufügen von Objekten anmelden
  /// </summary>
  [Serializable()]
  public class ListWithEvents<T> : IList<T>, ICloneable
  {
    /// <summary>
    /// Löst aus wenn ein Objekt in die Liste aufgenommen wird
    /// </summary>
    public event EventHandler<ListeEventArgs<T>> ObjectAdded;
    
    /// <summary>
    /// Löst aus wenn ein Objekt aus der Liste entfernt wird
    /// </summary>
    public event EventHandler<ListeEventArgs<T>> ObjectRemoved;

    /// <summary>
    /// The caller's list instance is kept as is, so changes made to it directly raise no events.
    /// </summary>
    private readonly IList<T> list;

    #region Konstruktoren
    public ListWithEvents()
      : this(new List<T>())
    {
    }

    public ListWithEvents(IList<T>List)
    {
      this.list = List;
    }
    #endregion

    public void Add(T Objekt)
    {
      this.list.Add(Objekt);
      if(this.ObjectAdded!=null)
        this.ObjectAdded(this, new ListeEventArgs<T>(Objekt));
    }

    public void Remove(T Objekt)
    {
      this.list.Remove(Objekt);
      if(this.ObjectRemoved!=null)
        this.ObjectRemoved(this, new ListeEventArgs<T>(Objekt));
    }
    
    public T this[Int32 Index]
    {
      get { return this.list[Index]; }
      set { this.list[Index] = value; }
    }

    public Object Clone()
    {
      // The clone wraps the same list instance, so both objects see each other's changes;
      // subscribed handlers are not carried over.
      return new ListWithEvents<T>(this.list);
    }

    public bool Contains(T obj)
    {
      return this.list.Contains(obj);
    }

    public int IndexOf(T obj)
    {
      return this.list.IndexOf(obj);
    }

    IEnumerator<T> IEnumerable<T>.GetEnumerator()
    {
      return this.list.GetEnumerator();
    }

    public void Clear()
    {
      // Iterates over a copy so that removing items does not break the enumeration, and so that
      // each item raises its own ObjectRemoved.
      foreach (T item in new List<T>(this.list))
      {
        this.Remove(item);
      }
    }

    public void CopyTo(T[] array, int arrayIndex)
    {
      this.list.CopyTo(array, arrayIndex);
    }

    public int Count
    {
      get { return this.list.Count; }
    }

    public bool IsReadOnly
    {
      get { return this.list.IsReadOnly; }
    }

    bool ICollection<T>.Remove(T item)
    {
      // The event is raised whether or not the item was in the list; the return value tells which
      // case occurred.
      Boolean removed = this.list.Remove(item);
      if (this.ObjectRemoved != null)
      {
        this.ObjectRemoved(this, new ListeEventArgs<T>(item));
      }
      return removed;
    }

    public IEnumerator GetEnumerator()
    {
      return this.list.GetEnumerator();
    }

    public void Insert(int index, T item)
    {
      this.list.Insert(index, item);
      if (this.ObjectAdded != null)
      {
        this.ObjectAdded(this, new ListeEventArgs<T>(item));
      }
    }

    public void RemoveAt(int index)
    {
      // The item is read before removal so that the event can report the item that was at index.
      T item = this[index];
      this.list.RemoveAt(index);
      if (this.ObjectRemoved != null)
      {
        this.ObjectRemoved(this, new ListeEventArgs<T>(item));
      }
    }
  }
}
