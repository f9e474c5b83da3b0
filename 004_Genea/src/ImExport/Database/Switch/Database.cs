using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Genea.ImExport.Database.Switch;

///<summary>
/// Summary of Database.
///</summary>
public abstract class Database
{
    /// <summary>
    /// Stores connection settings, such as host, user id, password, ...
    /// </summary>
    protected DatabaseConnectionSettings connectionSettings;

    private static Dictionary<string, System.Type> registeredDatabases;

    /// <summary>
    /// Delimiter for escaping table names, provided by derived classes.
    /// </summary>
    public abstract string TableNameDelimiter
    {
        get;
    }

    /// <summary>
    /// Delimiter for escaping column names, provided by derived classes.
    /// </summary>
    public abstract string ColumnNameDelimiter
    {
        get;
    }

    /// <summary>
    /// Delimiter for escaping a value string, provided by derived classes.
    /// </summary>
    public abstract string ValueDelimiter
    {
        get;
    }

    #region Static Constructor & subscibed databases

    /// <summary>
    /// Initializes the list of registered Database subclasses.
    /// </summary>
    static Database()
    {
        // Keys are case-sensitive names accepted by GetDatabase.
        registeredDatabases = new Dictionary<string, System.Type>();

        registeredDatabases.Add("mysql", typeof(MySQL));
        registeredDatabases.Add("firebird", typeof(Firebird));
    }

    #endregion Static Constructor & subscibed databases

    /// <summary>
    /// Default constructor. Use if no connection is desired.
    /// </summary>
    protected Database() { }

    /// <summary>
    /// Overloaded constructor. Use for connection to a specific database or server.
    /// </summary>
    /// <param name="ConnectionSettings">Settings for the connection to the server.</param>
    protected Database(DatabaseConnectionSettings ConnectionSettings)
        : this()
    {
        this.connectionSettings = ConnectionSettings;
    }

    /// <summary>
    /// Returns an instance of a specific class registered in this.registeredDatabases[Name]. This
    /// enables an easy switching between different database implementations.
    /// </summary>
    /// <param name="Name">The name of a registered database. e.g. "mysql" or "firebird"</param>
    public static Database GetDatabase(string Name, DatabaseConnectionSettings ConnectionSettings)
    {
        System.Type _type = registeredDatabases[Name];
        return Activator.CreateInstance(_type, new object[] { ConnectionSettings }) as Database;
    }

    /// <summary>
    /// Creates escaped table names with custom delimiters.
    /// </summary>
    /// <param name="TableName">Unescaped table name</param>
    protected string escapeTableName(string TableName)
    {
        return TableNameDelimiter + TableName + TableNameDelimiter;
    }

    /// <summary>
    /// For example, with a delimiter of ` the name "type" (in double quotes) becomes `type`. With
    /// an empty delimiter it keeps its double quotes.
    /// </summary>
    protected string escapeColumnName(string ColumnName)
    {
        // "type" and "date" are written with Firebird's quotes; other delimiters replace them.
        if (ColumnNameDelimiter.Length != 0) ColumnName = ColumnName.Replace("\"", "");
        return ColumnNameDelimiter + ColumnName + ColumnNameDelimiter;
    }

    /// <summary>
    /// Null becomes the unquoted SQL keyword null. Any other value is written through ToString,
    /// escaped and wrapped.
    /// </summary>
    protected string escapeValue(object val)
    {
        if (val == null)
        {
            return "null";
        }
        return ValueDelimiter + escapeValueString(val.ToString()) + ValueDelimiter;
    }

    protected abstract string escapeValueString(string ValueString);

    /// <summary>
    /// When EscapeValue is false the text is still escaped but written without delimiters.
    /// </summary>
    protected string escapeValue(FieldDescriptor Desc)
    {
        if (Desc.Value == null)
        {
            return "null";
        }

        string val = escapeValueString(Desc.Value.ToString());

        if (Desc.EscapeValue)
        {
            return ValueDelimiter + val + ValueDelimiter;
        }
        return val;
    }

    protected string getColumnList(string[] Columns)
    {
        string[] tmp = new string[Columns.Length];
        for (int i = 0; i < tmp.Length; i++)
        {
            tmp[i] = escapeColumnName(Columns[i]);
        }
        return string.Join(", ", tmp);
    }

    /// <summary>
    /// Uses the first bracketed alphanumeric token. For example, "[08004]" gives
    /// DatabaseNotAvailable, and a message without brackets gives UnknownError.
    /// </summary>
    public DatabaseErrorTypes extractErrorType(string ErrorMessage)
    {
        Regex regex = new("\\[([a-zA-Z0-9]+)\\]");
        Match match = regex.Match(ErrorMessage);
        string code = match.Groups[1].Value;

        switch (code)
        {
            case "42S02": return DatabaseErrorTypes.SQLError;
            case "08004": return DatabaseErrorTypes.DatabaseNotAvailable;
            default: return DatabaseErrorTypes.UnknownError;
        }
    }

