/*
 * Callback signature carrying the sender and the connection's new state.
 */
namespace Genea.ImExport.Database
{
	public delegate void DatabaseStateChangeHandler(object sender, DatabaseConnectionState newState);
}
