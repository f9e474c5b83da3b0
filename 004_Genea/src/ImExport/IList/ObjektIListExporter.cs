/*
 * Implements the exporter operations on an in-memory IList and finds stored objects by their Id.
 * Create adds the object itself, Update copies the given object's data into the stored entry with
 * the same Id, and the delete operations remove entries from the list.
 */
using System;
using System.Collections.Generic;

namespace Genea.ImExport.IList
{
  public class ObjektIListExporter<T> : ObjectExporter<T> where T : IImExportable<T>
  {
    private IList<T> objekte;

    #region Konstruktor
    public ObjektIListExporter(IList<T> Objekte)
    {
      this.objekte = Objekte;
    }
    #endregion

    public override void DeleteObject(Int64 O)
    {
      foreach (T temp in this.objekte)
      {
        if (temp.Id == O)
        {
          // Breaking right after Remove matters, because continuing a foreach over a modified
          // List<T> would throw.
          this.objekte.Remove(temp);
          break;
        }
      }
    }

    public override Boolean ObjectAlreadySaved(Int64 LocalId)
    {
      foreach (T item in this.objekte)
      {
        if (item.Id.Equals(LocalId))
        {
          return true;
        }
      }

      return false;
    }

    public override Int64 UpdateObject(T Object)
    {
      if (!this.ObjectAlreadySaved(Object.Id))
        throw new ArgumentException("Objekt wurde noch nicht gespeichert und kann somit nicht aktualisiert werden");

      // The check above guarantees a match, so pos is a valid index by the time it is used.
      Int32 pos = -1;
      for (Int32 i = 0; i < this.objekte.Count; i++)
      {
        if (this.objekte[i].Id.Equals(Object.Id))
        {
          pos = i;
          break;
        }
      }

      // The stored instance keeps its identity and receives the new values; the list entry itself
      // is not replaced.
      Object.CopyTo(this.objekte[pos]);
      return Object.Id;
    }

    public override Int64 CreateObject(T Object)
    {
      // Duplicates are detected with the element's Equals, not by comparing Id.
      if (this.objekte.Contains(Object))
      {
        throw new InvalidOperationException("Objekt befindet sich bereits in der Liste");
      }

      this.objekte.Add(Object);
      return Object.Id;
    }

    public override Boolean SourceAvailable
    {
      get { return this.objekte != null; }
    }

    public override void DeleteAllObjects()
    {
      this.objekte.Clear();
    }

    public override Boolean Equals(object obj)
    {
      if (obj == null)
      {
        throw new ArgumentNullException();
      }
      ObjektIListExporter<T> list = obj as ObjektIListExporter<T>;
      if (list == null)
      {
        return false;
      }

      if (!base.Equals(obj))
      {
        return false;
      }
      // Compares the wrapped lists with their own Equals, which for a List<T> means the same
      // instance.
      if (!this.objekte.Equals(list.objekte))
      {
        return false;
      }

      return true;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
  }
}
