/*
 * Saves, updates and deletes objects of type T in one database table over ODBC, building the SQL
 * text through the connection's Database helper. The table name is read once from T's metadata in
 * the constructor and used by every statement. CreateObject and UpdateObject first create an empty
 * command and hand it to DatabaseMetadataReader together with the object, then put the SQL on that
 * same command and run it through ExecuteSQLStatement. The "id" column identifies rows throughout,
 * and an id of 0 marks an object that has not been stored yet.
 */
using System;
using Genea;
using System.Diagnostics;
using System.Collections.Generic;
using Genea.ImExport.Database.Switch;
using System.Data.Odbc;

namespace Genea.ImExport.Database
{
	/// <summary>
	/// Verwaltet das Exportieren von Objekten von DotNet zur Datenbank.
	/// </summary>
	public class DatabaseExporter<T> : ObjectExporter<T>
	where T: IImExportable<T>
	{
		private DatabaseConnection dbConnection;
		/// <summary>
		/// Resolved from T's type metadata when the exporter is built and never changed afterwards.
		/// </summary>
		private readonly string tableName;

		public DatabaseExporter(DatabaseConnection DBConnection)
		{
			dbConnection = DBConnection;
			tableName = DatabaseMetadataReader.GetTableName(typeof(T));
		}
		
		/// <summary>
		/// Every method reaches the connection through this accessor, not through the field.
		/// </summary>
		protected DatabaseConnection DatenbankVerbindung
		{
			get { return dbConnection; }
		}
		
		public override bool ObjectAlreadySaved(long LocalId)
		{
			// An id of 0 can't belong to a stored row, so no query is run.
			if (LocalId == 0) return false;
			List<Switch.FieldDescriptor> wheres = new List<Switch.FieldDescriptor>();
			wheres.Add(new FieldDescriptor("id", LocalId));
			
			string sql = DatenbankVerbindung.Database.CreateSelectCountCommand(tableName, wheres);
			GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, DatenbankVerbindung);
			
			// The scalar is the row count for this id, so any count above zero means saved.
			long result = Convert.ToInt64(cmd.ExecuteScalar());
			return result > 0;
		}
		
		public override bool SourceAvailable
		{
			get { 
				// Only the Open state counts as available; Closed gives false.
				if (DatenbankVerbindung.State == DatabaseConnectionState.Open)
					return true;
				else
					return false;
			}
		}
		
		public override long CreateObject(T Object)
		{
			long id = Object.Id;
			
			Trace.WriteLine(string.Format(Genea.LogMessages.DBExporterCreateObject, id, Object.GetType()), TraceCategories.Database);
			
			// The command starts with empty text because the metadata reader needs it before the
			// SQL exists; ExecuteSQLStatement sets the text later.
			GeneaOdbcCommand cmd = new GeneaOdbcCommand("", DatenbankVerbindung);
			List<Switch.FieldDescriptor> values = DatabaseMetadataReader.BuildColumnValueDictionary<T>(Object,
			                                                                                           true,
			                                                                                           false,
			                                                                                           cmd);
			
			// A nonzero id is written into the id column; with id 0 the column is left out of the
			// insert.
			if (id != 0) {
				values.Add(new FieldDescriptor("id", id.ToString()));
			}
			
			string sql = DatenbankVerbindung.Database.CreateInsertCommand(tableName, values);
			ExecuteSQLStatement(sql, cmd);
			
			// No id was supplied, so a second query reads back the id the insert produced.
			if (id == 0) {
				cmd = new GeneaOdbcCommand(DatenbankVerbindung.Database.CreateSelectLastInsertIdCommand(tableName), DatenbankVerbindung);
				
				OdbcDataReader reader = cmd.ExecuteReader();
				reader.Read();
				// Only the first column of the first row is used.
				id = Convert.ToInt64(reader.GetValue(0));
				reader.Close();
			}
			
			return id;
		}

		public override long UpdateObject(T Object)
		{
			Trace.WriteLine(string.Format(Genea.LogMessages.DBExporterUpdateObject, Object.Id, Object.GetType()), TraceCategories.Database);
			
			// An id of 0 means the object was never stored, so it is rejected before any SQL is
			// built.
			if (Object.Id == 0) {
				throw new System.ArgumentException("can't update object with id 0", "Object");
			}
			
			GeneaOdbcCommand cmd = new GeneaOdbcCommand("", DatenbankVerbindung);
			List<Switch.FieldDescriptor> values = DatabaseMetadataReader.BuildColumnValueDictionary<T>(Object,
			                                                                                           true,
			                                                                                           false,
			                                                                                           cmd);
			
			List<Switch.FieldDescriptor> wheres = new List<Switch.FieldDescriptor>();
			wheres.Add(new FieldDescriptor("id", Object.Id.ToString()));
			
			string sql = DatenbankVerbindung.Database.CreateUpdateCommand(tableName, values, wheres);
			ExecuteSQLStatement(sql, cmd);

			// The id is returned unchanged; the affected row count from the update is not checked.
			return Object.Id;
		}

		public override void DeleteObject(long LocalId)
		{
			Trace.WriteLine(string.Format(Genea.LogMessages.DBExporterDeleteObject, LocalId, typeof(T)), TraceCategories.Database);
			
			// Same rule as for updates, but reported as InvalidOperationException.
			if (LocalId == 0) {
				throw new System.InvalidOperationException("can't delete object with id 0");
			}
			
			List<FieldDescriptor> wheres = new List<FieldDescriptor>();
			wheres.Add(new FieldDescriptor("id", LocalId));
			
			string sql = DatenbankVerbindung.Database.CreateDeleteCommand(tableName, wheres);
			ExecuteSQLStatement(sql);
		}

		public override void DeleteAllObjects()
		{
			Trace.WriteLine(string.Format(Genea.LogMessages.DBExporterDeleteAllObjectIds, typeof(T)), TraceCategories.Database);
			// Null instead of a condition list asks for a delete without any id filter.
			string sql = DatenbankVerbindung.Database.CreateDeleteCommand(tableName, null);
			ExecuteSQLStatement(sql);
		}
		
		/// <summary>
		/// Overwrites whatever text the command already had, logs the SQL under the SQL trace
		/// category and returns the affected row count.
		/// </summary>
		public int ExecuteSQLStatement(string SQLStatement, GeneaOdbcCommand GeneaOdbcCommand)
		{
			Trace.WriteLine(SQLStatement, TraceCategories.SQL);
			GeneaOdbcCommand.CommandText = SQLStatement;

			return GeneaOdbcCommand.ExecuteNonQuery();
		}

		public int ExecuteSQLStatement(string SQLStatement)
		{
			// A fresh command is built for statements that don't need the metadata reader.
			return ExecuteSQLStatement(SQLStatement, new GeneaOdbcCommand(SQLStatement, DatenbankVerbindung));
		}
	}
}
