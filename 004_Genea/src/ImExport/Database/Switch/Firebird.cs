/*
 * Supplies the Firebird specifics the Database base class asks for: an ODBC connection string
 * built from the connection settings, an admin variant of the connection, creation of the database
 * file from a template, lookup of the last inserted id through a generator, and quoting rules for
 * SQL text. Prepare treats the Hostname setting as a local file path, while GetConnectionString
 * expects it to contain a colon.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace Genea.ImExport.Database.Switch
{
  /// <summary>
  /// Dient der Definition von Firebird-spezifischer Funktionalität.
  /// </summary>
  public class Firebird : Database
  {
    /// <summary>
    /// Der Konstruktor der Klasse Firebird.
    /// </summary>
    public Firebird(DatabaseConnectionSettings ConnectionSettings)
      : base(ConnectionSettings)
    {
    }

    /// <summary>
    /// Erstellt die ODBC-Verbindungszeichenfolge für Firebird-Datenbanken.
    /// </summary>
    public override string GetConnectionString()
    {
      // Hostname must hold a colon. For example, with Hostname "server:D:\db\genea.fdb" and Port
      // 4000, the port goes in before the first colon, giving "server/4000:D:\db\genea.fdb". A
      // Port of 0 leaves the text unchanged.
      int colonIndex = -1;
      colonIndex = connectionSettings.Hostname.IndexOf(':');
      if (colonIndex == -1)
        throw new InvalidOperationException("Fehlerhafte Eingabe im Einstellungen-Dialog");

      string hostname;
      if (connectionSettings.Port != 0)
        hostname = connectionSettings.Hostname.Insert(colonIndex, "/" + connectionSettings.Port.ToString());
      else
        hostname = connectionSettings.Hostname;

      return "DRIVER=Firebird/InterBase(r) driver;UID=" + connectionSettings.Username +
        ";PWD=" + connectionSettings.Password + ";DBNAME=" + connectionSettings.Database +
        ";DATABASE=" + hostname +
        ";Charset=UTF8;"
        ;
    }

    public override Database CreateAdminConnection()
    {
      // Takes the current settings, puts fixed administrator credentials in place of user name and
      // password, and wraps them in a new Firebird instance.
      DatabaseConnectionSettings AdminConnectionSettings = this.connectionSettings;
      AdminConnectionSettings.Username = "sysdba";
      AdminConnectionSettings.Password = "masterkey";
      return new Firebird(AdminConnectionSettings);
    }

    /// <summary>
    /// Erstellt ggf. die Datenbankdatei, sofern sie noch nicht existiert.
    /// </summary>
    public override void Prepare()
    {
      string DatabaseFile = connectionSettings.Hostname;
      // When the file is missing, the empty template genea.fdb from the application's startup
      // folder is copied there; if that template is also missing, a FileNotFoundException ends
      // preparation.
      if (!File.Exists(DatabaseFile))
      {
        Trace.WriteLine(String.Format(LogMessages.DBFileDoesntExist, DatabaseFile), TraceCategories.Database);
        string SourceDatabaseFile = Path.Combine(Application.StartupPath, "genea.fdb");
        if (!File.Exists(SourceDatabaseFile))
        {
          Trace.WriteLine(String.Format(LogMessages.DBSourceFileNotFound, SourceDatabaseFile), TraceCategories.Database);
          throw new FileNotFoundException(LibMessages.NoEmptyFBDB);
        }
        else
        {
          // The target folder is created first because File.Copy does not create directories.
          DirectoryInfo DatabaseDirectory = new FileInfo(DatabaseFile).Directory;
          if (!DatabaseDirectory.Exists)
            DatabaseDirectory.Create();
          File.Copy(SourceDatabaseFile, DatabaseFile);
          Trace.WriteLine(String.Format(LogMessages.DBSourceFileCopied, SourceDatabaseFile), TraceCategories.Database);
        }
      }
      else
        Trace.WriteLine(String.Format(LogMessages.DBFileExists, DatabaseFile), TraceCategories.Database);
    }

    public override string CreateSelectLastInsertIdCommand(string TableName)
    {
      // gen_id with step 0 reads the generator's current value without advancing it; for table
      // "events" this yields "SELECT gen_id(GEN_events_ID, 0) FROM events;".
      string GeneratorName = "GEN_" + TableName + "_ID";
      return "SELECT gen_id(" + GeneratorName + ", 0) FROM " + TableName + ";";
    }

    protected override string escapeValueString(string ValueString)
    {
      // Doubles each single quote, so O'Brien becomes O''Brien inside a quoted literal.
      return ValueString.Replace(ValueDelimiter, ValueDelimiter + ValueDelimiter);
    }

    /// <summary>
    /// Empty delimiters leave table and column names unquoted.
    /// </summary>
    public override string TableNameDelimiter
    {
      get
      {
        return "";
      }
    }

    public override string ColumnNameDelimiter
    {
      get
      {
        return "";
      }
    }

    public override string ValueDelimiter
    {
      get
      {
        return @"'";
      }
    }
  }
}
