using System;

namespace Genea.ImExport.Database
{
  /// <summary>
  /// Wählt anhand eines Datenbank-Ergebnisses die passende Unterklasse eines Basistyps aus.
  /// </summary>
  internal abstract class SubclassSelector
  {
    /// <summary>
    /// Der Basistyp, zu dem Unterklassen ausgewählt werden.
    /// </summary>
    private readonly Type type;

    #region Konstruktoren
    /// <summary>
    /// Der Konstruktor der Klasse SubclassSelector.
    /// </summary>
    /// <param name="Type">Der Basistyp.</param>
    protected SubclassSelector(Type Type)
    {
      type = Type;
    }
    #endregion

    /// <summary>
    /// Ruft den Basistyp ab.
    /// </summary>
    public Type Type
    {
      get
      {
        return type;
      }
    }

    /// <summary>
    /// Sucht die Klasse aus, die zu einem Ergebnis passt.
    /// </summary>
    /// <param name="DataReader">Das aktuelle Ergebnis.</param>
    /// <returns>Der Typ der zu benutzenden Klasse.</returns>
    public abstract Type GetSubclass(System.Data.Odbc.OdbcDataReader DataReader);
  }
}
