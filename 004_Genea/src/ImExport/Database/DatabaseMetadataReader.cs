using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Reflection;
using Genea.ImExport.Database.Switch;

namespace Genea.ImExport.Database
{
	public static class DatabaseMetadataReader
	{
		/// <summary>
		/// Looks for properties of Type Type which have a column attribute.
		/// Returns a Hashtable with the column names as data keys and
		/// the PropertyInfo the column is mapped to as data values.
		/// Those columns which are marked as read-only will be included.
		/// </summary>
		public static Dictionary<string, PropertyInfo> GetColumns(Type Type){
			return GetColumns(Type, true);
		}

		/// <summary>
		/// Looks for properties of Type Type which have a column attribute.
		/// Returns a Dictionary with the column names as data keys and
		/// the PropertyInfo the column is mapped to as data values.
		///
		/// If IncludeReadOnlyColumns is false, columns which are marked as
		/// read only will not be included in the return value.
		/// </summary>
		public static Dictionary<string, PropertyInfo> GetColumns(Type Type, bool IncludeReadOnlyColumns)
		{
			Dictionary<string, PropertyInfo> columnValueList = new Dictionary<string, PropertyInfo>();
			foreach(PropertyInfo prop in Type.GetProperties()){
				// A property with several column attributes adds several entries; two properties
				// naming the same column make Add throw.
				foreach(ColumnAttribute attr in (prop.GetCustomAttributes(typeof(ColumnAttribute), true) as ColumnAttribute[])){
					if (IncludeReadOnlyColumns || !attr.IsReadOnly)
					{
						columnValueList.Add(attr.ColumnName, prop);
					}
				}
			}
			return columnValueList;
		}
		

		/// <summary>
		/// Returns the default-value of the database field which is mapped to the
		/// given attribute. This functions throws a InternalException if the
		/// given PropertyInfo does not have a column attribute or if the
		/// property has multiple column attributes.
		/// </summary>
		public static object GetDefaultValue(PropertyInfo Property)
			{
			// The type itself is taken from the attribute, so this only reflects on the property,
			// not on any value.
			ColumnAttribute[] attributes = Property.GetCustomAttributes(typeof(ColumnAttribute), true) as ColumnAttribute[];
			if (attributes.Length == 0)
			{
				throw new InternalException("property doesn't have a column tag");
			}
			else if (attributes.Length > 1)
			{
				throw new InternalException("property has multiple column tags");
			}
			else
			{
				return attributes[0].DefaultValue;
			}
		}

		/// <summary>
		/// Looks for the tablename of a given objects type or the given type. If there
		/// is no tablename attribute, an InternalException will be thrown.
		///
		/// Beware: This will always return the read-write tablename. If the tablename
		/// is actually a view and there is a writable table for the same thing specified
		/// (using the ReadOnlyTablename-Attribute in the TableAttribute), then use
		/// one of the overloaded function here which will check wether the view or the
		/// table for thus object has to be returned.
		/// </summary>
		public static string GetTableName(Type Type) {
			TableAttribute attr = getTableAttribute(Type);
			return attr.TableName;
		}

		/// <summary>
		/// Looks for the tablename of a given objects type or the given type. If there
		/// is no tablename attribute, an InternalException will be thrown.
		///
		/// This is the overloaded version to return the correct table name if the
		/// ReadOnlyTableName-Attribute is specified in the TableAttribute.
		/// </summary>
		public static string GetTableName<T>(T Object){
			TableAttribute attr = getTableAttribute(Object.GetType());
			// Decided from the object's current values, so the same type can map to either table
			// depending on its data.
			if (UseReadOnlyTableName<T>(Object))
			{
				return attr.ReadOnlyTableName;
			}
			else
			{
				return attr.TableName;
			}
		}

		private static TableAttribute getTableAttribute(Type Type)
		{
			// Inherited attributes count, so a subclass also carrying its own table attribute
			// would be reported as having multiple names.
			TableAttribute[] attrs = Type.GetCustomAttributes(typeof(TableAttribute), true) as TableAttribute[];
			if (attrs.Length == 0)
			{
				throw new InternalException("Object doesn't have a table name");
			}
			else if (attrs.Length > 1)
			{
				throw new InternalException("Object has multiple table names");
			}
			return attrs[0];
		}

		/// <summary>
		/// Checks wether the correct tablename to update this Object is the
		/// read-only tablename). <br>
		/// ### Rückgabe
		/// Wert, der angibt, ob in
		/// die schreibgeschützten Tabelle geschrieben werden muss
		/// (es wird nämlich nur dann in die schreibgeschützte Tabelle
		/// geschrieben, wenn sich bei einer Spalte, die nur in der
		/// schreibgeschützten Tabelle vorkommt, ein sinnvoller Wert
		/// eingetragen wurde). <br>
		/// - true, sobald wirklich in die
		/// schreibgeschützte Tabelle geschrieben werden soll. <br>
		/// - false, wenn der Wert in die schreibgeschützte Tabelle eventuell
		/// ignoriert werden kann.
		/// </summary>
		public static bool UseReadOnlyTableName<T>(T Object) {
			Dictionary<string, PropertyInfo> columnValues = GetColumns(Object.GetType());
			foreach(KeyValuePair<string, PropertyInfo> keyValue in columnValues){
				PropertyInfo prop = keyValue.Value;
								
				object defaultVal = GetDefaultValue(prop);
				// A property that returns null is treated like a default value and never selects
				// the read-only table.
				object val = keyValue.Value.GetValue(Object, null);
				
				/*
				 * if not the default has been hit and the attribute
				 * is marked as a read-only column.
				 */
				if (val != null && !val.Equals(defaultVal) && getColumnAttribute(prop).IsReadOnly)
				{
					return true;
				}
			}
			return false;
		}

