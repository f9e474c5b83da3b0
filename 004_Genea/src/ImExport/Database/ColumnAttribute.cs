/*
 * Carries the mapping of one property to a table column: its name, a default value, flags for
 * nullability and read-only, and a comparison type. The shorter constructors chain into the full
 * one, filling in nullable true, read-only false and ComparisonType.Equals.
 */
using System;

namespace Genea.ImExport.Database
{
    /// <summary>
    /// Applied to a property to map it to a column of the table of its class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    class ColumnAttribute : Attribute
    {
        /// <summary>
        /// Example: Death's Column("cause", "") maps Cause to column cause with default "" and
        /// takes all the defaults above. Column("\"type\"", EventTypes.None, false) turns off only
        /// nullability.
        /// </summary>
        public ColumnAttribute(string ColumnName, object DefaultValue) : this(ColumnName, DefaultValue, true) { }
        public ColumnAttribute(string ColumnName, object DefaultValue, bool IsNullable) : this(ColumnName, DefaultValue, IsNullable, false) { }
        public ColumnAttribute(string ColumnName, object DefaultValue, bool IsNullable, bool IsReadOnly) : this(ColumnName, DefaultValue, IsNullable, IsReadOnly, ComparisonType.Equals) { }
        public ColumnAttribute(string ColumnName, object DefaultValue, bool IsNullable, bool IsReadOnly, ComparisonType ComparisonType)
        {
            this.columnName = ColumnName;
            this.defaultValue = DefaultValue;
            this.isNullable = IsNullable;
            this.isReadOnly = IsReadOnly;
            this.comparisonType = ComparisonType;
        }
        private readonly string columnName;
        private readonly object defaultValue;
        private readonly bool isNullable;
        private readonly bool isReadOnly;
        private readonly ComparisonType comparisonType;

        public string ColumnName { get { return columnName; } }
        public object DefaultValue { get { return defaultValue; } }
        public bool IsNullable { get { return isNullable; } }
        public bool IsReadOnly { get { return isReadOnly; } }
        public ComparisonType ComparisonType { get { return comparisonType; } }
    }
}
