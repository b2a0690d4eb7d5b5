/*
 * Runs small read-only queries against a SQLite file: the stored CREATE statement of a table,
 * whether a table exists, and its row count. Each call opens and closes its own connection from
 * the given path, so calls share no state and can be made in any order.
 */
using System;
using System.Data.SQLite;

namespace FenlaRa.SqLite.Helpers
{
    public static class SqLiteHelper
    {
        /// <summary>
        /// Reads the sql column of sqlite_master, which is the CREATE TABLE text; if several rows
        /// come back the last one wins, and a missing table gives an empty string.
        /// </summary>
        public static string GetTableSchema(string tableName, string filePath)
        {
            var schema = string.Empty;
            
            using (var sqLiteConnection = new SQLiteConnection(string.Format(Constants.Datasource, filePath)))
            {
                using (var sqLiteCommand = new SQLiteCommand())
                {
                    sqLiteCommand.Connection = sqLiteConnection;
                    sqLiteConnection.Open();

                    using (var command = new SQLiteCommand(sqLiteConnection))
                    {
                        // Single quotes in the name are doubled because the name sits inside a
                        // string literal; a null name becomes an empty literal that matches no
                        // table.
                        command.CommandText = string.Format(Constants.TableSchemaSql, tableName?.Replace("'", "''"));
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                schema = reader[0].ToString();
                            }
                        }
                    }
                    sqLiteConnection.Close();
                }
            }
            return schema;
        }

        /// <summary>
        /// True only when the count read is exactly 1; no match gives 0 and so false.
        /// </summary>
        public static bool TableExists(string tableName, string filePath)
        {
            var exists = false;
            using (var sqLiteConnection = new System.Data.SQLite.SQLiteConnection(string.Format(Constants.Datasource, filePath)))
            {
                using (var sqLiteCommand = new System.Data.SQLite.SQLiteCommand())
                {
                    sqLiteCommand.Connection = sqLiteConnection;
                    sqLiteConnection.Open();

                    using (var command = new System.Data.SQLite.SQLiteCommand(sqLiteConnection))
                    {
                        command.CommandText = string.Format(Constants.TableExists, tableName?.Replace("'", "''"));
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                exists = reader[0].ToString() == "1";
                            }
                        }
                    }
                    sqLiteConnection.Close();
                }
            }
            return exists;
        }

        /// <summary>
        /// Here the name is used as an identifier rather than a literal, so it is wrapped in double
        /// quotes with inner ones doubled; a table that does not exist makes SQLite throw rather
        /// than return 0.
        /// </summary>
        public static int GetRowCount(string tableName, string filePath)
        {
            var rows = 0;
            using (var sqLiteConnection = new System.Data.SQLite.SQLiteConnection(string.Format(Constants.Datasource, filePath)))
            {
                using (var sqLiteCommand = new System.Data.SQLite.SQLiteCommand())
                {
                    sqLiteCommand.Connection = sqLiteConnection;
                    sqLiteConnection.Open();

                    using (var command = new System.Data.SQLite.SQLiteCommand(sqLiteConnection))
                    {
                        command.CommandText = $"SELECT count(*) FROM \"{tableName?.Replace("\"", "\"\"")}\"";
                        using (var reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                // If the value does not parse as an int, TryParse sets rows to 0.
                                int.TryParse(reader[0].ToString(), out rows);
                            }
                        }
                    }
                    sqLiteConnection.Close();
                }
            }
            return rows;
        }
    }
}