    /// <summary>
    /// Evaluates an error message thrown by the database and
    /// determines what SQL error occurred.
    /// </summary>
    /// <param name="ErrorMessage">Error message thrown by database connection as ex.Message.</param>
    public SQLErrorTypes GetSQLError(string ErrorMessage)
    {
        // A missing code counts as 0 and gives UnknownError. A digit run outside int range makes
        // int.Parse throw OverflowException.
        Regex regex = new("SQL error code = (-?\\d+)");
        Match match = regex.Match(ErrorMessage);
        string errorCode = match.Groups[1].Value;

        int code;
        if (string.IsNullOrEmpty(errorCode))
        {
            code = 0;
        }
        else
        {
            code = int.Parse(match.Groups[1].Value);
        }

        switch (code)
        {
            case -204: return SQLErrorTypes.UnknownColumn;
            default: return SQLErrorTypes.UnknownError;
        }
    }


    protected string getValueList(IList<FieldDescriptor> Descs)
    {
        string[] tmp = new string[Descs.Count];
        for (int i = 0; i < tmp.Length; i++)
        {
            tmp[i] = escapeValue(Descs[i]);
        }
        return string.Join(", ", tmp);
    }

    /// <summary>
    /// Each condition is parenthesized so that the ORs inside a ContainsInList condition do not
    /// bind across the joining ANDs. A null or empty list yields "".
    /// </summary>
    protected virtual string connectColumnDescriptors(IList<FieldDescriptor> Desc)
    {
        if (Desc == null) return "";
        string[] tmp = new string[Desc.Count];

        for (int i = 0; i < Desc.Count; i++)
        {
            FieldDescriptor descriptor = Desc[i];
            object value = descriptor.Value;
            string valueString = value == null ? null : value.ToString();
            string listSeperator = descriptor.ListSeperator;

            string result;
            switch (descriptor.ComparisonType)
            {
                case ComparisonType.Equals:
                    result = getConditionStringEquals(descriptor, value, valueString);
                    break;

                case ComparisonType.ContainsInList:
                    result = getConditionStringContainsInList(descriptor, valueString, listSeperator);
                    break;

                case ComparisonType.ContainsPartsInList:
                    result = getConditionStringContainsPartsInLisT(descriptor, valueString, listSeperator);
                    break;

                case ComparisonType.Name:
                    result = getConditionStringName(descriptor, valueString, listSeperator);
                    break;

                default:
                    throw new InternalException("unknown ComparisonType '" + descriptor.ComparisonType.ToString() + "'");
            }
            tmp[i] = "(" + result + ")";
        }
        return string.Join(" AND ", tmp);
    }

    /// <summary>
    /// Creates a condition statement for name matching. Lastname is ignored. Firstnames may be ordered
    /// arbitrarly.
    /// </summary>
    private string getConditionStringName(FieldDescriptor desc, string vs, string ls)
    {
        string conditionString = "";

        string[] valueString = vs.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
        int numberOfNames = (valueString.Length > 1) ? valueString.Length - 1 : valueString.Length;
        string[] valueStringArray = new string[numberOfNames];

        // first or middle or last name
        for (int k = 0; k < numberOfNames; ++k)
        {
            valueStringArray[k] = escapeColumnName(desc.ColumnName) + " LIKE " + escapeValue("%" + valueString[k] + "%");
        }
        conditionString = string.Join(" AND ", valueStringArray);

        return conditionString;
    }


    /// <summary>
    /// Every "|"-separated part must occur somewhere in the column.
    /// </summary>
    private string getConditionStringContainsPartsInLisT(FieldDescriptor desc, string vs, string ls)
    {
        string conditionString = "";

        string[] valueString = vs.Split(new string[] { "|" }, StringSplitOptions.RemoveEmptyEntries);
        string[] valueStringArray = new string[valueString.Length];

        int i = 0;
        foreach (var val in valueString)
        {
            valueStringArray[i] = escapeColumnName(desc.ColumnName) + " LIKE " + escapeValue("%" + val + "%");
            i++;
        }
        conditionString = string.Join(" AND ", valueStringArray);

        return conditionString;
    }

    /// <summary>
    /// Matches vs as the first, a middle or the last entry. With ls "," and vs "x" the patterns are
    /// 'x,%', '%,x,%' and '%,x'.
    /// </summary>
    private string getConditionStringContainsInList(FieldDescriptor desc, string vs, string ls)
    {
        return
            escapeColumnName(desc.ColumnName) + " LIKE " + escapeValue(vs + ls + "%")
             + " OR "
             + escapeColumnName(desc.ColumnName) + " LIKE " + escapeValue("%" + ls + vs + ls + "%")
             + " OR "
             + escapeColumnName(desc.ColumnName) + " LIKE " + escapeValue("%" + ls + vs);


    }

