/*
 * Templates for string.Format covering the SQLite statements and the connection string; callers
 * insert table names, columns and values into the numbered placeholders as plain text.
 */
namespace FenlaRa.SqLite
{
    public class Constants
    {
        public const string InsertSql = "INSERT INTO {0} ({1}) Values ({2})";

        public const string Tablecreate = "CREATE TABLE IF NOT EXISTS [{0}] ({1});";

        public const string TableExists = "SELECT count(*) FROM sqlite_master WHERE type = 'table' AND name = '{0}'";

        public const string TableSchemaSql = "SELECT sql FROM sqlite_master WHERE tbl_name='{0}' AND type='table'";

        public const string TableRowCountSql = "SELECT count(*) FROM {0}";

        public const string SelectSql = "Select * FROM {0}";

        public const string Datasource = "data source={0}";

        /// <summary>
        /// {1} receives one SELECT value list per row, joined by UNION ALL SELECT, so a whole batch
        /// goes in as one statement.
        /// </summary>
        public const string BultInsertSql = "INSERT INTO {0} SELECT {1} ";
    }
}
