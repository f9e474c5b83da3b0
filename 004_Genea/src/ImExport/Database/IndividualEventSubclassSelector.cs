/*
 * Picks the concrete event class for a database row: it reads the "type" column, parses the text
 * into EventTypes and maps each value to its class. The base SubclassSelector records
 * IndividualEvent as the base type. Any value that can't be read or mapped ends in an
 * InternalException.
 */
using System;

namespace Genea.ImExport.Database
{
  internal class IndividualEventSubclassSelector : SubclassSelector
  {
    #region Konstruktoren
    /// <summary>
		/// Der Konstruktor der Klasse EreignisAuswähler.
		/// </summary>
		public IndividualEventSubclassSelector()
      : base(typeof(IndividualEvent))
		{
		}
    #endregion

    /// <summary>
    /// Sucht die Klasse aus, die zu einem Ergebnis passt.
    /// </summary>
    /// <param name="DataReader">Das aktuelle Ergebnis.</param>
    /// <returns>Der Typ der zu benutzenden Klasse.</returns>
    public override Type GetSubclass(System.Data.Odbc.OdbcDataReader DataReader)
    {
      // Columns are matched by exact, case-sensitive name, and the first "type" column found
      // decides the result.
      for (int i = 0; i < DataReader.FieldCount; i++)
      {
        if (DataReader.GetName(i) == "type")
        {
          // Trim lets padded text such as "Birth   " still parse as Birth.
          string EreignisTypString = DataReader.GetString(i).Trim();
          EventTypes Type;
          try
          {
            // A numeric string such as "42" also parses without error, even if no member has that
            // value, and then lands in the default branch.
            Type = (EventTypes)Enum.Parse(typeof(EventTypes), EreignisTypString);
          }
          catch (ArgumentException)
          {
            throw new InternalException(String.Format("the unknown event-type \"{0}\" was encountered", EreignisTypString));
          }
          switch (Type)
          {
            case EventTypes.Adoption:
              return typeof(Adoption);
            case EventTypes.Baptism:
              return typeof(Baptism);
            case EventTypes.Birth:
              return typeof(Birth);
            case EventTypes.ChangeOccupation:
              return typeof(ChangeOccupation);
            case EventTypes.Death:
              return typeof(Death);
            case EventTypes.Divorce:
              return typeof(Divorce);
            case EventTypes.Marriage:
              return typeof(Marriage);
            case EventTypes.Relocation:
              return typeof(Relocation);
            case EventTypes.Renaming:
              return typeof(Renaming);
            case EventTypes.Funeral:
              return typeof(Funeral);
            // Reached for values such as EventTypes.None or parsed numbers that have no class.
            default:
              throw new InternalException(String.Format("the event-type \"{0}\" could not be assigned to a class", Type));
          }
        }
      }
      // Only reached when the query selected no column named "type".
      throw new InternalException("could not determine the type of the event, because the field-column was not selected");
    }
  }
}
