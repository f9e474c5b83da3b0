/*
 * Wraps database failures; the ODBC constructor keeps the original exception as the inner
 * exception and classifies its message into database and SQL error types through the supplied
 * database object.
 */
using System;
using Genea.ImExport.Database.Switch;
namespace Genea.ImExport.Database
{
	public class DatabaseException : Exception
	{
		/// <summary>
		/// Only the ODBC constructor sets these; the other constructors leave both at their enum
		/// default.
		/// </summary>
		readonly DatabaseErrorTypes databaseErrorType;
		readonly SQLErrorTypes sqlErrorType;

		public DatabaseException()
			: this("")
		{

		}
		public DatabaseErrorTypes DatabaseErrorType
		{
			get
			{
				return this.databaseErrorType;
			}
		}

		public SQLErrorTypes SQLErrorType
		{
			get
			{
				return this.sqlErrorType;
			}
		}

		public DatabaseException(string Message)
			: this(Message, null)
		{
		}

		public DatabaseException(string Message, Exception InnerException)
			: base(Message, InnerException)
		{
		}

		public DatabaseException(System.Data.Odbc.OdbcException OE, Switch.Database DB)
			: base(OE.Message, OE)
		{
			// OE and DB must both be non-null, or construction throws a NullReferenceException.
			this.databaseErrorType = DB.extractErrorType(OE.Message);
			this.sqlErrorType = DB.GetSQLError(OE.Message);
		}

	}
}
