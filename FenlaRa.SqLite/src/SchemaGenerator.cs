/*
 * Creates the SQLite table for T, plus one table for each nested object type, from T's public
 * properties. RunCore resolves the file path and, unless bypassed, creates the folder and an empty
 * file. It then opens a connection and runs the statement from GetTableCreateSql. While that
 * statement is being built, each property under CustomNamespace triggers RunGeneric, which creates
 * the nested table first, named after the property, in the same file. Tables use IF NOT EXISTS, so
 * an existing table keeps its columns, and this must run before DataGenerator<T>.Run.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using FenlaRa.SqLite.Helpers;

namespace FenlaRa.SqLite
{
    public static class SchemaGenerator<T>
    {      
        public static string CustomNamespace { get; set; }

        public static string FilePath { get; set; }

        public static string CustomTableName { get; set; }

        /// <summary>
        /// Kept per thread and per closed generic type: Run returns at once when the same T is
        /// already being generated on this thread, which stops type cycles such as A to B to A.
        /// </summary>
        [ThreadStatic]
        private static bool _running;
        
        public static void Run(string filePath = "", string customNamespace = "", bool bypassCreateDatabaseFile = false, string customTableName = "")
        {
            if (_running)
            {
                return;
            }
            _running = true;
            try
            {
                RunCore(filePath, customNamespace, bypassCreateDatabaseFile, customTableName);
            }
            finally
            {
                _running = false;
            }
        }

        private static void RunCore(string filePath, string customNamespace, bool bypassCreateDatabaseFile, string customTableName)
        {
            SetFilePath(filePath);

            CustomNamespace = customNamespace;

            CustomTableName = customTableName;

            // Nested runs pass true here, because the outer run has already created the file.
            if (!bypassCreateDatabaseFile)
            {
                FileHelper.CreateDirectory(FilePath);
                FileHelper.CreateFile(FilePath);
            }

            var fileName = FilePath.Replace(@"\\", @"\\\");

            using (var sqLiteConnection = new System.Data.SQLite.SQLiteConnection(string.Format(Constants.Datasource, fileName)))
            {
                using (var sqLiteCommand = new System.Data.SQLite.SQLiteCommand())
                {
                    sqLiteCommand.Connection = sqLiteConnection;
                    sqLiteConnection.Authorize += conn_Authorize;
                    sqLiteConnection.Open();
                    
                    using (var command = new System.Data.SQLite.SQLiteCommand(sqLiteConnection))
                    {
                        // Building the statement also creates every nested table, through
                        // RunGeneric, before this outer table exists.
                        var insert = GetTableCreateSql();
                        // A type with no mappable property gets no table, although the file has
                        // still been created.
                        if (!string.IsNullOrEmpty(insert))
                        {
                            command.CommandText = insert;
                            command.ExecuteNonQuery();
                        }
                    }

                    sqLiteConnection.Close();
                }
            }
        }

        private static void conn_Authorize(object sender, System.Data.SQLite.AuthorizerEventArgs e)
        {

        }

        private static void SetFilePath(string filePath)
        {
            FilePath = string.IsNullOrEmpty(filePath)
                ? Path.Combine(FileHelper.AssemblyDirectory, "ReportData.db")
                : filePath;
        }

        /// <summary>
        /// Public, and calling it directly still creates the nested tables as a side effect.
        /// </summary>
        public static string GetTableCreateSql()
        {
            bool hasColumns = false;
            var columns = new StringBuilder();

            foreach (var property in TypeHelper.GetPropertyInformation<T>())
            {
                var propertyType = TypeHelper.GetType(property.PropertyType);

                var isValidColumn = new ValidColumnTypes()[propertyType];

                if (isValidColumn.IsValid)
                {     
                    //Make the nullable optional
                    bool nullable = IsColumnNullable(property.PropertyType);               
                    // int? Age gives [Age] INTEGER NULL and int Count gives [Count] INTEGER
                    // DEFAULT 0 NOT NULL; a string is not Nullable<>, so it becomes NOT NULL with
                    // DEFAULT ''.
                    columns.Append($"[{property.Name}] {isValidColumn.TypeInformation.SqLiteTypeName}{(nullable ? "" : $" DEFAULT {isValidColumn.TypeInformation.DefaultValue}")} {(nullable ? "NULL" : "NOT NULL")}, ");
                    hasColumns = true;
                }
                else if (TypeHelper.TypeContainsCustomNamespace(propertyType, CustomNamespace))
                {
                    //Nested Class
                    RunGeneric(propertyType, FilePath, CustomNamespace, true, property.Name);
                }
            }

            if (hasColumns)
            {
                
                // Drops the trailing ", " after the last column.
                var sanitisedColumns = columns.Remove(columns.Length - 2, 2).ToString();

                // The table is CustomTableName when set, otherwise the simple name of T, quoted
                // with any inner double quotes doubled.
                return $"CREATE TABLE IF NOT EXISTS {QuoteIdentifier(!string.IsNullOrEmpty(CustomTableName) ? CustomTableName : typeof(T).Name)} ({sanitisedColumns});";
            }
            return string.Empty;
        }

        private static string QuoteIdentifier(string name)
        {
            return "\"" + (name ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Runs SchemaGenerator closed over the given type through reflection; the file is created
        /// first only when bypassCreateDatabaseFile is false.
        /// </summary>
        public static void RunGeneric(Type type, string filePath, string customNamespace, bool bypassCreateDatabaseFile = true, string customTableName = "")
        {
            var genericType = typeof (SchemaGenerator<>).MakeGenericType(type);
            genericType.GetMethod("Run").Invoke(null, new object[] { filePath, customNamespace, bypassCreateDatabaseFile, customTableName});
        }

        private static bool IsColumnNullable(Type type)
        {
            return TypeHelper.IsNullable(type);
        }
    }
}
