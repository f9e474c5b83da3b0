using System.Data.Odbc;
using System;
using Genea;

namespace Genea.ImExport.Database.Switch
{
	/// <summary>
	/// A database command.
	/// </summary>
	public class GeneaOdbcCommand
	{
		#region Fields

		private OdbcCommand odbcCommand;
		
		private DatabaseConnection verbindung;
		
		#endregion
		
		#region Constructor

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="SQLString">The SQL command to execute.</param>
		/// <param name="Verbindung">The database connection to use.</param>
		public GeneaOdbcCommand(string SQLString, DatabaseConnection Verbindung)
		{
			// The command takes the ODBC connection at creation; the wrapper is tied to that
			// connection.
			odbcCommand = new OdbcCommand(SQLString, Verbindung.OdbcConnection);
			verbindung = Verbindung;
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Executes an command.
		/// </summary>
		/// <returns>The number of changed rows.</returns>
		public int ExecuteNonQuery()
		{
			// Checks that the connection and command text are set before any call reaches the
			// driver.
			Pruefe();
			try
			{
				return odbcCommand.ExecuteNonQuery();
			}
			catch (OdbcException exc)
			{
				// ODBC errors are wrapped with the database so the error type can be classified.
				DatabaseException newExc = new DatabaseException(exc, verbindung.Database);
                // May throw IncompatibleDatabaseStructureException instead, in which case the
                // wrapped exception is never thrown directly.
                checkForIncompatibleDBStructure(newExc);
				throw newExc;
			}
			catch (InvalidOperationException)				
			{
				throw;
			}
		}

		/// <summary>
		/// Executes an command.
		/// </summary>
		/// <returns>The first column of the first row in the result set, or a null reference if the result set is empty.</returns>
		public object ExecuteScalar()
		{
			Pruefe();
			try
			{
				return odbcCommand.ExecuteScalar();
			}
			catch (OdbcException exc)
			{
				DatabaseException newExc = new DatabaseException(exc, verbindung.Database);
                checkForIncompatibleDBStructure(newExc);
				throw newExc;
			}
			catch (InvalidOperationException)				
			{
				throw;
			}
		}
		
		/// <summary>
		/// Executes an command.
		/// </summary>
		/// <returns>Information about the database table (the database table information).</returns>
		public OdbcDataReader ExecuteReader()
		{
			Pruefe();
			
			try
			{
				// The reader is returned open; the caller must close it.
				return odbcCommand.ExecuteReader();
			}
			catch (InvalidOperationException)				
			{
				throw;
			}
			catch (OdbcException exc)
			{
				DatabaseException newExc = new DatabaseException(exc, verbindung.Database);
                checkForIncompatibleDBStructure(newExc);
				throw newExc;
			}
		}

        /// <summary>
        /// Checks if an exception is thrown because of an incompatible database structure
        /// and if the database structure is not compatible, an
        /// <see cref="IncompatibleDatabaseStructureException"/> is thrown.
        /// </summary>
        /// <param name="dbe">The database exception to check.</param>
        /// <exception cref="IncompatibleDatabaseStructureException">The database structure is not compatible
        /// with this version of the program.</exception>
        private void checkForIncompatibleDBStructure(DatabaseException dbe)
        {
            // Only an unknown-column error in the program's own database signals an old schema
            // that needs migration.
            if (dbe.DatabaseErrorType == DatabaseErrorTypes.SQLError &&
                dbe.SQLErrorType == SQLErrorTypes.UnknownColumn)
            {
                System.Diagnostics.Trace.WriteLine(LogMessages.IncompatibleDBStructureMigrationNeeded, TraceCategories.Database);
                throw new IncompatibleDatabaseStructureException("Incompatible Database Structure; Migration needed", dbe);
            }
        }
		
		/// <summary>
		/// Check if command and database connection are set up correctly
		/// (=> not null).
		/// </summary>
		private void Pruefe()
		{
			// The CommandText check runs after the constructor; a command swapped in through
			// OdbcCommand is checked again here.
			if (verbindung == null || odbcCommand.CommandText == null)
				throw new InvalidOperationException("SQLString oder Verbindung darf nicht gleich null sein");
		}
		
		#endregion
		
		#region Properties

		/// <summary>
		/// Gets or sets the command text that is executed.
		/// </summary>
		public string CommandText
		{
			get
			{
				return odbcCommand.CommandText;
			}
			set
			{
				odbcCommand.CommandText = value;
			}
		}

		/// <summary>
		/// This transaction must be committed or rolled back before the command is executed.
		/// </summary>
		public OdbcTransaction Transaction
		{
			get
			{
				return odbcCommand.Transaction;
			}
			set
			{
				odbcCommand.Transaction = value;
			}
		}
		
		/// <summary>
		/// Gets or sets the underlying ODBC command.
		/// </summary>
		public OdbcCommand OdbcCommand
		{
			get
			{
				return odbcCommand;
			}
			set
			{
				// Replacing the command keeps the stored connection, which Pruefe and error
				// wrapping still use.
				odbcCommand = value;
			}
		}
		#endregion
	}
}
