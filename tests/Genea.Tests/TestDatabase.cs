using System;
using System.Data.Odbc;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;
using Genea.Tools.Database;
using Xunit;

namespace Genea.Tests
{
    /// <summary>
    /// The test database (127.0.0.1, genea/test, database GENEA_TEST_DB or "genea", type mysql),
    /// connected and registered once with DatenbankInitialisierung as the programs do.
    /// Test classes using it carry [Collection(TestDatabase.Collection)], so they never run at
    /// the same time on the one connection.
    /// </summary>
    public static class TestDatabase
    {
        public const string Collection = "Database";

        private static readonly object sync = new object();
        private static DatabaseConnection connection;
        private static int imExporterId;

        public static DatabaseConnectionSettings Settings
        {
            get
            {
                string db = Environment.GetEnvironmentVariable("GENEA_TEST_DB");
                return new DatabaseConnectionSettings("127.0.0.1", 3306, "genea", "test", string.IsNullOrEmpty(db) ? "genea" : db);
            }
        }

        public static DatabaseConnection Connection
        {
            get
            {
                lock (sync)
                {
                    if (connection == null)
                    {
                        DatabaseConnection c = new DatabaseConnection(new OdbcConnection(), Genea.ImExport.Database.Switch.Database.GetDatabase("mysql", Settings));
                        c.Connect();
                        imExporterId = DatenbankInitialisierung.ImExporterInitialisieren("Test", c);
                        connection = c;
                    }
                    return connection;
                }
            }
        }

        /// <summary>The id of the registered ImExporterSet.</summary>
        public static int ImExporterId
        {
            get { return Connection == null ? 0 : imExporterId; }
        }
    }

    [CollectionDefinition(TestDatabase.Collection, DisableParallelization = true)]
    public class TestDatabaseCollection { }
}
