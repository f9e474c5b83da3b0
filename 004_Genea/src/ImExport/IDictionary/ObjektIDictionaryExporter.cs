using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Genea.ImExport.IDictionary
{
  /// <summary>
  /// Speichert Genea-Objekte in einem Dictionary.
  /// </summary>
  /// <typeparam name="T">Der Typ des Objektes, der gespeichert werden soll.</typeparam>
  public class ObjektIDictionaryExporter<T> : ObjectExporter<T>
    where T : class, IImExportable<T>, ICloneable
  {
    /// <summary>
    /// Die Objekte.
    /// </summary>
    protected readonly IDictionary<long, T> objects;
    /// <summary>
    /// Die nächste freie Id, sofern keine andere Id verwendet werden soll.
    /// </summary>
    private long nextId;

    #region Konstruktoren
    /// <summary>
    /// Der Konstruktor der Klasse ObjektIDictionaryExporter.
    /// </summary>
    /// <param name="Objects">Das Dictionary, in dem die Objekte gespeichert werden.</param>
    public ObjektIDictionaryExporter(IDictionary<long, T> Objects)
    {
      this.objects = Objects;
      nextId = 1;
    }
    #endregion

    public override bool ObjectAlreadySaved(long LocalId)
    {
      // Id 0 marks an unsaved object, so it always leads to CreateObject.
      if (LocalId == 0)
        return false;
      return objects.ContainsKey(LocalId);
    }

    public override long CreateObject(T Object)
    {
      Trace.WriteLine(String.Format(LogMessages.DictionaryExporterCreateObject, Object.Id, typeof(T)), TraceCategories.ImExport);
      long Id = Object.Id;
      if (Id == 0)
      {
        Id = nextId;
        // Skips ids already taken, e.g. with 1 and 2 present and nextId 1 it picks 3 and sets
        // nextId to 4.
        while (objects.ContainsKey(Id))
          Id++;
        nextId = Id + 1;
      }
      // An explicit non-zero id already present is rejected, not overwritten.
      if (objects.ContainsKey(Id))
        throw new InvalidOperationException("Es existiert bereits ein Objekt mit dieser Id");

      // Stores a clone so later changes to the caller's object do not reach the dictionary until
      // saved; the id given back is set only on the clone.
      T NewObject = Object.Clone() as T;
      NewObject.Id = Id;
      objects.Add(Id, NewObject);
      return Id;
    }

    public override long UpdateObject(T Object)
    {
      Trace.WriteLine(String.Format(LogMessages.DictionaryExporterUpdateObject, Object.Id, typeof(T)), TraceCategories.ImExport);
      if (Object.Id == 0)
		    throw new ArgumentException("Das Objekt hat keine Id und kann somit nicht identifiziert werden", "Object");
      if (!objects.ContainsKey(Object.Id))
        throw new InvalidOperationException("Das Objekt existiert noch nicht im Dictionary");
      
      // Updates the stored instance in place, keeping its reference for other holders.
      Object.CopyTo(this.objects[Object.Id]);
	    return Object.Id;
    }

    /// <summary>
    /// Löscht ein Objekt.
    /// </summary>
    /// <param name="LocalId">Die Id des zu löschenden Objektes.</param>
    public override void DeleteObject(long LocalId)
    {
      Trace.WriteLine(String.Format(LogMessages.DictionaryExporterDeleteObject, LocalId, typeof(T)), TraceCategories.ImExport);
      if (LocalId == 0)
        throw new InvalidOperationException("can't delete object with id 0");
      // Removing an absent id is silently ignored.
      this.objects.Remove(LocalId);
    }

    /// <summary>
    /// Löscht alle Objekte.
    /// </summary>
    public override void DeleteAllObjects()
    {
      Trace.WriteLine(String.Format(LogMessages.DictionaryExporterDeleteAllObjects, typeof(T)), TraceCategories.ImExport);
      this.objects.Clear();
    }

    #region IExporter Member

    /// <summary>
    /// Gibt an, ob das Dictionary initialisiert ist.
    /// </summary>
    public override bool SourceAvailable
    {
      get { return (this.objects != null); }
    }

    #endregion

    #region IEquatable<ObjektIDictionaryExporter<T>> Members

    public override bool Equals(object obj)
    {
      if (obj == null)
        throw new ArgumentNullException();
      ObjektIDictionaryExporter<T> ParsedObject = obj as ObjektIDictionaryExporter<T>;
      if (ParsedObject == null)
        return false;

      if (!(base.Equals(obj)))
        return false;
      // Exporters are equal only if they share the same dictionary instance; base.Equals already
      // requires reference equality.
      if (!(this.objects == ParsedObject.objects))
        return false;
      return true;
    }

    public override int GetHashCode()
    {
      return base.GetHashCode();
    }

    #endregion
  }
}
