using System;
using Genea;
using System.Diagnostics;
using System.Collections.Generic;
using System.Reflection;
using Genea.ImExport.Database.Switch;
using System.Data.Odbc;

namespace Genea.ImExport.Database
{
	/// <summary>
	/// Verwaltet das Importieren von Objekten von der Datenbank nach DotNet.
	/// </summary>
	public class DatabaseImporter<T> : ObjectImporter<T>
	where T: IImExportable<T>
	{
		private DatabaseConnection dbConnection;
		private readonly string tableName;
		/// <summary>
		/// The columns of T and of all its classes, which share T's table.
		/// </summary>
		private readonly List<string> columns = new List<string>();

		public DatabaseImporter(DatabaseConnection DBConnection)
		{
			dbConnection = DBConnection;
			tableName = DatabaseMetadataReader.GetTableName(typeof(T));
			foreach (Type type in typeof(T).Assembly.GetTypes())
			{
				if (type.IsAbstract || !typeof(T).IsAssignableFrom(type)) continue;
				foreach (string column in DatabaseMetadataReader.GetColumns(type, false).Keys)
				{
					if (!columns.Contains(column)) columns.Add(column);
				}
			}
		}

		protected DatabaseConnection DatenbankVerbindung
		{
			get { return dbConnection; }
		}

		public override long GetObjectCount()
		{
			string sql = DatenbankVerbindung.Database.CreateSelectCountCommand(tableName, null);
			return Convert.ToInt64(executeScalar(sql, new GeneaOdbcCommand(sql, DatenbankVerbindung)));
		}

		public override IEnumerable<long> LoadAllObjectIds()
		{
			string sql = DatenbankVerbindung.Database.CreateSelectCommand(new string[] { "id" }, tableName, null);
			return loadIds(sql, new GeneaOdbcCommand(sql, DatenbankVerbindung));
		}

		public override long GetSimilarObjectCount(T O)
		{
			GeneaOdbcCommand cmd = new GeneaOdbcCommand("", DatenbankVerbindung);
			List<FieldDescriptor> wheres = DatabaseMetadataReader.BuildColumnValueDictionary<T>(O, false, true, cmd);
			string sql = DatenbankVerbindung.Database.CreateSelectCountCommand(DatabaseMetadataReader.GetTableName<T>(O), wheres);
			return Convert.ToInt64(executeScalar(sql, cmd));
		}

		public override IEnumerable<long> LoadSimilarObjectIds(T O)
		{
			GeneaOdbcCommand cmd = new GeneaOdbcCommand("", DatenbankVerbindung);
			List<FieldDescriptor> wheres = DatabaseMetadataReader.BuildColumnValueDictionary<T>(O, false, true, cmd);
			string sql = DatenbankVerbindung.Database.CreateSelectCommand(new string[] { "id" }, DatabaseMetadataReader.GetTableName<T>(O), wheres);
			return loadIds(sql, cmd);
		}

		/// <summary>
		/// Loads the object with the given id. For a base type with a SubclassSelector the columns
		/// of all its classes are read and the selector chooses the class to create.
		/// </summary>
		public override T LoadObject(long LocalId)
		{
			string sql = DatenbankVerbindung.Database.CreateSelectCommand(columns.ToArray(), tableName, null) + " WHERE id = ?";
			Trace.WriteLine(sql, TraceCategories.SQL);

			GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, DatenbankVerbindung);
			cmd.OdbcCommand.Parameters.Add("", OdbcType.BigInt).Value = LocalId;
			OdbcDataReader reader = cmd.ExecuteReader();
			try
			{
				// No such row: the manager's callers check for null.
				if (!reader.Read()) return default(T);

				Type concreteType = typeof(T);
				SubclassSelectorAttribute[] attrs = typeof(T).GetCustomAttributes(typeof(SubclassSelectorAttribute), true) as SubclassSelectorAttribute[];
				if (attrs.Length != 0)
				{
					concreteType = attrs[0].Selector.GetSubclass(reader);
				}
				T obj = (T)Activator.CreateInstance(concreteType, true);

				// Firebird returns the names in upper case, and "type" and "date" are written
				// with quotes in the attributes.
				Dictionary<string, PropertyInfo> properties = new Dictionary<string, PropertyInfo>();
				foreach (KeyValuePair<string, PropertyInfo> column in DatabaseMetadataReader.GetColumns(concreteType, false))
				{
					properties.Add(column.Key.Replace("\"", "").ToLowerInvariant(), column.Value);
				}

				for (int i = 0; i < reader.FieldCount; i++)
				{
					PropertyInfo prop;
					if (!properties.TryGetValue(reader.GetName(i).ToLowerInvariant(), out prop) || !prop.CanWrite) continue;

					object val;
					if (reader.IsDBNull(i))
					{
						val = DatabaseMetadataReader.GetDefaultValue(prop);
					}
					else if (prop.PropertyType.IsEnum)
					{
						val = Enum.Parse(prop.PropertyType, reader.GetValue(i).ToString().Trim());
					}
					else
					{
						val = Convert.ChangeType(reader.GetValue(i), prop.PropertyType);
					}
					prop.SetValue(obj, val, null);
				}
				obj.Id = LocalId;
				return obj;
			}
			finally
			{
				reader.Close();
			}
		}

		public override bool ObjectAlreadySaved(long LocalId)
		{
			if (LocalId == 0) return false;
			string sql = DatenbankVerbindung.Database.CreateSelectCountCommand(tableName, null) + " WHERE id = ?";
			GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, DatenbankVerbindung);
			cmd.OdbcCommand.Parameters.Add("", OdbcType.BigInt).Value = LocalId;
			return Convert.ToInt64(executeScalar(sql, cmd)) > 0;
		}

		public override bool SourceAvailable
		{
			get { return DatenbankVerbindung.State == DatabaseConnectionState.Open; }
		}

		private object executeScalar(string SQLStatement, GeneaOdbcCommand Cmd)
		{
			Trace.WriteLine(SQLStatement, TraceCategories.SQL);
			Cmd.CommandText = SQLStatement;
			return Cmd.ExecuteScalar();
		}

		/// <summary>
		/// The ids are read completely before they are returned, so that loading the objects
		/// doesn't need a second open reader.
		/// </summary>
		private IEnumerable<long> loadIds(string SQLStatement, GeneaOdbcCommand Cmd)
		{
			Trace.WriteLine(SQLStatement, TraceCategories.SQL);
			Cmd.CommandText = SQLStatement;
			List<long> ids = new List<long>();
			OdbcDataReader reader = Cmd.ExecuteReader();
			while (reader.Read())
			{
				ids.Add(Convert.ToInt64(reader.GetValue(0)));
			}
			reader.Close();
			return ids;
		}
	}
}