    private string getConditionStringEquals(FieldDescriptor desc, object v, string vs)
    {
        // SQL "= NULL" never matches, so null values use IS NULL.
        if (v == null)
        {
            return escapeColumnName(desc.ColumnName) + " IS NULL ";
        }
        return escapeColumnName(desc.ColumnName) + " = " + escapeValue(vs);
    }

    /// <summary>
    /// A blank condition string means no WHERE clause.
    /// </summary>
    protected virtual string createConditions(IList<FieldDescriptor> Conditions)
    {
        string cond = connectColumnDescriptors(Conditions);
        if (cond.Trim().Length == 0)
            return "";
        return " WHERE " + cond;
    }

    /// <summary>
    /// With null or empty Conditions the command has no WHERE clause and covers every row of the
    /// table.
    /// </summary>
    public virtual string CreateDeleteCommand(string TableName, IList<FieldDescriptor> Conditions)
    {
        Conditions = (Conditions == null) ? new List<FieldDescriptor>() : Conditions;
        string cmdStr;

        cmdStr = "DELETE FROM " + escapeTableName(TableName);
        cmdStr += createConditions(Conditions);

        return cmdStr;
    }

    /// <summary>
    /// Null Conditions also produce no WHERE clause, because connectColumnDescriptors returns "".
    /// </summary>
    public virtual string CreateSelectCommand(string[] Columns, string TableName, IList<FieldDescriptor> Conditions)
    {
        string cmdStr;

        cmdStr = "SELECT " + getColumnList(Columns) + " FROM " + escapeTableName(TableName);
        cmdStr += createConditions(Conditions);

        return cmdStr;
    }

    /// <summary>
    /// Creates a database insert command (see INSERT in SQL).
    /// </summary>
    /// <param name="TableName">The name of the database table.</param>
    /// <param name="columnValueCombinations">A list of combinations of column name and value
    /// for insert.</param>
    public virtual string CreateInsertCommand(string TableName,
                                                     List<FieldDescriptor> columnValueCombinations)
    {
        string[] columns = new string[columnValueCombinations.Count];
        object[] values = new object[columnValueCombinations.Count];
        int i = 0;

        foreach (FieldDescriptor desc in columnValueCombinations)
        {
            columns[i] = desc.ColumnName;
            values[i] = desc.Value;
            i++;
        }
        string cmdStr = "INSERT INTO " + escapeTableName(TableName) + " " +
                 "(" + getColumnList(columns) + ") " +
               "VALUES (" + getValueList(columnValueCombinations) + ")";

        return cmdStr;
    }

    /// <summary>
    /// Uses the descriptor overload of escapeValue, so EscapeValue false is honoured in SET
    /// clauses.
    /// </summary>
    protected virtual string CreateUpdateString(IList<FieldDescriptor> Desc)
    {
        string[] tmp = new string[Desc.Count];

        for (int i = 0; i < Desc.Count; i++)
        {
            var desc = Desc[i];
            tmp[i] = escapeColumnName(desc.ColumnName) + " = " + escapeValue(desc);
        }
        return string.Join(", ", tmp);
    }

    public virtual string CreateUpdateCommand(string TableName,
                                                     IList<FieldDescriptor> columnValueCombinations,
                                                     IList<FieldDescriptor> Conditions)
    {
        string cmdStr;

        cmdStr = "UPDATE " + escapeTableName(TableName) + " SET " + CreateUpdateString(columnValueCombinations);
        cmdStr += createConditions(Conditions);
        return cmdStr;
    }

    /// <summary>
    /// Counts the id column. Without conditions, the command ends in a trailing space.
    /// </summary>
    public virtual string CreateSelectCountCommand(string TableName, IList<FieldDescriptor> Conditions)
    {
        Conditions = (Conditions == null) ? new List<FieldDescriptor>() : Conditions;
        return string.Format("SELECT COUNT(id) FROM {0} {1}", escapeTableName(TableName), createConditions(Conditions));
    }

    /// <summary>
    /// Serves as a hook to prepare the attributes for interaction with
    /// the database. E.g. collect the necessary information to establish
    /// a connection to the database.
    /// </summary>
    public virtual void Prepare() { }

    public abstract string CreateSelectLastInsertIdCommand(string TableName);

    /// <returns>Serveral keyword/value pairs, seperated by ';'.</returns>
    public abstract string GetConnectionString();

    public abstract Database CreateAdminConnection();
}
