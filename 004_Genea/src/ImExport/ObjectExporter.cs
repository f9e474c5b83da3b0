using System;
using System.Diagnostics;

namespace Genea.ImExport
{
  /// <summary>
  /// Exportiert Objekte in eine Quelle.
  /// </summary>
  /// <typeparam name="T">Der Typ des Objektes, das exportiert werden soll.</typeparam>
  public abstract class ObjectExporter<T>
    where T : IImExportable<T>
  {
    /// <summary>
    /// Erstellt ein neues Objekt in der Quelle.
    /// </summary>
    /// <param name="Object">Das zu speichernde Objekt.</param>
    public abstract long CreateObject(T Object);

    /// <summary>
    /// Aktualisiert ein gespeichertes Objekt.
    /// </summary>
    /// <param name="Object">Das zu aktualisierende Objekt.</param>
    public abstract long UpdateObject(T Object);

    /// <summary>
    /// Löscht ein Objekt.
    /// </summary>
    /// <param name="LocalId">Die Id des zu löschenden Objektes.</param>
    public abstract void DeleteObject(long LocalId);

    /// <summary>
    /// Prüft, ob ein bestimmtes Objekt schon gespeichert wurde.
    /// </summary>
    /// <param name="LocalId">Die Id des zu prüfenden Objektes.</param>
    public abstract bool ObjectAlreadySaved(long LocalId);

    /// <summary>
    /// Löscht alle Objekte.
    /// </summary>
    public abstract void DeleteAllObjects();

    /// <summary>
    /// Gibt an, ob die Quelle initialisiert ist.
    /// </summary>
    public abstract bool SourceAvailable { get; }

    /// <summary>
    /// Speichert ein Objektobjekt.
    /// </summary>
    /// <param name="Object">Das zu speichernde Objekt.</param>
    public virtual long SaveObject(T Object)
    {
      Trace.WriteLine(String.Format(LogMessages.ExporterSaveObject, Object.Id, typeof(T)), TraceCategories.ImExport);
      long returnValue;
      // Decides create versus update from the id alone; each implementation defines what counts as
      // saved.
      if (ObjectAlreadySaved(Object.Id))
      {
        returnValue = UpdateObject(Object);
      }
      else
      {
        returnValue = CreateObject(Object);
      }
      return returnValue;
    }

    /// <summary>
    /// Öffnet die Quelle.
    /// </summary>
    public virtual void OpenSource()
    {

    }

    /// <summary>
    /// Schließt die Quelle.
    /// </summary>
    public virtual void CloseSource()
    {

    }
  }
}
