/*
 * Reads every row of five tables from an old-schema database over ODBC and hands each row, as a
 * Version0 object, to the base reader's fire methods. Load drives the whole read in a fixed order:
 * persons, marriages, towns, scanned pages, then links. Each ReadAll method is a lazy iterator, so
 * its query runs only when enumeration starts and its reader is closed only after the last row.
 * Load enumerates each table to the end before starting the next, so only one reader is open at a
 * time on the shared connection.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Collections.Generic;
using System.Text;
using Genea.ImExport.Database;
using Genea.ImExport.Database.Switch;
using Genea.Tools.Migration;

namespace DatabaseMigrator
{
    class Version0DatabaseReader : Genea.Tools.Migration.Version0.Version0Reader
    {
        /// <summary>
        /// Connection given to the constructor and used by every query below.
        /// </summary>
        private DatabaseConnection db;

        public Version0DatabaseReader(DatabaseConnection DB)
        {
            db = DB;
        }

        /// <summary>
        /// Every row is traced to the log before its event fires. Tables go one after another
        /// rather than interleaved, so each table's objects are all raised before the next table
        /// begins.
        /// </summary>
        public override void Load(MigrationStatistics Stats)
        {
            foreach (Genea.Tools.Migration.Version0.Person pers in ReadAllPersonen())
            {
                Trace.WriteLine(String.Format(LogMessages.ReadPerson, pers));
                fireReadPerson(pers);
            }
            foreach (Genea.Tools.Migration.Version0.Heirat heir in ReadAllHeiraten())
            {
                Trace.WriteLine(String.Format(LogMessages.ReadMarriage, heir));
                fireReadHeirat(heir);
            }
            foreach (Genea.Tools.Migration.Version0.Ort ort in ReadAllOrte())
            {
                Trace.WriteLine(String.Format(LogMessages.ReadTown, ort));
                fireReadOrt(ort);
            }
            foreach (Genea.Tools.Migration.Version0.GescannteSeite seite in ReadAllGescannteSeiten())
            {
                Trace.WriteLine(String.Format(LogMessages.ReadImage, seite));
                fireReadGescannteSeite(seite);
            }
            foreach (Genea.Tools.Migration.Version0.Verweis verw in ReadAllVerweise())
            {
                Trace.WriteLine(String.Format(LogMessages.ReadImageLink, verw));
                fireReadVerweis(verw);
            }
            Trace.WriteLine(LogMessages.FinishedReadingObjects);
        }

        /// <summary>
        /// Fields are read by position through the running index nr, so the assignments must follow
        /// the column order of the SELECT exactly; adding or moving a column means changing both.
        /// </summary>
        public IEnumerable<Genea.Tools.Migration.Version0.Person> ReadAllPersonen()
        {
            string sql =
            "SELECT "+
            "id, " +
            "vater_id, " +
            "mutter_id, " +
            "vorname, " +
            "nachname, " +
            "geschlecht, " +
            "geburtsdatum, " +
            "taufdatum, " +
            "geburtsort_id, " +
            "geburtsanschrift, " +
            "sterbedatum, " +
            "wohnort_id, " +
            "wohnanschrift, " +
            "beruf" +
            " FROM personen";

            // Nothing here runs when the method is called; the command is created and executed on
            // the first MoveNext of the returned sequence.
            GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, db);
            OdbcDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                // The index is reset for each row so every row starts at column 0.
                int nr = 0;
                Genea.Tools.Migration.Version0.Person p = new Genea.Tools.Migration.Version0.Person();
                p.Id = reader.GetInt64(nr++);
                p.VaterId = reader.GetInt64(nr++);
                p.MutterId = reader.GetInt64(nr++);
                p.Vorname = reader.GetString(nr++);
                p.Nachname = reader.GetString(nr++);
                p.Geschlecht = reader.GetString(nr++);
                p.Geburtsdatum = reader.GetString(nr++);
                p.Taufdatum = reader.GetString(nr++);
                p.GeburtsortId = reader.GetInt64(nr++);
                p.Geburtsanschrift = reader.GetString(nr++);
                p.Sterbedatum = reader.GetString(nr++);
                p.WohnortId = reader.GetInt64(nr++);
                p.Wohnanschrift = reader.GetString(nr++);
                p.Beruf = reader.GetString(nr++);
                yield return p;
            }
            // Reached only after the caller has enumerated every row; Load does this for each
            // table.
            reader.Close();
        }

        /// <summary>
        /// Same positional pattern: the bride and groom ids come before the date, and both surnames
        /// after marriage come last.
        /// </summary>
        public IEnumerable<Genea.Tools.Migration.Version0.Heirat> ReadAllHeiraten()
        {
            string sql =
            "SELECT "+
            "id, " +
            "braut_id, " +
            "braeutigam_id, " +
            "datum, " +
            "nachname_nach_heirat_braut, " +
            "nachname_nach_heirat_braeutigam" +
            " FROM heiraten";

            GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, db);
            OdbcDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int nr = 0;
                Genea.Tools.Migration.Version0.Heirat p = new Genea.Tools.Migration.Version0.Heirat();
                p.Id = reader.GetInt64(nr++);
                p.BrautId = reader.GetInt64(nr++);
                p.BraeutigamId = reader.GetInt64(nr++);
                p.Datum = reader.GetString(nr++);
                p.NachnameNachHeiratBraut = reader.GetString(nr++);
                p.NachnameNachHeiratBraeutigam = reader.GetString(nr++);
                yield return p;
            }
            reader.Close();
        }

        /// <summary>
        /// Town rows; the postal code column is read as a 32-bit integer while the ids are 64-bit.
        /// </summary>
        public IEnumerable<Genea.Tools.Migration.Version0.Ort> ReadAllOrte()
        {
            string sql =
            "SELECT "+
            "id, " +
            "plz, " +
            "name" +
            " FROM orte";

            GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, db);
            OdbcDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int nr = 0;
                Genea.Tools.Migration.Version0.Ort p = new Genea.Tools.Migration.Version0.Ort();
                p.Id = reader.GetInt64(nr++);
                p.PLZ = reader.GetInt32(nr++);
                p.Name = reader.GetString(nr++);
                yield return p;
            }
            reader.Close();
        }

        /// <summary>
        /// The image column is read last, after the four text and id columns, at the index nr left
        /// by them.
        /// </summary>
        public IEnumerable<Genea.Tools.Migration.Version0.GescannteSeite> ReadAllGescannteSeiten()
        {
            string sql =
            "SELECT "+
            "id, " +
            "buch_typ, " +
            "buch_nr, " +
            "seite, " +
            "bilddaten" +
            " FROM gescannte_seiten";

            GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, db);
            OdbcDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int nr = 0;
                Genea.Tools.Migration.Version0.GescannteSeite p = new Genea.Tools.Migration.Version0.GescannteSeite();
                p.Id = reader.GetInt64(nr++);
                p.Buchtyp = reader.GetString(nr++);
                p.BuchNr = reader.GetString(nr++);
                p.Seite = reader.GetString(nr++);

                //Read BLOB
                p.Bilddaten = new byte[reader.GetBytes(nr, 0, null, 0, 0)];
                // Calling GetBytes with a null buffer returns the field's length, which sized the
                // array above; the loop then copies in chunks of at most Int32.MaxValue bytes,
                // using count times Int32.MaxValue as the offset in both field and array, and
                // stops when a call returns 0. For a 5000-byte image the first call copies all
                // 5000 bytes and count becomes 1.
                int count = 0;
                while (reader.GetBytes(nr, count * Int32.MaxValue, p.Bilddaten, count * Int32.MaxValue,
                  p.Bilddaten.Length > Int32.MaxValue ? Int32.MaxValue : p.Bilddaten.Length) > 0)
                {
                    count++;
                }
                yield return p;
            }
            reader.Close();
        }

        /// <summary>
        /// Link rows pair a record id with the id of a scanned page; typ is kept as text.
        /// </summary>
        public IEnumerable<Genea.Tools.Migration.Version0.Verweis> ReadAllVerweise()
        {
            string sql =
            "SELECT "+
            "id, " +
            "typ, " +
            "datensatz_id, " +
            "gescannte_seiten_id" +
            " FROM verweise";

            GeneaOdbcCommand cmd = new GeneaOdbcCommand(sql, db);
            OdbcDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
                int nr = 0;
                Genea.Tools.Migration.Version0.Verweis p = new Genea.Tools.Migration.Version0.Verweis();
                p.Id = reader.GetInt64(nr++);
                p.Typ = reader.GetString(nr++);
                p.DatensatzId = reader.GetInt64(nr++);
                p.GescannteSeiteId = reader.GetInt64(nr++);
                yield return p;
            }
            // As with the other tables, the reader is closed only once the rows are used up.
            reader.Close();
        }
    }
}
