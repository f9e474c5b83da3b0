/*
 * Class-level attribute that names the table a type is stored in, with a separate name for
 * read-only access that defaults to the same table.
 */
using System;

namespace Genea.ImExport.Database
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    class TableAttribute : Attribute
    {
        /// <summary>
        /// Passes the one name for both, so TableAttribute("x") behaves like TableAttribute("x",
        /// "x").
        /// </summary>
        public TableAttribute(string TableName) : this(TableName, TableName) { }
        public TableAttribute(string TableName, string ReadOnlyTableName)
        {
            this.tableName = TableName;
            this.readOnlyTableName = ReadOnlyTableName;

        }
        private readonly string tableName;
        private readonly string readOnlyTableName;

        public string TableName { get { return tableName; } }
        public string ReadOnlyTableName { get { return readOnlyTableName; } }

        /// <summary>
        /// A constant TypeId makes every instance report the same identity.
        /// </summary>
        public override object TypeId
        {
            get
            {
                return "Table";
            }
        }
    }
}
