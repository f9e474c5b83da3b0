using System;
using System.Data.Odbc;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Genea.ImExport.Database.Switch;

namespace Genea.ImExport.Database
{
	public class DatabaseConnection
	{
		private readonly OdbcConnection odbcConnection;
		private DatabaseConnectionState state;
		
		
		private readonly Switch.Database database;

		public event DatabaseStateChangeHandler StateChange;
		
		public DatabaseConnection(OdbcConnection odbcConnection, Switch.Database Datenbank)
		{
			this.odbcConnection = odbcConnection;
			state = DatabaseConnectionState.Closed;
			
			database = Datenbank;
		}

		/// <summary>
		/// This function connects to the database and returns to the caller
		/// once the connection has been opened. In order to get informed about
		/// the state of the connection, one should check the State-Property or
		/// register at the StateChange event.
		///
		/// After the constructor has been called the connection is in the
		/// Closed state. After a successful connect the StateChange event is
		/// fired with the Open state. Odbc errors are passed on as a
		/// DatabaseException.
		/// </summary>
		public void Connect()
		{
			try
			{
				// Prepare runs before the connection string is read so that the string reflects
				// any setup it does.
				database.Prepare();
				string connectionString = database.GetConnectionString();
				
				// Only the masked string is traced; the unmasked one goes to the connection.
				Trace.WriteLine(string.Format(LogMessages.DBConnectionString, hidePassword(connectionString)), TraceCategories.Database);
				odbcConnection.ConnectionString = connectionString;
				// this point is where the connection really takes place and
				// this statement is the one which takes much time.
				odbcConnection.Open();
				// State becomes Open and the event fires only after Open returns; if Open throws,
				// state stays unchanged and no event fires.
				state = DatabaseConnectionState.Open;
				fireStateChangeEvent(state);
			}
			catch (OdbcException ex)
			{
				// OdbcException is wrapped together with the database description; other exception
				// types pass through unwrapped.
				throw new DatabaseException(ex, Database);
			}
		}

		/// <summary>
		/// Returns the connection string with the password values masked,
		/// so that it can be written to the trace.
		/// </summary>
		private static string hidePassword(string ConnectionString)
		{
			if (ConnectionString == null)
			{
				return null;
			}
			// Masks both plain values up to the next semicolon and braced values, which may
			// contain semicolons; e.g. "Pwd={a;b};Uid=x" becomes "Pwd=***;Uid=x".
			return Regex.Replace(ConnectionString, @"(pwd|password)\s*=\s*(\{[^}]*\}|[^;]*)", "$1=***", RegexOptions.IgnoreCase);
		}
		
		/// <summary>
		/// Closes this database connection
		/// </summary>
		public void Close()
		{
			// The event fires even when the connection was never opened.
			odbcConnection.Close();
			state = DatabaseConnectionState.Closed;
			fireStateChangeEvent(state);
		}

		public OdbcConnection OdbcConnection{
			get {return odbcConnection;}
		}
		
		public Switch.Database Database{
			get {return database;}
		}

		/// <summary>
		/// Property to allow read access to the current state of the database
		/// connection. This property can be used to determine if this database
		/// connection has finished connecting.
		/// </summary>
		public DatabaseConnectionState State{
			get {return state;}
		}
		
		/// <summary>
		/// Fires the StateChange-Event. The Thread-Safeness of this method
		/// relies on the caller-Thread. If this method is called from another
		/// Thread than the event-handlers are assigned to, these event handlers
		/// (and their ref-counting) may be in race conditions. This is very unlikely
		/// to happen, since the StateChange-event will mostly be called in the
		/// Constructor-Thread of the callers object and the GUI
		/// will mostly assign event-handlers in the same Thread
		/// (the event handlers will be assigned in the constructors of the
		/// DialogBoxes, when the DialogBoxes are created by the constructor of
		/// the Mainwindow-Object)
		/// </summary>
		protected void fireStateChangeEvent(DatabaseConnectionState state)
		{
			Trace.WriteLine(string.Format(LogMessages.DBStateChanged, state), TraceCategories.Database);

			// Copying StateChange to a local first would keep a handler removed between the check
			// and the call from causing a NullReferenceException.
			if (StateChange != null)
			{
				StateChange(this, state);
			}
		}
	}
}
