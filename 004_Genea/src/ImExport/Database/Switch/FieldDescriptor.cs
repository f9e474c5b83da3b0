/*
 * Immutable value pairing a column name with a value, a comparison kind, an escaping flag and a
 * list separator. The shorter constructors chain down to the four-argument one, so the defaults
 * are a null value, Equals comparison and escaping on.
 */
using System;
namespace Genea.ImExport.Database.Switch
{
	/// <summary>
	/// A default-constructed instance skips these constructors, leaving ColumnName and
	/// ListSeperator null and EscapeValue false.
	/// </summary>
	public struct FieldDescriptor
	{
		private readonly string columnName;
		private readonly object value;
		private readonly ComparisonType comparisonType;
		private readonly bool escapeValue;
		private readonly string listSeperator;

		public FieldDescriptor(string ColumnName) : this(ColumnName, null) {}
		public FieldDescriptor(string ColumnName, object Value) : this(ColumnName, Value, Genea.ImExport.Database.ComparisonType.Equals){}
		public FieldDescriptor(string ColumnName, object Value, ComparisonType ComparisonType) : this(ColumnName, Value, ComparisonType, true){}
		public FieldDescriptor(string ColumnName, object Value, ComparisonType ComparisonType,bool EscapeValue)
		{
			columnName = ColumnName;
			value = Value;
			comparisonType = ComparisonType;
			// No constructor takes a separator, so it is always a single space.
			listSeperator = " ";
			escapeValue = EscapeValue;
		}
		public string ColumnName
		{
			get {return columnName; }
		}
		public object Value
		{
			get { return value; }
		}
		public ComparisonType ComparisonType
		{
			get {return comparisonType; }
		}
		public string ListSeperator
		{
			get { return listSeperator; }
		}

		public bool EscapeValue
		{
			get { return escapeValue; }
		}
	}
}