		private static ColumnAttribute getColumnAttribute(PropertyInfo Prop){
			ColumnAttribute[] attrs = Prop.GetCustomAttributes(typeof(ColumnAttribute), true) as ColumnAttribute[];
			if (attrs.Length == 0)
			{
				throw new InternalException("Object doesn't have a colum attribute");
			}
			else if (attrs.Length > 1)
			{
				throw new InternalException("Object has multiple column attributes");
			}
			return attrs[0];
		}

		/// <summary>
		/// Creates a hash with the database-column-name as key and the value of the column
		/// as the hash value. Any database field whose value is equal to the default value
		/// of that column will be discarded.
		/// </summary>
		public static List<FieldDescriptor> BuildColumnValueDictionary<T>(T Object){
			return BuildColumnValueDictionary<T>(Object, false);
		}

		/// <summary>
		/// Creates a hash with the database-column-name as key and the value of the column
		/// as the hash value.
		/// </summary>
		/// <param name="IncludeDefaultValues">Determines wether to include database columns
		/// whose value is equal to the default value (determined by the first argument of the
		/// Column-Attribtue</param>
		public static List<FieldDescriptor> BuildColumnValueDictionary<T>(T Object, bool IncludeDefaultValues){
			return BuildColumnValueDictionary<T>(Object, IncludeDefaultValues, true);
		}

		/// <summary>
		/// Creates a hash with the database-column-name as key and the value of the column
		/// as the hash value.
		/// </summary>
		/// <param name="IncludeDefaultValues">Determines wether to include database columns
		/// whose value is equal to the default value (determined by the first argument of the
		/// Column-Attribtue</param>
		/// <param name="IncludeReadOnlyColumns">Determines wether or so include database-columns
		/// which are marked read-only</param>
		public static List<FieldDescriptor> BuildColumnValueDictionary<T>(T Object, bool IncludeDefaultValues, bool IncludeReadOnlyColumns){
			return BuildColumnValueDictionary<T>(Object, IncludeDefaultValues, IncludeReadOnlyColumns, null);
		}

		/// <param name="IncludeDefaultValues">Determines wether to include database columns
		/// whose value is equal to the default value (determined by the first argument of the
		/// Column-Attribtue</param>
		/// <param name="IncludeReodOnlyColumns">Determines wether or so include database-columns
		/// which are marked read-only</param>
		public static List<FieldDescriptor> BuildColumnValueDictionary<T>(T Object, bool IncludeDefaultValues, bool IncludeReodOnlyColumns, GeneaOdbcCommand Cmd) {
			List<FieldDescriptor> retVal = new List<FieldDescriptor>();
			// All columns are read here, including read-only ones; the IncludeReodOnlyColumns
			// filter is applied per column below.
			Dictionary<string, PropertyInfo> columnValues = GetColumns(Object.GetType());
			// loop
			foreach(KeyValuePair<string, PropertyInfo> keyValue in columnValues){
				PropertyInfo prop = keyValue.Value;
				ColumnAttribute colAttr = getColumnAttribute(prop);
				
				/*
				 * Include read-only columns is true, or the current column is
				 * not marked read-only.
				 */
				if (IncludeReodOnlyColumns || !colAttr.IsReadOnly)
				{
					Type columnType = prop.PropertyType;
							
					object defaultVal = GetDefaultValue(prop);
					object val = keyValue.Value.GetValue(Object, null);
					if (val != null)
					{
						// Default equality uses Equals, so the default must be of the same boxed
						// type as the property; an int default never equals a long value.
						if (val.Equals(defaultVal))
						{
							/*
							 * Skip this database value, if we don't want to
							 * see the default values
							 */
							if (!IncludeDefaultValues)
							{
								continue;
							}
							
							/*
							 * If we want to include default values, for those
							 * columns being nullable we want null as the value
							 * not the default value.
							 */
							if (colAttr.IsNullable)
							{
								// Nullable columns then get null instead of the default value.
								val = null;
							}
						}

						if (columnType == typeof(byte[]))
						{
							// Binary content is sent as a positional "?" parameter; parameters are
							// added in the same order as the descriptors, so ODBC binds them by
							// position.
							byte[] contentBytes = val as byte[];
														
							// Empty byte arrays produce neither a field nor a parameter.
							if (contentBytes.Length != 0)
							{
								retVal.Add(new FieldDescriptor(keyValue.Key, "?", colAttr.ComparisonType, false));
								// Cmd must be non-null whenever a byte[] column has content; the
								// overloads that pass null rely on no such column being present.
								OdbcParameter parameter = Cmd.OdbcCommand.Parameters.Add("", OdbcType.VarBinary);
								parameter.Value = contentBytes;
							}
						}
						else
						{
							retVal.Add(new FieldDescriptor(keyValue.Key, val, colAttr.ComparisonType));
						}
					}
				}
			}
			return retVal;
		}
	}
}
