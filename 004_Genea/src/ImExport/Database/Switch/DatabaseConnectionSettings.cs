/*
 * Holds the host, port, user name, password and database name needed to open a database
 * connection. Being a struct, it is copied on each assignment or argument pass, so changing a
 * property on a copy leaves the original unchanged; a default instance has null strings and port
 * 0.
 */
namespace Genea.ImExport.Database.Switch {
	public struct DatabaseConnectionSettings {
		string hostname, username, password, database;
		int port;
		
		public DatabaseConnectionSettings(string Hostname, int Port,
		                                  string Username, string Password,
		                                  string Database) {
			hostname = Hostname;
			port = Port;
			username = Username;
			password = Password;
			database = Database;
		}
		
		public string Hostname {
			get { return this.hostname; }
			set { this.hostname = value; }
		}
		public int Port {
			get { return this.port; }
			set { this.port = value; }
		}
		public string Username {
			get { return this.username; }
			set { this.username = value; }
		}
		public string Password {
			get { return this.password; }
			set { this.password = value; }
		}
		public string Database {
			get { return this.database; }
			set { this.database = value; }
		}
	}
}
