using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Text.RegularExpressions;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;
using Genea.Tools.Database;

namespace Genea.Tests
{
    /// <summary>
    /// Databases of their own beside the test database (its name plus a suffix), for jobs that
    /// delete or fill a whole database: a restore, a migration, an old version-0 database.
    /// </summary>
    internal static class ScratchDatabase
    {
        private static readonly Dictionary<string, KeyValuePair<DatabaseConnection, int>> registered = new Dictionary<string, KeyValuePair<DatabaseConnection, int>>();

        /// <summary>An empty database (dropped and created again), connected.</summary>
        public static DatabaseConnection Create(string Suffix, string Ddl)
        {
            DatabaseConnectionSettings s = TestDatabase.Settings;
            s.Database += "_" + Suffix;
            Execute(TestDatabase.Connection, "DROP DATABASE IF EXISTS " + s.Database);
            Execute(TestDatabase.Connection, "CREATE DATABASE " + s.Database + " CHARACTER SET utf8mb4");
            DatabaseConnection c = new DatabaseConnection(new OdbcConnection(), Genea.ImExport.Database.Switch.Database.GetDatabase("mysql", s));
            c.Connect();
            foreach (string statement in Regex.Split(Regex.Replace(Ddl, "^--.*$", "", RegexOptions.Multiline), @";\s*$", RegexOptions.Multiline))
                if (statement.Trim().Length > 0)
                    Execute(c, statement);
            return c;
        }

        /// <summary>
        /// A database with Genea's schema, created and registered once per test run, emptied
        /// through the manager by the callers as the programs do.
        /// </summary>
        public static int Registered(string Suffix)
        {
            lock (registered)
            {
                if (!registered.ContainsKey(Suffix))
                {
                    string dir = AppDomain.CurrentDomain.BaseDirectory;
                    while (!Directory.Exists(Path.Combine(dir, "004_Genea")))
                        dir = Path.GetDirectoryName(dir);
                    DatabaseConnection c = Create(Suffix, File.ReadAllText(Path.Combine(dir, "004_Genea/sql/genea-mysql.sql")));
                    registered.Add(Suffix, new KeyValuePair<DatabaseConnection, int>(c, DatenbankInitialisierung.ImExporterInitialisieren(Suffix, c)));
                }
                return registered[Suffix].Value;
            }
        }

        public static DatabaseConnection Connection(string Suffix)
        {
            Registered(Suffix);
            return registered[Suffix].Key;
        }

        public static void Execute(DatabaseConnection Db, string Sql, params object[] Values)
        {
            OdbcCommand cmd = new OdbcCommand(Sql, Db.OdbcConnection);
            foreach (object v in Values)
                cmd.Parameters.AddWithValue("", v);
            cmd.ExecuteNonQuery();
        }

        /// <summary>The rows of a query, columns joined by ", ", rows sorted.</summary>
        public static List<string> Rows(DatabaseConnection Db, string Sql)
        {
            List<string> rows = new List<string>();
            using (OdbcDataReader r = new OdbcCommand(Sql, Db.OdbcConnection).ExecuteReader())
                while (r.Read())
                {
                    string[] cols = new string[r.FieldCount];
                    for (int i = 0; i < cols.Length; i++) cols[i] = Convert.ToString(r.GetValue(i));
                    rows.Add(string.Join(", ", cols));
                }
            rows.Sort(StringComparer.Ordinal);
            return rows;
        }
    }
}
