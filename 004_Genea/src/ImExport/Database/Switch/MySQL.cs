using System;

namespace Genea.ImExport.Database.Switch
{
	/// <summary>
	/// Access to a MySQL database.
	/// </summary>
	public class MySQL : Database
	{
		#region Constructor
		
		public MySQL(DatabaseConnectionSettings ConnectionSettings)
			: base(ConnectionSettings)
		{}
		#endregion
		
		#region Methods
		
		/// <summary>
		/// Get the MySQL ODBC connection string.
		/// </summary>
		/// <returns>An string used for an ODBC connection.</returns>
		public override string GetConnectionString()
		{
			// Settings go into the string unescaped, so a ';' in a value would split it into
			// separate keys.
			return "DRIVER={MySQL ODBC 3.51 Driver};"
				+ "SERVER=" + connectionSettings.Hostname + ";"
				+ "PORT=" + connectionSettings.Port.ToString() + ";"
				+ "DATABASE=" + connectionSettings.Database + ";"
				+ "UID=" + connectionSettings.Username + ";"
				+ "PASSWORD=" + connectionSettings.Password + ";"
				+ "OPTION=3;";
		}

		/// <summary>
		/// For now, not implemented.
		/// </summary>
		/// <exception cref="InvalidOperationException">Not implemented.</exception>
		public override Database CreateAdminConnection()
		{
			throw new InvalidOperationException("Currently no MySQL support");
		}

		/// <summary>
		/// Create a command to select an automatic increased id.
		/// </summary>
		/// <param name="TableName">The name of the table to generate the command for.</param>
		/// <returns>A string containing a command to get an automatic increased id.</returns>
		public override string CreateSelectLastInsertIdCommand(string TableName)
		{
			// LAST_INSERT_ID() holds per connection, so it must run on the connection that did the
			// insert.
			return "SELECT LAST_INSERT_ID() FROM " + escapeTableName(TableName);
		}

		/// <summary>
		/// Escape values in values strings.
		/// For example <c>'</c> with <c>\'</c>, because it's impossible to use <c>'''</c>
		/// with MySQL or at least <c>''</c> which does seem to follow
		/// the SQL-92-standard but not the MySQL-standard.
		/// </summary>
		/// <param name="ValueString">The current value string.</param>
		/// <returns>The new value string, escaped.</returns>
		protected override string escapeValueString(string ValueString)
		{
			// Backslashes are doubled first; otherwise the backslash added before each quote would
			// itself be doubled. Example: a\'b becomes a\\\'b.
			return ValueString.Replace(@"\", @"\\").Replace(ValueDelimiter, @"\"+ValueDelimiter);
		}

		/// <summary>
		/// Returns SQL syntax for the delimiter of table names:
		/// string \" in SQL-92, string \` in MySQL.
		/// </summary>
		/// <returns>The SQL syntax for the table name delimiter.</returns>
		public override string TableNameDelimiter
		{
			get
			{
				return "`";
			}
		}

		/// <summary>
		/// Returns SQL syntax for the delimiter of column names:
		/// string \" in SQL-92, string \` in MySQL.
		/// </summary>
		/// <returns>The SQL syntax for the column name delimiter.</returns>
		public override string ColumnNameDelimiter
		{
			get
			{
				return "`";
			}
		}

		/// <summary>
		/// Gets the character to delimit values in value strings (normally ' or ").
		/// </summary>
		/// <returns>Returns the stringdelimiter normally ' or " in MySQL.</returns>
		public override string ValueDelimiter
		{
			get
			{
				return "'";
			}
		}
		#endregion
	}
}
